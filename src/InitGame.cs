/*
 * Builds the city state when the scene starts. It collects every GameAsset, loads the saved budget
 * and building levels, or the start data for a new game, computes the indicators and budgets, and
 * fills the HUD. CalculateBudgets is also the recompute path StatisticsPanel calls after a tax
 * change. Without _isInit, it keeps the current levels and only recalculates the asset properties.
 * Disabling breaks the Budget singleton, so a later scene starts a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameGUI;

public class InitGame : MonoBehaviour {
    Assets.GameAsset[] mGameAssets;
    public Assets.GameAsset[] GameAssets { get { return mGameAssets; } }

    [SerializeField] Text mPopulation;
    [SerializeField] GameObject mHappiness;
    [SerializeField] GameObject mEmployment;
    [SerializeField] GameObject mPolution;
    [SerializeField] GameObject mCriminality;
    [SerializeField] GameObject mTraffic;

    public I2.Loc.Localize[] mLocalizationAlerts;
    public NewsReels mNewsReels;

    [SerializeField] CustomizeModelSub mCustomizeModelSub;
    [SerializeField] StatisticsPanel mStatisticiPanelRef;

    Budget mBudget;

    void OnEnable() {
        // FindObjectsOfType returns only active objects, and the array is fixed here, so assets
        // activated later take no part in budgets.
        mGameAssets = FindObjectsOfType<Assets.GameAsset>();
        Debug.Log(mGameAssets.Length);

        foreach (I2.Loc.Localize l in mLocalizationAlerts) {
            l.OnLocalize(true);
        }

        mNewsReels.Init();
        mBudget = Budget.getInstance();
        // With no save the tax starts at its default; otherwise the tax and domain shares come
        // from PlayerPrefs.
        if (LoadManager.HasSavedData()){
            LoadManager.LoadBudget(mBudget);
        }
        else{
			mBudget.mTaxLevelPercentage = Budget.INIT_TAX_LEVEL;
		}

        CalculateBudgets(true);
        mCustomizeModelSub.Init();
        mStatisticiPanelRef.OnEnable();
    }

    void OnDisable() {
        Budget.breakInstance();
    }

	public void CalculateBudgets(bool _isInit = false) {
        // The shared asset statistics and the budget are cleared first because the loops below
        // accumulate into them.
        Assets.GameAsset.ResetAssetstStats();
        Budget.getInstance().Reset();

        Dictionary<string, int> levelData;
        if (_isInit){
            // With no save, the levels come from the bundled start data (argument true); otherwise
            // they come from the save file.
            levelData = LoadManager.LoadBuildingsFromFile(!LoadManager.HasSavedData());
        }
        else{
            levelData = new Dictionary<string, int>();
        }

        int missingAssets = 0;
        string missingAssetsIds = string.Empty;
        foreach (Assets.GameAsset go in mGameAssets) {
            if (_isInit){
                // An asset missing from the level data keeps its current level, but it is counted
                // and logged below.
                if (levelData.ContainsKey(go.SceneId)){
                    go.SetLevel(levelData[go.SceneId]);
                }
                else {
                    ++missingAssets;
                    missingAssetsIds += go.gameObject.name + " " + go.SceneId + "|";
                }
                go.InitAssetProps();
            }
            else{
                go.RecalcAssetProps();
            }
        }

        if (missingAssets > 0) {
            Debug.LogError("Level not found for " + missingAssets + " items out of " + mGameAssets.Length + ".");
            // Each id ends with '|', so Split yields one trailing empty string, which is logged
            // too.
            string[] idsAsArray = missingAssetsIds.Split(new char[] { '|' });
            foreach (string s in idsAsArray) {
                Debug.LogError(s);
            }
        }

        // The order matters: indicators need every asset initialised, the in-game budget needs the
        // indicators, and maintenance runs before its indicators are summed.
        Assets.GameAsset.InitAssetsIndicators();

        mPopulation.text = Assets.GameAsset.TotalPopulation.ToString(GlobalParameters.GENERIC_NUMBER_FORMAT);

        mBudget.InitInGameBudget();

        foreach (Assets.GameAsset go in mGameAssets) {
            go.DoMaintenance();
        }
        Assets.GameAsset.SetMaintenanaceIndicators();

        SetSlider(mHappiness, Assets.GameAsset.HappinessLevel, false);
        SetSlider(mEmployment, Assets.GameAsset.EmploymentLevel, false);
        SetSlider(mPolution, Assets.GameAsset.PollutionLevel, true);
        SetSlider(mCriminality, Assets.GameAsset.CriminalityLevel, true);
    }

    /// <summary>
    /// Pollution and criminality are inverted on the slider so that a fuller bar reads as better,
    /// while the text shows the raw value: 0.3 gives a slider at 0.7 and the text "30%".
    /// </summary>
    void SetSlider(GameObject _slider, float _valuePercent, bool _twisted) {
        _slider.transform.Find("Slider").GetComponentInChildren<Slider>().value = _twisted ? (1f - _valuePercent) : _valuePercent;
        _slider.transform.Find("ProcentTxt").GetComponentInChildren<Text>().text = (_valuePercent * 100f).ToString("##0") + "%";
    }
}
