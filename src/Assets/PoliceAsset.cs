/*
 * Police station in the administration domain with three levels. It inherits the level-indexed
 * pollution and criminality scaling and negates its cost tables before the base setup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    public class PoliceAsset : AdministrationAsset
    {
        public PoliceAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_police";
            mUpgradesCosts = new int[] { 270000, 360000, 450000 };
            mPeople = new int[] { 1000, 2000, 3333 };
            mIncome = new float[] { -15000, -30000, -50000 };

            // Each entry flips sign, so -15000 becomes 15000, before base.InitAssetProps runs.
            for (int i = 0; i < mIncome.Length; i++)
            {
                mIncome[i] *= -1;
            }

            base.InitAssetProps();
        }
    }
}
