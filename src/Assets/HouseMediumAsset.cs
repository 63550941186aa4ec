/*
 * Medium house, a HouseAsset with three levels. Only the name, costs and people are set, and
 * mIncome is left as it was before the base setup.
 */
using UnityEngine;

namespace Assets
{
    public class HouseMediumAsset : HouseAsset
    {
        public HouseMediumAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_mediumhouse";
            mUpgradesCosts = new int[] { 750000, 900000, 1000000 };
            mPeople = new int[] { 3600, 7200, 9800 };

            base.InitAssetProps();
        }
    }
}
