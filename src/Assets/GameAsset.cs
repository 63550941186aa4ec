/*
 * A city building's per-level stats, upkeep, upgrades and unpaid-upkeep alerts, plus static
 * city-wide totals shared by every asset. The per-level arrays (upgrade objects, costs, income,
 * people) are indexed by mLevel. RecalcAssetProps derives maintenance, happiness, criminality and
 * pollution from them, then adds this building's share to the statics and to its domain's income
 * and expense in Budget. DoMaintenance charges the domain budget; when that fails it raises an
 * alert, which the player can pay from the emergency reserve through ShowAlert and FixAlert. The
 * totals only accumulate, so ResetAssetstStats must run before each new round of RecalcAssetProps
 * calls, and InitAssetsIndicators and SetMaintenanaceIndicators turn the totals into 0–1 levels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Assets {

    public abstract class GameAsset : MonoBehaviour
    {
        public const string TAG = "Asset";
        protected const string LEVEL = "_LEVEL";

		/// <summary>
		/// Multiplier from a level's people count to its happiness, and through sCrimeFactor to its
		/// criminality; for example, 10 people give 25 of each.
		/// </summary>
		protected const float sHappinessFactor = 2.5f;
		/// <summary>
		/// Yearly maintenance is this share of the current level's upgrade cost, so a level costing
		/// 1000 costs 600 a year.
		/// </summary>
		protected const float sMaintenanceFactor = 0.6f;

		/// <summary>
		/// City-wide accumulators shared by all assets of every subclass; they only grow between
		/// calls to ResetAssetstStats.
		/// </summary>
		protected static float sTotalPollution = 0, sPollutionReduction = 0;
		protected static float sTotalHappiness = 0, sTotalUnhappiness = 0;
		protected static float sTotalCriminality = 0, sCurrentCriminality = 0;
		protected static float sTotalEmployment = 0, sCurrentEmployment = 0;
		/// <summary>
		/// Levels derived from the totals, each clamped to 0–1 by InitAssetsIndicators or
		/// SetMaintenanaceIndicators.
		/// </summary>
		protected static float sHappinessLevel = 0, sEmploymentLevel = 0, sPollutionLevel = 0, sCriminalityLevel = 0;
		protected static float sTotalPopulation = 0;

		/// <summary>
		/// One scene object per level, with the index matching mLevel; only the current level's
		/// object is active, and SetLevel skips null entries.
		/// </summary>
		public GameObject[] mUpgrades;

		[SerializeField]
		protected GameObject mBuildAnimation;

		[SerializeField]
		protected GameObject mBuildMovie;

		[SerializeField]
		protected GameObject mAlertPrefab;
		/// <summary>
		/// Created from mAlertPrefab on the first alert and afterwards only toggled; isAlertOn
		/// reads its active state.
		/// </summary>
		protected GameObject mInstantiatedAlert;

		public int mCanvasAlertIndex = 0;

		/// <summary>
		/// Looked up again on each access, so the window used depends on mCanvasAlertIndex at that
		/// moment.
		/// </summary>
		protected GameObject mCanvasAlert { get { return AlertServiceLocator.GetCanvasAlertWindow(mCanvasAlertIndex); } }

		protected GameObject mNoFoundsWindow { get { return AlertServiceLocator.GetNoFundsAlertWindow(); } }

		/// <summary>
		/// Cost of reaching each level; the same entry also sets that level's maintenance.
		/// </summary>
		[SerializeField]
		protected int[] mUpgradesCosts;
		[SerializeField]
		protected float[] mIncome;
		[SerializeField]
		protected int[] mPeople;

        [SerializeField]
        protected int mLevel = -1;
        /// <summary>
        /// Id returned by NewsReels.AddStory for this asset's current alert story, passed to
        /// RemoveStory to take it down.
        /// </summary>
        protected int mNewsStoryId = -1;
		[SerializeField]
		protected float mPollution;
		[SerializeField]
		protected float mHappiness;
		[SerializeField]
		protected float mCriminality;
		[SerializeField]
		protected float mEmployment;
		[SerializeField]
		protected float mMaintenance;

		protected Budget.Domain mDomain;

        protected string mName;
        protected string mGameName;
        /// <summary>
        /// Level at the start of the current year; GetUpgradeExpenses charges the cost of every
        /// level climbed since then.
        /// </summary>
        protected int mCurrYearInitLevel;

        protected int mMaxLevel;

        protected bool mIsAlertOn;
        /// <summary>
        /// Special buildings skip maintenance entirely while at level 0.
        /// </summary>
        bool mIsSpecial;

        public string SceneId
        {
            get
            {
                if (string.IsNullOrEmpty(sceneId))
                {
                    // Derived from the local position once and cached: x = 3, z = 12.4 gives
                    // 3012.4, formatted with no decimals as "3012".
                    sceneId = (transform.localPosition.x * 1000 + transform.localPosition.z).ToString("F0");
                }

                return sceneId;
            }
        }

        string sceneId;

        public abstract float DomainIncome { get; protected set; }
        public abstract float DomainExpense { get; protected set; }

        /// <summary>
        /// Static per subclass, so all assets of a domain share one flag. The first asset
        /// recalculated after ResetAssetstStats clears the domain's income and expense, and the
        /// rest add onto them.
        /// </summary>
        protected abstract bool ShouldReset { get; set; }

        protected float sPollutionFactor { get { return 1f; } }
        /// <summary>
        /// Criminality uses the same factor as happiness, so both are equal for any given level.
        /// </summary>
        protected float sCrimeFactor { get { return sHappinessFactor; } }

        /// <summary>
        /// Zeroes the shared totals and flags each domain class for reset, so the next round of
        /// RecalcAssetProps calls starts from nothing instead of adding to last round's sums.
        /// </summary>
        public static void ResetAssetstStats()
        {
            sCriminalityLevel = 0f;
            sPollutionLevel = 0f;
            sEmploymentLevel = 0f;
            sHappinessLevel = 0f;
            sTotalPopulation = 0f;
            sTotalPollution = 0f;
            sPollutionReduction = 0f;
            sTotalHappiness = 0f;
            sTotalUnhappiness = 0f;
            sTotalCriminality =0f;
            sCurrentCriminality = 0f;
            sTotalEmployment = 0f;
            sCurrentEmployment = 0f;

            HospitalAsset.shouldReset = AdministrationAsset.shouldReset =
                BusinessAsset.shouldReset = CultureAsset.shouldReset =
                TourismAsset.shouldReset = SchoolAsset.shouldReset = true;
        }

        public void SetLevel(int _level)
        {
            // Also sets the year's starting level, so GetUpgradeExpenses charges nothing for this
            // jump.
            mCurrYearInitLevel = mLevel = _level;
            for (int i = 0; i < mUpgrades.Length; i++)
            {
                if (mUpgrades[i] != null)
                {
                    mUpgrades[i].SetActive(i == mLevel);
                }
            }
        }

		public virtual void InitAssetProps() {
            mIsAlertOn = false;
			mName = gameObject.name;
            mGameName = NewsReels.Instance.locSource.GetTermTranslation(mGameName);
            mMaxLevel = mUpgrades.Length - 1;
            // Houses supply people rather than jobs, so they add no employment; every other asset
            // employs its level's people count.
            mEmployment = this is HouseAsset? 0: mPeople[mLevel];
			RecalcAssetProps ();
		}

		public virtual void RecalcAssetProps() {
            if (ShouldReset)
            {
                DomainIncome = 0f;
                DomainExpense = 0f;
                ShouldReset = false;
            }

            // Employment is the value set for the current level by InitAssetProps or an upgrade.
            sCurrentEmployment += mEmployment;

            // These values are rebuilt from the arrays on every call, so any scaling a subclass
            // applies to them afterwards lasts only until the next recalculation.
            mMaintenance = mUpgradesCosts[mLevel] * sMaintenanceFactor;
			mHappiness = mPeople [mLevel] * sHappinessFactor;
			mCriminality = mPeople[mLevel] * sCrimeFactor;
			mPollution = mPeople[mLevel] * sPollutionFactor;

            // Each building adds the pollution of its current level.
            sTotalPollution += mPollution;

            // Income and this year's upgrade costs go into the shared domain totals in Budget
            // through the subclass's DomainIncome and DomainExpense.
            DomainIncome += mIncome [mLevel];
			DomainExpense += GetUpgradeExpenses ();
		}

		public static float TotalPopulation { get { return sTotalPopulation; } }

		public static float TotalPollution { get { return sTotalPollution; } }

		public static float PollutionReduction { get { return sPollutionReduction; } }

		public static float TotalHappiness { get { return sTotalHappiness; } }

		public static float TotalUnhappiness { get { return sTotalUnhappiness; } }

		public static float TotalCriminality { get { return sTotalCriminality; } }

		public static float CurrentCriminality { get { return sCurrentCriminality; } }

		public static float CurrentEmployment { get { return sCurrentEmployment; } }

		public static float TotalEmployment { get { return sTotalEmployment; } }

		public static float HappinessLevel{ get { return sHappinessLevel; } }

		public static float EmploymentLevel{ get { return sEmploymentLevel; } }

		public static float PollutionLevel{ get { return sPollutionLevel; } }

		public static float CriminalityLevel { get { return sCriminalityLevel; } }

		public virtual void DoMaintenance() {
            if (mIsSpecial && mLevel == 0)
            {
                return;
            }

			// TryDoExpense returns false when the domain's budget cannot cover the cost, and that
			// is exactly when the alert is raised.
			mIsAlertOn = !Budget.getInstance ().TryDoExpense (mDomain, mMaintenance);

			if (mIsAlertOn) {
                SetActiveAlert(true);

				// Unpaid upkeep counts this building's happiness as unhappiness and its
				// criminality as current criminality, which lowers the happiness level and raises
				// the criminality level computed from these totals.
				sTotalUnhappiness += mHappiness;
				sCurrentCriminality += mCriminality;
				Budget.getInstance ().IncrementAlertByDomain (mDomain);
			} else {
                SetActiveAlert(false);
            }
		}

		/// <summary>
		/// Sums the costs of every level reached since the start of the year: going from level 0 to
		/// 2 gives mUpgradesCosts[1] + mUpgradesCosts[2], and with no upgrade the result is 0.
		/// </summary>
		protected float GetUpgradeExpenses() {
			float _value = 0;
			if (mLevel != mCurrYearInitLevel) {
				for (int i = mCurrYearInitLevel + 1; i <= mLevel; i++) {
					_value += mUpgradesCosts [i];
				}
			}
			return _value;
		}

        /// <summary>
        /// Requires mLevel to be below GetMaxLevel, because the next level's cost is read without a
        /// bound check; getNextUpdateCost returns 0 at the top level.
        /// </summary>
        public virtual bool UpgradeBuilding() {
			if (Budget.getInstance().TryDoExpense(mDomain, mUpgradesCosts [mLevel + 1])) {
				mLevel++;

				mMaintenance = mUpgradesCosts [mLevel] * sMaintenanceFactor;
				mHappiness = mPeople [mLevel] * sHappinessFactor;
				mCriminality = mPeople [mLevel] * sCrimeFactor;
				mPollution = mPeople[mLevel] *sPollutionFactor;
				mEmployment = this is HouseAsset? 0: mPeople[mLevel];

				// Domain totals change by the difference between the new and old level, so they
				// match a full recalculation; for example, old income 100 and new income 150 add
				// 50.
				DomainIncome += mIncome [mLevel] - mIncome [mLevel - 1];
				DomainExpense += mMaintenance - mUpgradesCosts[mLevel - 1] * sMaintenanceFactor;

				// The level and stats change at once; only the visible mesh waits for the
				// animation.
				StartCoroutine (PlayUpgradeAnimation ());

				return true;
			} else {
                mNoFoundsWindow.SetActive(true);
                return false;
			}
		}

		/// <summary>
		/// Shows the build effects for about 14 seconds, swaps the level's object, then waits 3
		/// more seconds. Pressing Escape ends every remaining wait, and the popup flag stays set
		/// until the end.
		/// </summary>
		private IEnumerator PlayUpgradeAnimation() {
            GlobalParameters.IsPopup = true;
            SetActiveAlert(false);

			GameObject _buildAnim = null;

			// Instantiate the animation prefabs.
			if (mBuildAnimation) {
				_buildAnim = Instantiate (mBuildAnimation, transform);
			}

			GameObject _movieAnim = null;
			if (mBuildMovie) {
				_movieAnim = Instantiate (mBuildMovie, transform);
			}

			bool _backPressed = false;

			// Wait some seconds before changing the building mesh.
			float _timer = 14f;
			while (_timer > 0f && !_backPressed) {
				_timer -= Time.deltaTime;
				if (Input.GetKeyDown (KeyCode.Escape)) {
					_backPressed = true;
				}
				yield return null;
			}

			// Change the current building with the selected upgrade.
			mUpgrades [mLevel - 1].SetActive (false);
			mUpgrades [mLevel].SetActive (true);

			// Wait another few seconds.
			_timer = 3f;
			while (_timer > 0f && !_backPressed) {
				_timer -= Time.deltaTime;
				if (Input.GetKeyDown (KeyCode.Escape)) {
					_backPressed = true;
				}
				yield return null;
			}

			// Destroy the building animations.
			if (_buildAnim) {
				Destroy (_buildAnim);
			}

			if (_movieAnim) {
				Destroy (_movieAnim);
			}

            SetActiveAlert(false);
            GlobalParameters.IsPopup = false;
        }

        /// <summary>
        /// Listeners are removed before new ones are added, so opening the window again does not
        /// stack several payment handlers on one button.
        /// </summary>
        public virtual void ShowAlert() {
			GlobalParameters.IsPopup = true;
			mCanvasAlert.SetActive (true);

			mCanvasAlert.transform.Find ("Pay").GetComponent<Button> ().onClick.RemoveAllListeners ();
			mCanvasAlert.transform.Find ("Skip").GetComponent<Button> ().onClick.RemoveAllListeners ();

			mCanvasAlert.transform.Find ("Pay").GetComponent<Button> ().onClick.AddListener (() => FixAlert());
			mCanvasAlert.transform.Find ("Skip").GetComponent<Button> ().onClick.AddListener (() => CloseCanvasAlert());
			// The pay button shows the maintenance rounded to whole units with group separators,
			// e.g. 12345.6 as € 12,346 in a culture that groups with commas.
			mCanvasAlert.transform.Find ("Pay").Find ("Text").GetComponent<Text> ().text = "€ " + mMaintenance.ToString ("#,##0");
		}

		/// <summary>
		/// Pays the unpaid maintenance from the emergency reserve rather than the domain budget; on
		/// success it lowers the domain's alert count that DoMaintenance raised.
		/// </summary>
		protected virtual void FixAlert() {
			CloseCanvasAlert ();

			if (Budget.getInstance ().TryDoExpense (Budget.Domain.EMERGENCY, mMaintenance)) {
				GlobalParameters.SolvedAlertsNo++;
				Budget.getInstance ().DecrementAlertByDomain (mDomain);
				SetActiveAlert(false);
			} else {
				mNoFoundsWindow.SetActive (true);
			}
		}

		/// <summary>
		/// A special alert, once paid, also upgrades the building one level, mirroring
		/// UpgradeBuilding but funded from the reserve at the next level's price that the offer shows.
		/// </summary>
		protected void FixSpecialAlert()
		{
			CloseCanvasAlert ();

			if (Budget.getInstance ().TryDoExpense (Budget.Domain.EMERGENCY, mUpgradesCosts [mLevel + 1])) {
                mLevel++;

                mMaintenance = mUpgradesCosts[mLevel] * sMaintenanceFactor;
                mHappiness = mPeople[mLevel] * sHappinessFactor;
                mCriminality = mPeople[mLevel] * sCrimeFactor;
                mPollution = mPeople[mLevel] * sPollutionFactor;
                mEmployment = this is HouseAsset? 0: mPeople[mLevel];

                DomainIncome += mIncome[mLevel] - mIncome[mLevel - 1];
                DomainExpense += mMaintenance - mUpgradesCosts[mLevel - 1] * sMaintenanceFactor;

                StartCoroutine(PlayUpgradeAnimation());
            }
			else
			{
				mNoFoundsWindow.SetActive (true);
			}
		}

		/// <summary>
		/// Closing also clears the global popup flag set by ShowAlert.
		/// </summary>
		protected void CloseCanvasAlert() {
			mCanvasAlert.SetActive (false);
            GlobalParameters.IsPopup = false;
		}

        public string getGameName()
        {
            return mGameName;
        }

        public string getName()
        {
            return mName;
        }

        public Budget.Domain getDomain()
        {
            return mDomain;
        }

        public int Level()
        {
            return mLevel;
        }

        public int GetMaxLevel() {
			return mMaxLevel;
		}

        public int getNextUpdateCost()
        {
            return mLevel < mUpgradesCosts.Length - 1? mUpgradesCosts[mLevel + 1]: 0;
        }

        public int GetPeople() {
			return mPeople [mLevel];
		}

        public int GetPeopleByLevel(int _level)
        {
			return mPeople [_level];
		}

        public float GetIncome() {
			return mIncome [mLevel];
		}

		public float GetIncomeByLevel(int _level) {
			return mIncome [_level];
		}

        public float GetMaintenanceCost() {
			return mMaintenance;
		}

		/// <summary>
		/// The ByLevel getters compute from the arrays for any level, for previews; the plain
		/// getters return the stored values for the current level, which subclasses may have
		/// scaled.
		/// </summary>
		public float GetMaintenanceCostByLevel(int _level) {
			return mUpgradesCosts [_level] * sMaintenanceFactor;
		}

        public float GetHappiness() {
			return mHappiness;
		}

		public float GetHappinessByLevel(int _level) {
			return mPeople [_level] * sHappinessFactor;
		}

        public float GetPolution() {
			return mPollution;
		}

		public float GetPolutionByLevel(int _level) {
			return mPeople [_level] * sPollutionFactor;
		}

        public float GetCriminality() {
			return mCriminality;
		}

		public float GetCriminalityByLevel(int _level) {
			return mPeople [_level] * sCrimeFactor;
		}

        public float getUpgradeCost()
        {
            return mUpgradesCosts[mLevel];
        }

		public float GetUpgradeCostByLevel(int _level){
			return mUpgradesCosts [_level];
		}

        public bool isAlertOn()
        {
            // Reflects the visible alert object, which FixAlert and upgrades hide, rather than
            // mIsAlertOn, which only DoMaintenance sets.
            return mInstantiatedAlert != null && mInstantiatedAlert.activeSelf;
        }

        public GameObject GetAlertCanvas()
        {
            return mCanvasAlert;
        }

		public GameObject GetBuildingAnimation() {
			return mBuildAnimation;
		}

		public GameObject GetBuildingMovie() {
			return mBuildMovie;
		}

		public void SaveLevel(int _level) {
			// Stores the level under the object's name plus "_LEVEL" and also sets mLevel, but
			// leaves the year's starting level and the active upgrade object unchanged.
			PlayerPrefs.SetInt (mName + LEVEL, mLevel = _level);
		}

		public int CurrentYearInitLeveL {
			get {
				return mCurrYearInitLevel;
			}
			set {
				mCurrYearInitLevel = value;
			}
		}

		public static void InitAssetsIndicators() {
			// Two thirds of the population can work, so 300 people give 200 jobs; with 150
			// employed and a 0.05 tax level, the employment level is 150/200 − 0.05 = 0.7.
			sTotalEmployment = sTotalPopulation * 2f / 3f;

			sEmploymentLevel = Mathf.Clamp01 (sCurrentEmployment / sTotalEmployment - Budget.getInstance ().mTaxLevelPercentage);
            // Higher tax raises criminality: current over total criminality plus the tax level,
            // clamped to 0–1.
            sCriminalityLevel = Mathf.Clamp01(sCurrentCriminality / sTotalCriminality + Budget.getInstance().mTaxLevelPercentage);
        }

        public static void SetMaintenanaceIndicators()
        {
            // Share of happiness not lost to unpaid upkeep: unhappiness 50 against total happiness
            // 200 gives 0.75.
            sHappinessLevel = Mathf.Clamp01(1f - (sTotalUnhappiness / sTotalHappiness));
            // Pollution offset by green assets: a reduction of 30 against a total of 120 gives
            // 0.75, and a reduction above the total clamps to 0.
            sPollutionLevel = Mathf.Clamp01(1f - (sPollutionReduction / sTotalPollution));
        }

        public bool IsSpecial
        {
            get
            {
                return mIsSpecial;
            }

            set
            {
                mIsSpecial = value;
            }
        }

        /// <summary>
        /// Showing the alert also posts a news story named by a localization term taken from the
        /// canvas alert window, after dropping this asset's earlier story; hiding the alert removes
        /// that story.
        /// </summary>
        private void SetActiveAlert(bool _active)
        {
            if (_active && !mInstantiatedAlert)
            {
                mInstantiatedAlert = Instantiate(mAlertPrefab, transform);
            }

            if (_active)
            {
                // The term comes from the second child of the window's first child or, when that
                // child has children, from three levels of first children below it.
                Transform selectedAlert = mCanvasAlert.transform.GetChild(0).GetChild(1);
                if (selectedAlert.childCount > 0)
                {
                    selectedAlert = selectedAlert.GetChild(0).GetChild(0).GetChild(0);
                }

                string translationTerm = selectedAlert.GetComponent<I2.Loc.Localize>().Term;
                // Each recalculation raises the alert again, so its previous story is replaced.
                NewsReels.Instance.RemoveStory(mNewsStoryId);
                mNewsStoryId = NewsReels.Instance.AddStory(translationTerm, transform);
                mInstantiatedAlert.SetActive(true);
            }
            else
            {
                if (mInstantiatedAlert != null)
                {
                    mInstantiatedAlert.SetActive(false);
                }
                NewsReels.Instance.RemoveStory(mNewsStoryId);
            }
        }
    }
}
