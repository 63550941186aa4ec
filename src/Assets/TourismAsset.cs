/*
 * Ties tourism buildings to Budget's tourism fields: DomainIncome and DomainExpense read and write
 * mTourismBudget and mTourismExpense, so every tourism asset adds into the same two numbers. After
 * the base setup, InitAssetProps sets the domain and scales happiness by a factor chosen by
 * GlobalParameters.sLevel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets {
    public abstract class TourismAsset : GameAsset
    {
        public static bool shouldReset = false;

        public static float Income { get { return Budget.getInstance().mTourismBudget; } }
        public static float Expenses { get { return Budget.getInstance().mTourismExpense; } }

        public override float DomainIncome {
            get
            {
                return Income;
            }

            protected set
            {
                Budget.getInstance().mTourismBudget = value;
            }
        }

        public override float DomainExpense {
            get
            {
                return Expenses;
            }

            protected set
            {
                Budget.getInstance().mTourismExpense = value;
            }
        }

        protected override bool ShouldReset
        {
            get
            {
                return shouldReset;
            }

            set
            {
                shouldReset = value;
            }
        }

        /// <summary>
        /// Indexed by GlobalParameters.sLevel, which must be 0 to 2; at level 0, happiness 100
        /// becomes 102.
        /// </summary>
        float[] mHappinessMultiplier = new float[]
        {
            1.02f,
            1.017f,
            1.015f
        };

        public override void InitAssetProps()
		{
			base.InitAssetProps();
			mDomain = Budget.Domain.TOURISM;
			// Applied after the base recalculation, so the next RecalcAssetProps drops it.
			mHappiness *= mHappinessMultiplier[GlobalParameters.sLevel];
        }
    }	
}
