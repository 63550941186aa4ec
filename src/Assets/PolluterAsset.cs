using UnityEngine;
using UnityEngine.UI;

namespace Assets {
    public abstract class PolluterAsset : BusinessAsset
    {
        float[] mPolutionMultiplier = new float[]
        {
            1.02f,
            1.035f,
            1.05f
        };

        public override void DoMaintenance()
        {
			base.DoMaintenance();
			// An unpaid polluter grows its own pollution by a factor chosen by the global level,
			// and the total rises by that growth.
			if (mIsAlertOn)
			{
				sTotalPollution -= mPollution;
				mPollution *= mPolutionMultiplier[GlobalParameters.sLevel];
				sTotalPollution += mPollution;
			}
        }
    }	
}
