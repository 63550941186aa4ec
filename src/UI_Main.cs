/*
 * Forwards UI navigation to a PlayMaker state machine on the same object. Escape sends a "Back"
 * event unless a popup is open, and LaunchWindow sends the given name as the event.
 */
using NaviActions;
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add the FSM along with this component, so Awake's GetComponent
/// finds it.
/// </summary>
[RequireComponent( typeof( PlayMakerFSM ) )]
public class UI_Main : MonoBehaviour {
	PlayMakerFSM uiFsm;

	void Awake() {
		uiFsm = GetComponent<PlayMakerFSM>();
	}

    private void Update() {
        if (GlobalParameters.IsPopup == false && Input.GetKeyDown( KeyCode.Escape ) ) {
			uiFsm.SendEvent( "Back" );
		}
	}

	public void LaunchWindow(string _window) {
		uiFsm.SendEvent( _window );
	}
}
