/*
 * A dwelling that supplies the city's population rather than jobs. Each house adds its level's
 * people to the shared population, happiness and criminality totals, and adds its working
 * residents' earnings to Budget's population incomes. An upgrade swaps the old level's people for
 * the new level's, and paid upkeep scales its happiness.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets {
    public abstract class HouseAsset : BusinessAsset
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

        static int sAverageIncome = 800;
        public static int AverageIncome
        {
            get
            {
                return sAverageIncome;
            }
            set
            {
                sAverageIncome = value;
            }
        }

        public override void InitAssetProps()
		{
            // Replaces the configured incomes before the base call, which recalculates with them.
            mIncome = new float[]
            {
                2000.0f * 12.0f,
                34000.0f,
                44000.0f,
            };

			base.InitAssetProps ();
		}

        public override void RecalcAssetProps()
        {
            // Integer arithmetic: 10 people give 10 * 2 / 3 = 6 earners, times 800 a month for 12
            // months, which is 57600.
            Budget.getInstance().mPopulationIncomes += mPeople[mLevel] * 2 / 3 * sAverageIncome * 12;

            base.RecalcAssetProps();
			UpdateParams ();
        }

        public override void DoMaintenance()
        {
			base.DoMaintenance();
			if (!mIsAlertOn)
			{
				// Truncated to whole units, so 25 becomes 37.
				mHappiness = (int)(mHappiness * sHappinessMultiplier);
			}
        }

        public override bool UpgradeBuilding()
        {
            if(base.UpgradeBuilding())
            {
                // Removes the previous level's people before UpdateParams adds the new level's, so
                // going from 20 to 35 people nets +15.
                sTotalPopulation -= mPeople[mLevel - 1];
                sTotalHappiness -= mPeople[mLevel - 1];
                sTotalCriminality -= mPeople[mLevel - 1];

                UpdateParams();
                return true;
            }
            return false;
        }

        void UpdateParams()
        {
            sTotalPopulation += mPeople[mLevel];
            sTotalHappiness += mPeople[mLevel];
            sTotalCriminality += mPeople[mLevel];
        }
    }	
}
