/*
 * Runs the yearly turn, where the shown year is the calendar year plus mCurrentYear, which
 * LoadManager saves and restores. DoNextYearAction ends the game on low happiness and records
 * special buildings that grew during the year. It then saves the buildings, advances the budget
 * and the year, and opens the congratulations window. ShowSpecialAlert picks that year's event
 * from mSpecialAssets, or the win window once they run out. A storm is spawned for year 1 and
 * destroyed on reaching year 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using GameGUI;
using Assets;
using UnityEngine.UI;

public class NextYearAction : MonoBehaviour
{
    [SerializeField] private SettingsPanel mSettings;
    [SerializeField] private StatisticsPanel mStatisticsPanel;
    [SerializeField] private BalancePanel mBalancePanel;
    [SerializeField] private Text mYearText;
    [SerializeField] private Text mYearTextStats;

    [SerializeField] private Text mCongratsYear;
    [SerializeField] private Transform mMainCamera;

    [SerializeField] private Transform mCity;
    [SerializeField] private GameObject mStormPrefab;
    [SerializeField] private GameObject mCongratsWindow;
    [SerializeField] private GameObject mFailureWindow;
    [SerializeField] private GameObject mGameWonWindow;
    [SerializeField] private GameObject mGUIMenu;
    [SerializeField] private InitGame mInitGame;
    private GameObject mStormObject;

    [SerializeField] private GameObject[] mSpecialAssets = new GameObject[5];

    int mCurrentYear = 0;

    private void OnEnable()
    {
        // A game restored in year 1 gets its storm recreated here.
        if (LoadManager.HasSavedData())
        {
            mCurrentYear = LoadManager.LoadYear();
            string year = (System.DateTime.Now.Year + mCurrentYear).ToString();
            mYearText.text = mCongratsYear.text = year;
            mYearTextStats.text = mYearText.text;
            if (mCurrentYear == 1)
            {
                ShowStorm();
            }
        }
        else
        {
            mCurrentYear = 0;
            mYearText.text = System.DateTime.Now.Year.ToString();
            mYearTextStats.text = mYearText.text;
        }
    }

    public void DoNextYearAction()
    {

        //check losing conditions
        if (GameAsset.HappinessLevel < 0.3)
        {
            // A loss clears the save and returns before anything else, so the year does not
            // advance.
            mFailureWindow.SetActive(true);
            LoadManager.ClearSavedData();
            return;
        }

        //initialize current building initial level
        foreach (GameAsset gameAsset in mInitGame.GameAssets)
        {
            // A special asset whose level rose above its start-of-year level counts once toward
            // SpecialBuildingsNo; the baseline is then reset for the new year.
            if (gameAsset.CurrentYearInitLeveL < gameAsset.Level() && gameAsset.IsSpecial)
            {
                GlobalParameters.SpecialBuildingsNo++;
            }

            gameAsset.CurrentYearInitLeveL = gameAsset.Level();
        }

        LoadManager.SaveBuildingsToFile(mInitGame.GameAssets);

        //update budget model with new changes and add money for next year
        Budget.getInstance().OnNextYear();

        //set year
        string nextYear = (System.DateTime.Now.Year + (++mCurrentYear)).ToString();

        //release storm
        if (mCurrentYear == 2)
        {
            ClearStorm();
        }

        // mCurrentYear was pre-incremented above, so the saved and shown year is the new one.
        LoadManager.SaveYear(mCurrentYear);

        mYearText.text = mCongratsYear.text = nextYear;
        mYearTextStats.text = mYearText.text;
        mCongratsWindow.SetActive(true);
    }

    public void RestartGame()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void ShowSpecialAlert()
    {

        // With five assets, year 1 moves the camera to a fixed view and shows the storm, and years
        // 2 to 5 alert mSpecialAssets[year − 1]. Year 6 shows the win window, and later years do
        // nothing.
        if (mCurrentYear <= mSpecialAssets.Length)
        {
            if (mCurrentYear == 1)
            {
                mMainCamera.position = new Vector3(650, 171, -650);
                mMainCamera.localEulerAngles = new Vector3(45, -45, 0);
                StartCoroutine(ShowBarageInfo());
            }
            else
            {
                mSpecialAssets[mCurrentYear - 1].GetComponent<GameAsset>().ShowAlert();
            }
        }
        else if (mCurrentYear == mSpecialAssets.Length + 1)
        {
            mGameWonWindow.SetActive(true);
        }
    }

    private IEnumerator ShowBarageInfo()
    {
        ShowStorm();
        yield return new WaitForSeconds(1);
        // The alert comes one second after the storm appears, and IsPopup also halts the camera
        // controls.
        GlobalParameters.IsPopup = true;
        mSpecialAssets[mCurrentYear - 1].GetComponent<GameAsset>().ShowAlert();
    }

    private void ShowStorm()
    {
        mStormObject = GameObject.Instantiate(mStormPrefab, mCity);
        mStormObject.transform.Find("Clouds").GetComponent<AudioSource>().volume = mSettings.soundSlider.value;
    }

    private void ClearStorm()
    {
        GameObject.Destroy(mStormObject);
        
    }

}
