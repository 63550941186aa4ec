/*
 * Gas station with three levels, built on PolluterAsset. It sets its name and its upgrade, people
 * and income tables before the base setup.
 */
using UnityEngine;

namespace Assets
{
    public class GasStationAsset : PolluterAsset
    {
        public GasStationAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_gas";
            mUpgradesCosts = new int[] { 375000, 600000, 700000 };
            mPeople = new int[] { 266, 533, 800 };
            mIncome = new float[] { 12000, 20000, 25000 };

            base.InitAssetProps();
        }
    }
}
