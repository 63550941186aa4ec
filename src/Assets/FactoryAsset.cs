/*
 * Factory with three levels, built on PolluterAsset. It supplies only its name and its cost,
 * people and income tables before the base setup.
 */
using UnityEngine;

namespace Assets
{
    public class FactoryAsset : PolluterAsset
    {
        public FactoryAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_factory";
            mUpgradesCosts = new int[] { 720000, 900000, 1800000 };
            mPeople = new int[] { 10000, 12000, 21333 };
            mIncome = new float[] { 800000, 1200000, 1800000 };

            base.InitAssetProps();
        }
    }
}
