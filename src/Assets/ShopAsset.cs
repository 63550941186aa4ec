/*
 * Shop with three levels, built on PolluterAsset. It sets its name and its upgrade, people and
 * income tables before the base setup.
 */
using UnityEngine;

namespace Assets
{
    public class ShopAsset : PolluterAsset
    {
        public ShopAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_shop";
            mUpgradesCosts = new int[] { 70000, 140000, 210000 };
            mPeople = new int[] { 533, 933, 1466 };
            mIncome = new float[] { 1400, 2500, 4000 };

            base.InitAssetProps();
        }
    }
}
