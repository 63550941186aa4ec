/*
 * Energy building in the business domain with two levels. It inherits the business budget routing
 * and the alert-driven criminality growth.
 */
using UnityEngine;

namespace Assets
{
    public class EnergyAsset : BusinessAsset
    {
        public EnergyAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            mGameName = "hard_energy";
            mUpgradesCosts = new int[] { 250000, 500000 };
            mPeople = new int[] { 200, 400 };
            mIncome = new float[] { 125000, 250000 };

            base.InitAssetProps();
        }
    }
}
