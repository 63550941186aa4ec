using UnityEngine;
using UnityEngine.EventSystems;

/**
 * class that handles click actions like target selection,over UI elements or assets,
 * on assets shows the popups for viewing assets info or for the unlockable claim objectives
 */
public class AssetActions : MonoBehaviour
{
    // reference to the settings panel
    [SerializeField] GameGUI.SettingsPanel mSettings;
    // main camera
    Camera mMainCamera;
    // reference to the asset panel
    [SerializeField] GameObject mAssetInfo;
    // reference to the notification sound
    [SerializeField] AudioSource mNotification;
    // raycast selected transform
    Transform mCurrSelected;
    // initiale click position
    Vector3 mInitClickPos;
    // ref to game asset clicked
    Assets.GameAsset mCurrGameAsset;
    // cur time value in secs
    float mInitClickTime;

    /**
	 * We save some vars when application is loaded
	 * it is called when every element in the scene is loaded
	 */
    void Awake()
    {
        mMainCamera = Camera.main;
    }

    /**
	 * When every object has been processed then handle the click actions
	 */
    void LateUpdate()
    {
        // While a popup is open no new selection starts; the popup's close and upgrade handlers
        // clear this flag.
        if (GlobalParameters.IsPopup)
            return;

        // over ui element
        if (Input.touchCount == 1 && EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
        { return; }
        // A pointer over UI means the press belongs to the UI, so the scene ignores it. The mouse
        // check covers non-touch input.
        if (Input.mousePresent && EventSystem.current.IsPointerOverGameObject())
        { return; }

        // The press only records position, time and target. The release, checked by canClick,
        // decides whether it was a tap.
        if (Input.GetMouseButtonDown(0))
        {

			// create new ray from input click and pass it to object raycast pick
			if (Physics.Raycast(mMainCamera.ScreenPointToRay(mInitClickPos = Input.mousePosition), out RaycastHit hit, float.PositiveInfinity))
            {
                // mInitClickPos was stored inside the Raycast argument. Untagged hits clear the
                // selection so the release does nothing.
                mCurrSelected = hit.transform;
                // if click action is over an asset or asset alert preform click action
                if (mCurrSelected != null && !mCurrSelected.tag.Equals("Untagged"))
                    mInitClickTime = Time.time;
                else
                    mCurrSelected = null;
            }
        }
        else if (canClick())
        {
            // get asset component from clicked element
            mCurrGameAsset = GetGameAsset(mCurrSelected.gameObject);
            // init popup state as true
            GlobalParameters.IsPopup = true;
            // set volume according to user audio settings
            mNotification.volume = mSettings.soundSlider.value;
            // play notification sound
            mNotification.Play();

            // The tag picks the popup: the info panel for "Asset", the asset's own alert for
            // "AssetAlert".
            switch (mCurrSelected.tag)
            {
                case "Asset":
                    // display info panel
                    mAssetInfo.SetActive(true);
                    // display info panel info
                    mAssetInfo.GetComponent<Assets.AssetInfo>().SetAssetInfo(mCurrGameAsset);
                    break;
                case "AssetAlert":
                    // The GameAsset may come from a parent when the hit collider sits on a child
                    // object.
                    mCurrGameAsset.ShowAlert();
                    break;
            }
        }
    }

    /**
	 * Get game asset
	 */
    private Assets.GameAsset GetGameAsset(GameObject _asset)
    {
        // get asset component from clicked element
        Assets.GameAsset _gameAsset = _asset.GetComponent<Assets.GameAsset>();
        // if GetComponent is null, search in parents
        if (_gameAsset == null)
            _gameAsset = _asset.GetComponentInParent<Assets.GameAsset>();

        // Null when neither the object nor any parent carries a GameAsset.
        return _gameAsset;
    }

    /**
     * called every late update when no click is starting
     * when mouse was released, that verifies if the mouse position is making a big shift
     * (its probably a drag but not a click action), verifies if something was selected
     * and finally we verify if a click was been done in less than 0.3 seconds
     */
    private bool canClick()
    {
        // verify if user cliked on asset
        if (!Input.GetMouseButtonUp(0)) return false;

        // if have more than one touch dismiss otherwise if user tryis to pan camera while giving input, score panel will appear
        if (Input.touchCount > 1) return false;

        // A release more than 20 pixels from the press counts as a drag. For example, (100,100) to
        // (115,115) is about 21.2, so it is rejected.
        if (Vector3.Distance(Input.mousePosition, mInitClickPos) > 20)
            return false;
        if (mCurrSelected == null)
            return false;

        float _currTime = Time.time;
        // The tap must end within 0.3 s, so a press at 5.00 s released at 5.25 s passes.
        return (_currTime - mInitClickTime) < .30f;
    }
}
