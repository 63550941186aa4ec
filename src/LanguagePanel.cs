/*
 * Sets the I2 Localization language code and saves the same code through LoadManager.
 */
using UnityEngine;

public class LanguagePanel : MonoBehaviour {
	public void ApplyLanguage( string _Language ) {
		I2.Loc.LocalizationManager.CurrentLanguageCode = _Language;

		LoadManager.SaveLanguage( _Language );
	}
}
