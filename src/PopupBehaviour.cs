/*
 * While a popup is active it sets GlobalParameters.IsPopup, which UI_Main reads to ignore Escape.
 * Escape instead presses this popup's close button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBehaviour : MonoBehaviour {
	public Button closeButton;

	void Update () {
		if ( closeButton != null ) {
			if ( Input.GetKeyDown( KeyCode.Escape ) )
				closeButton.onClick.Invoke();
		}
	}

    void OnEnable() {
        GlobalParameters.IsPopup = true;
    }

    void OnDisable() {
        GlobalParameters.IsPopup = false;
    }
}
