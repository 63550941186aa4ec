using UnityEngine;
using UnityEngine.UI;

// special administration asset
namespace Assets
{
	  /**
	   * class that handles airport special asset
	   */
	public class AirportAsset : AdministrationAsset
	{
		/// <summary>
		/// Arrays are indexed by level. Level 0 has no cost, people or income, and reaching level 1
		/// costs 170000000.
		/// </summary>
		public override void InitAssetProps()
		{
			// special asset
			IsSpecial = true;
			// set asset name
			mGameName = "hard_special_airport";
			// set domain
			mDomain = Budget.Domain.ADMINISTRATION;

			// set prices
			mUpgradesCosts = new int[] { 0, 170000000 };
			// set people
			mPeople = new int[] { 0, 20000 };

			// set income
			mIncome = new float[] { 0, 20000000f };

			// super
			base.InitAssetProps ();
		}

		 /**
          * 1. Activate alert
          * 2. Set upgrade price on pay button
          */
		public override void ShowAlert()
		{
			// super
			base.ShowAlert();

			// set price
			mCanvasAlert.transform.Find("Pay").Find("Text").GetComponent<Text>().text = "€ " + mUpgradesCosts[mLevel + 1].ToString("#,##0");
		}

		 /**
          * override to fix the special alert instead of the normal one
          */
		protected override void FixAlert()
		{
			// Alert fixing goes to FixSpecialAlert instead of the base behaviour.
			FixSpecialAlert();
		}
	}
}
