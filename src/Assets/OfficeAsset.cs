/*
 * Office building with three levels, built on PolluterAsset. It assigns its name and its upgrade,
 * people and income tables, then calls the base setup.
 */
using UnityEngine;

namespace Assets
{
    public class OfficeAsset : PolluterAsset
    {
        public OfficeAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_officebuilding";
            mUpgradesCosts = new int[] { 4000000, 4500000, 5000000 };
            mPeople = new int[] { 2666, 5333, 16666 };
            mIncome = new float[] { 100000, 300000, 600000 };

            base.InitAssetProps();
        }
    }
}
