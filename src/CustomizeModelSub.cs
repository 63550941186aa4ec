/*
 * Applies the player's chosen hair, shirt and pants colour variants to three shared materials.
 * Init loads the default selection and the variant list from JSON under Resources. It then either
 * reads the saved three-digit avatar string or saves the defaults, and paints the materials. Each
 * change handler steps one slot, repaints that material and saves all three digits again.
 * OnDestroy paints the defaults back.
 */
using UnityEngine;

public class CustomizeModelSub : MonoBehaviour {
	public ColorVariant[] colorVariants;
	ColorSelection currentValue;
	ColorSelection defaultModel;

	public Material hairMat;
	public Material shirtMat;
	public Material pantsMat;

	public void Init() {
		LoadFiles( out defaultModel, out colorVariants );

		currentValue = defaultModel.DeepCopy();

		// The saved string supplies one digit per slot, in hair, shirt, pants order.
		if ( LoadManager.HasSavedData() ) {
			string avatar = LoadManager.LoadAvatar();

			// A char minus '0' gives its digit, so '2' becomes 2. Only indices 0 to 9 fit, and the
			// string needs at least three characters.
			currentValue[ 0 ] = avatar[ 0 ] - '0';
			currentValue[ 1 ] = avatar[ 1 ] - '0';
			currentValue[ 2 ] = avatar[ 2 ] - '0';
		} else {
			// On a first run the default selection is stored, so later loads find three digits.
			LoadManager.SaveAvatar( currentValue[ 0 ].ToString() + currentValue[ 1 ] + currentValue[ 2 ] );
		}

		SetMaterial( hairMat, colorVariants[ currentValue.Hair ].hair );
		SetMaterial( shirtMat, colorVariants[ currentValue.Shirt ].shirt );
		SetMaterial( pantsMat, colorVariants[ currentValue.Pants ].pants );
	}

	public void LoadFiles( out ColorSelection _defaultInfo, out ColorVariant[] _variants ) {
		_defaultInfo = new ColorSelection();

		string fileName = "Config/ModelDefault";
		// Resources.Load takes a path under a Resources folder without extension. The default file
		// also supplies nrOfVariants, which sizes the variant array.
		TextAsset jsonReader = Resources.Load<TextAsset>( fileName );
		_defaultInfo = JsonUtility.FromJson<ColorSelection>( jsonReader.text );

		_variants = new ColorVariant[_defaultInfo.nrOfVariants];

		for ( int i = 0; i < _defaultInfo.nrOfVariants; i++ ) {
			// Variant files are numbered from 0, e.g. Config/ModelColorVar0 up to one below
			// nrOfVariants.
			jsonReader = Resources.Load<TextAsset>("Config/ModelColorVar" + i);
			colorVariants[i] = (JsonUtility.FromJson<ColorVariant>(jsonReader.text));
		}
	}

	/// <summary>
	/// Property names are those of Unity's Standard shader: albedo tint, metallic, smoothness and
	/// emission colour.
	/// </summary>
	public static void SetMaterial( Material _mat, ObjectColor _colorInfo ) {
		_mat.SetColor( "_Color", _colorInfo.albedo );
		_mat.SetFloat( "_Metallic", _colorInfo.metallic );
		_mat.SetFloat( "_Glossiness", _colorInfo.smoth );
		_mat.SetColor( "_EmissionColor", _colorInfo.color );
	}

	public void OnHairChange( int _dir ) {
		// The ColorSelection setter wraps the index, so stepping past either end cycles round.
		currentValue.Hair += _dir;
		SetMaterial( hairMat, colorVariants[ currentValue.Hair ].hair );
		SavePrefs();
	}

	public void OnShirtChange( int _dir ) {
		currentValue.Shirt += _dir;
		SetMaterial( shirtMat, colorVariants[ currentValue.Shirt ].shirt );
		SavePrefs();
	}

	public void OnPantsChange( int _dir ) {
		currentValue.Pants += _dir;
		SetMaterial( pantsMat, colorVariants[ currentValue.Pants ].pants );
		SavePrefs();
	}

	void SavePrefs() {
		// ToString on the first value makes + join strings: Hair 1, Shirt 0, Pants 3 saves "103".
		// Without it the ints would add to 4.
		LoadManager.SaveAvatar( currentValue.Hair.ToString() + currentValue.Shirt + currentValue.Pants );
	}

	/// <summary>
	/// The materials are assets shared by every renderer that uses them, so the default colours are
	/// painted back when this object is destroyed.
	/// </summary>
	void OnDestroy() {
		SetMaterial( hairMat, colorVariants[ defaultModel.Hair ].hair );
		SetMaterial( shirtMat, colorVariants[ defaultModel.Shirt ].shirt );
		SetMaterial( pantsMat, colorVariants[ defaultModel.Pants ].pants );
	}
}
