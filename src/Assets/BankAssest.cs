using UnityEngine;

namespace Assets
{
	/**
	 * class that handles Business assets
	 */
	public class BankAssest : BusinessAsset
	{
		/// <summary>
		/// One entry per level, index 0 first: three levels here.
		/// </summary>
		public override void InitAssetProps()
		{
			// set asset name
			mGameName = "hard_bank";
			//  set prices
			mUpgradesCosts = new int[] { 1100000, 2200000, 3300000 };
			// set people
			mPeople = new int[] {  1666, 3000, 4000 };
			// set income
			mIncome = new float[] { 1000000, 2250000, 3000000 };
			// super
			base.InitAssetProps ();
		}
	}
}
