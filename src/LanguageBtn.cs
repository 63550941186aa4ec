/*
 * Shows the flag for the saved language on the first child's Image. Update polls LoadManager every
 * frame and acts only when the code changes. It then looks for a sprite named exactly like the
 * code in the GUI_v19 resource, which is loaded once into a static array shared by all instances.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageBtn : MonoBehaviour {
	static Sprite[] allFlags = null;
	string currentLanguageCode;

	private Image imageRef = null;

	private void Awake () {
		imageRef = transform.GetChild( 0 ).GetComponent<Image>();
	}

	private void Update () {
		if ( currentLanguageCode != LoadManager.LoadLanguage() ) {
			currentLanguageCode = LoadManager.LoadLanguage();

			if ( allFlags == null )
				allFlags = Resources.LoadAll<Sprite>( "GUI_v19" );

			foreach ( Sprite flag in allFlags ) {
				if ( flag.name == currentLanguageCode ) {
					imageRef.sprite = flag;
					return;
				}
			}

			// Reached only when no sprite name matches. The code is already recorded as current,
			// so the error is logged once per change.
			Debug.LogError( "Could not find sprite!!! for " + currentLanguageCode );
		}
	}
}
