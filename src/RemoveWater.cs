/*
 * Removes this component as soon as it awakes; its GameObject stays.
 */
using UnityEngine;

public class RemoveWater : MonoBehaviour
{

    void Awake()
    {
        Destroy(this);
    }
}
