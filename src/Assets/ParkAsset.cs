/*
 * Park, a GreenAsset with two levels. Its cost-style income values are written as negatives and
 * flipped to positive before the base setup.
 */
using UnityEngine;

namespace Assets
{
    public class ParkAsset : GreenAsset
    {
        public ParkAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_park";
            mUpgradesCosts = new int[] { 130000, 330000 };
            mPeople = new int[] { 133, 266 };
            mIncome = new float[] { -25000, -50000 };

            // For example, -50000 becomes 50000 before base.InitAssetProps reads the table.
            for (int i = 0; i < mIncome.Length; i++)
            {
                mIncome[i] *= -1;
            }

            base.InitAssetProps();
        }
    }
}
