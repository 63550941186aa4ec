/*
 * House block, a HouseAsset with three upgrade levels. It sets no mIncome here, so the base setup
 * runs with whatever income table it already holds.
 */
using UnityEngine;

namespace Assets
{
    public class HouseBlockAsset : HouseAsset
    {
        public HouseBlockAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_houseblock";
            mUpgradesCosts = new int[] { 750000, 900000, 1000000 };
            mPeople = new int[] { 2400, 3600, 4800 };

            base.InitAssetProps();
        }
    }
}
