using UnityEngine;

namespace Assets
{
	/**
	 * class that handles administration building assets
	 */
	public class AdministrationBuildingAsset : AdministrationAsset
	{
		public override void InitAssetProps()
		{
			// set asset name
			mGameName = "hard_administration";
			 //set prices
			mUpgradesCosts = new int[] { 4500000, 6300000, 8100000 };
			// set people
			mPeople = new int[] { 3333, 6666, 10000 };

			// set income
			mIncome = new float[] { -100000f, -200000f, -300000f };

			// Income is entered negative and flipped, so -100000 is stored as 100000.
			for (int i = 0; i < mIncome.Length; i++)
				mIncome[i] *= -1;

			// super
			base.InitAssetProps ();
		}
	}
}
