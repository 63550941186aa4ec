/*
 * City hall, an administration building with three upgrade levels. Its cost tables are written as
 * negatives and flipped to positive before the base setup runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    public class CityHallAsset : AdministrationAsset
    {
        public CityHallAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_cittyhalls";
            mUpgradesCosts = new int[] { 800000, 1000000, 1200000 };
            mPeople = new int[] { 1333, 3333, 13333 };
            mIncome = new float[] { -20000, -50000, -200000 };

            // Each negative entry becomes positive, so -20000 becomes 20000, before
            // base.InitAssetProps sees the table.
            for (int i = 0; i < mIncome.Length; i++)
            {
                mIncome[i] *= -1;
            }

            base.InitAssetProps();
        }
    }
}
