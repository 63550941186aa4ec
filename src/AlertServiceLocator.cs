/*
 * Keeps the first scene instance in a static field so any code can fetch Inspector-assigned alert
 * windows through static getters; the getters need that instance's Awake to have run first.
 */
using UnityEngine;

public class AlertServiceLocator : MonoBehaviour {
    private static AlertServiceLocator instance = null;

    [SerializeField]
    private GameObject[] canvasAlerts;

    [SerializeField]
    private GameObject noFundsAlert;

    void Awake () {
        if ( instance != null ) {
            Debug.LogError( "Alert Service Locator should not have 2 instances!\nDestroying this..." );
            // Destroy(this) removes only this component, not its GameObject, and the first
            // instance stays registered.
            Destroy( this );
            return;
        }

        instance = this;
    }

    public static GameObject GetNoFundsAlertWindow () {
        return instance.noFundsAlert;
    }

    public static GameObject GetCanvasAlertWindow (int _index) {
        return instance.canvasAlerts[_index];
    }
}
