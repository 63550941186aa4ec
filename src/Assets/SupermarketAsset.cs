/*
 * Supermarket with three levels, built on PolluterAsset. It sets only its name and its cost,
 * people and income tables, then calls the base setup.
 */
using UnityEngine;

namespace Assets
{
    public class SupermarketAsset : PolluterAsset
    {
        public SupermarketAsset() : base()
        { 
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_supermarket";
            mUpgradesCosts = new int[] { 950000, 1425000, 1900000 };
            mPeople = new int[] { 5000, 6000, 8333 };
            mIncome = new float[] { 500000, 800000, 1200000 };

            base.InitAssetProps();
        }
    }
}
