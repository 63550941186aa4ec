/*
 * Exposes methods that set or clear the shared GlobalParameters.IsPopup flag.
 */
using UnityEngine;

public class PlayMakerCam : MonoBehaviour
{

    public void ActivatePopup()
    {
        GlobalParameters.IsPopup = true;
    }

    public void DisablePopup()
    {
        GlobalParameters.IsPopup = false;
    }
}
