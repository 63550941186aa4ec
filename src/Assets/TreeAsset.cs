/*
 * Tree, a GreenAsset with two levels. Its cost-style income values are written as negatives and
 * flipped to positive before the base setup runs.
 */
using UnityEngine;

namespace Assets
{
    public class TreeAsset : GreenAsset
    {
        public TreeAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_tree";
            mUpgradesCosts = new int[] { 75000, 150000 };
            mPeople = new int[] { 66, 133 };
            mIncome = new float[] { -10000, -25000 };

            // For example, -25000 becomes 25000 before base.InitAssetProps reads mIncome.
            for (int i = 0; i < mIncome.Length; i++)
            {
                mIncome[i] *= -1;
            }

            base.InitAssetProps();
        }
    }
}
