/*
 * Lets outside calls turn off or on whether the assigned Image receives pointer raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DezRayTut : MonoBehaviour
{

    public Image a1;

    public void ChangeRayF()
    {
        a1.raycastTarget = false;
    }

    public void ChangeRayT()
    {
        a1.raycastTarget = true;
    }



}
