/*
 * A tourism asset that offsets pollution: when its maintenance is paid, it adds its pollution
 * times PolutionMultiplier to the shared reduction that lowers the pollution level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets {
    public abstract class GreenAsset : TourismAsset
    {
        static float sHappinessMultiplier = 1.5f;
        public static float HappinessMultiplier
        {
            get
            {
                return sHappinessMultiplier;
            }

            set
            {
                sHappinessMultiplier = value;
            }
        }

        static float sPolutionMultiplier = 50;
        public static float PolutionMultiplier
        {
            get
            {
                return sPolutionMultiplier;
            }

            set
            {
                sPolutionMultiplier = value;
            }
        }

        public override void DoMaintenance()
        {
			base.DoMaintenance();

			if (!mIsAlertOn) {
				// With the default multiplier of 50, a building with pollution 4 offsets 200.
				sPollutionReduction += mPollution * sPolutionMultiplier;
			}
        }
    }	
}
