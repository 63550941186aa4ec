/*
 * Sarpanta house, a HouseAsset with three levels. It assigns only the name, costs and people,
 * leaving mIncome untouched before the base setup.
 */
using UnityEngine;

namespace Assets
{
    public class HouseSarpantaAsset : HouseAsset
    {
        public HouseSarpantaAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_housesarpantas";
            mUpgradesCosts = new int[] { 750000, 900000, 1000000 };
            mPeople = new int[] { 1600, 3200, 4400 };

            base.InitAssetProps();
        }
    }
}
