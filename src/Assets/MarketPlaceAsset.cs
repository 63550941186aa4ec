/*
 * Marketplace with three levels, built on PolluterAsset. It assigns its name and its cost, people
 * and income tables, then calls the base setup.
 */
using UnityEngine;

namespace Assets
{
    public class MarketPlaceAsset : PolluterAsset
    {
        public MarketPlaceAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_marketplace";
            mUpgradesCosts = new int[] { 500000, 750000, 900000 };
            mPeople = new int[] { 2000, 3666, 5333 };
            mIncome = new float[] { 200000, 300000, 600000 };

            base.InitAssetProps();
        }
    }
}
