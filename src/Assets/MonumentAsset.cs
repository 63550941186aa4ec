/*
 * Monument in the tourism domain with two levels. Its income tables are written as negatives and
 * made positive before the base setup.
 */
using UnityEngine;

namespace Assets
{
    public class MonumentAsset : TourismAsset
    {
        public MonumentAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_monument";
            mDomain = Budget.Domain.TOURISM;
            mUpgradesCosts = new int[] { 40000, 80000 };
            mPeople = new int[] { 10, 20 };
            mIncome = new float[] { -500, -1500 };

            for (int i = 0; i < mIncome.Length; i++)
            {
                // Flips each sign, for example -1500 becomes 1500, before base.InitAssetProps
                // reads mIncome.
                mIncome[i] *= -1;
            }

            base.InitAssetProps();
        }
    }
}
