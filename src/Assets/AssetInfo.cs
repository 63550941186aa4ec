using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
	/**
	 * class that handles the asset info popup, showing current and next level stats
	 * and letting the user pay for the upgrade
	 */
	public class AssetInfo : MonoBehaviour
	{
		// arrows
		public Sprite redArrow;
		/// <summary>
		/// Green marks a favourable change, red an unfavourable one.
		/// </summary>
		public Sprite greenArrow;
		// game asset name
		[SerializeField] Text mAssetName;
		// initial level & next
		[SerializeField] Text[] mLevel = new Text[2];
		// game asset income initial & next
		[SerializeField] Text[] mIncome = new Text[2];
		// game asset metnenance cost initial & next
		[SerializeField] Text[] mMaintenance = new Text[2];
		// game asset people initial & next
		[SerializeField] Text[] mPopulation = new Text[2] ;
		// game asset happiness initial & next
		[SerializeField] Text[] mHappiness = new Text[2];
		// game asset pollution initial & next
		[SerializeField] Text[] mPolution = new Text[2];
		// game asset criminality initial & next
		[SerializeField] Text[] mCriminality = new Text[2];
		// game arrow images compare values arrows
		[SerializeField] Image[] mArrows = new Image[7];
		// button pay
		[SerializeField] GameObject mPayButton;
		/// <summary>
		/// Cancel and pay show only when a next level exists. Ok and the level-reached panel show
		/// only at max level.
		/// </summary>
		[SerializeField] GameObject mCancelButton;
		[SerializeField] GameObject mOkButton;
		[SerializeField] GameObject mPanelLevelReached;
		// init ref
		public InitGame initRef;
		// asset reference
		private GameAsset mGameAsset;
		// show next level
		string mUpgradeText;
		// ref to data manager
		GameGUI.StatisticsPanel mStatisticsRef;

		/**
		 * called when application is loaded
		 */
		void Awake()
		{
			// get statistics panel
			mStatisticsRef = transform.parent.GetComponentInChildren<GameGUI.StatisticsPanel>(true);
		}

		/**
		 * close an asset info
		 */
		public void CloseAssetInfo()
		{
			// close panel
			GlobalParameters.IsPopup = false;
			// close asset info
			gameObject.SetActive(false);
		}

		/**
		 * upgrade asset info
		 */
		public void UpgradeInfo()
		{
			// close panel
			GlobalParameters.IsPopup = false;
			// close asset info
			gameObject.SetActive(false);

			// try to upgrade building if thre is enough money
			if (mGameAsset.UpgradeBuilding())
			{
				// update total stats
				mStatisticsRef.UpdateTotalBudget();
				// update budgets
				initRef.CalculateBudgets(false);
			}
		}

		/**
		 * get asset (in click target) to show popup
		 */
		public void SetAssetInfo(GameAsset _gameAsset)
		{
			// set popup flag
			GlobalParameters.IsPopup = true;
			// define asset
			if (mUpgradeText == null)
				mUpgradeText = mAssetName.text;
			// The label's first text was cached above as a prefix, so each call replaces the name
			// instead of appending another.
			mGameAsset = _gameAsset;
			// upde name
			mAssetName.text = mUpgradeText + mGameAsset.getGameName();

			// is maximum level reached ?
			int _nextLevel = -1;
			// Levels are zero-based and displayed as Level()+1. _nextLevel stays -1 at max level,
			// which hides pay and the arrows and skips the next-level stats.
			if (mGameAsset.Level() != mGameAsset.GetMaxLevel())
				_nextLevel = mGameAsset.Level() + 1;

			// enable or disable button pay depending on next level
			mCancelButton.SetActive(_nextLevel != -1 ? true : false);
			mPayButton.SetActive(_nextLevel != -1 ? true : false);
			mOkButton.SetActive(_nextLevel == -1 ? true : false);
			mPanelLevelReached.SetActive(_nextLevel == -1 ? true : false);
			// enable / disable arrows
			foreach (var _arrow in mArrows)
				_arrow.enabled = _nextLevel != -1 ? true : false;

			// init stats
			mLevel[0].text = (mGameAsset.Level() + 1).ToString();
			// "#,0.##" groups thousands with at most two decimals, so 1234567.891 becomes
			// "1,234,567.89" (separators follow the current culture).
			mIncome[0].text = mGameAsset.GetIncome().ToString("#,0.##");
			mMaintenance[0].text = mGameAsset.GetMaintenanceCost().ToString("#,0.##");
			mPopulation[0].text = mGameAsset.GetPeople().ToString("#,0.##");
			mHappiness[0].text = mGameAsset.GetHappiness().ToString("#,0.##");
			mPolution[0].text = mGameAsset.GetPolution().ToString("#,0.##");
			mCriminality[0].text = mGameAsset.GetCriminality().ToString("#,0.##");

			// if maximum level has been reached dister next stats
			if (_nextLevel == -1) return;

			// update upgrade price
			mPayButton.GetComponentInChildren<Text>().text = "€ " + mGameAsset.GetUpgradeCostByLevel(_nextLevel).ToString("#,0.##");
			// set asset next level
			mLevel[1].text = (_nextLevel + 1).ToString();
			// set asset next income
			mIncome[1].text = mGameAsset.GetIncomeByLevel(_nextLevel).ToString("#,0.##");
			//  update maintenance costs
			mMaintenance[1].text = mGameAsset.GetMaintenanceCostByLevel(_nextLevel).ToString("#,0.##");
			// Lower maintenance is better, hence _isNegGood is true.
			SetArrow(mArrows[2], mGameAsset.GetMaintenanceCost(), mGameAsset.GetMaintenanceCostByLevel(_nextLevel), true);
			// set people
			mPopulation[1].text = mGameAsset.GetPeopleByLevel(_nextLevel).ToString("#,0.##");
			// set happiness
			mHappiness[1].text = mGameAsset.GetHappinessByLevel(_nextLevel).ToString("#,0.##");
			// set pollution
			mPolution[1].text = mGameAsset.GetPolutionByLevel(_nextLevel).ToString("#,0.##");
			// Lower pollution is better, so a drop shows green.
			SetArrow(mArrows[5], mGameAsset.GetPolution(), mGameAsset.GetPolutionByLevel(_nextLevel), true);
			// set criminality
			mCriminality[1].text = mGameAsset.GetCriminalityByLevel(_nextLevel).ToString("#,0.##");
			// Lower criminality is better, so a drop shows green.
			SetArrow(mArrows[6], mGameAsset.GetCriminality(), mGameAsset.GetCriminalityByLevel(_nextLevel), true);
		}

		/// <summary>
		/// The arrow points down (rotated 180) when the value drops and up otherwise. _isNegGood
		/// swaps which direction is green.
		/// </summary>
		private void SetArrow(Image _ref, float _prev, float _next, bool _isNegGood)
		{
			// set arrow
			if (_prev > _next)
			{
				_ref.rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
				_ref.sprite = _isNegGood ? greenArrow : redArrow;
			}
			else
			{
				// Equal values take this branch too and show an up arrow.
				_ref.rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
				_ref.sprite = _isNegGood ? redArrow : greenArrow;
			}
		}
	}
}
