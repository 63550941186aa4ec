/*
 * Fire house in the administration domain. Its three cost tables are written as negatives and made
 * positive before the base setup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    public class FireHouseAsset : AdministrationAsset
    {
        public FireHouseAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_firehouse";
            mUpgradesCosts = new int[] { 900000, 990000, 1100000 };
            mPeople = new int[] { 3333, 6666, 13333 };
            mIncome = new float[] { -100000, -200000, -450000 };

            // Flips each sign, for example -450000 becomes 450000, before base.InitAssetProps
            // reads mIncome.
            for (int i = 0; i < mIncome.Length; i++)
            {
                mIncome[i] *= -1;
            }

            base.InitAssetProps();
        }
    }
}
