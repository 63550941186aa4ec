/*
 * Culture building. Income and expense go to the culture fields of the Budget singleton, and one
 * static reset flag is shared by all culture assets. It sets its own name, domain and three-level
 * tables, and keeps the base maintenance unchanged.
 */
using UnityEngine;

namespace Assets
{
    public class CultureAsset : GameAsset
    {
        /// <summary>
        /// Starts true, unlike the flags in the other domain classes shown, which start false.
        /// </summary>
        public static bool shouldReset = true;

        public CultureAsset() : base()
        {
        }

        public static float Income
        {
            get
            {
                return Budget.getInstance().mCultureBudget;
            }
        }

        public static float Expenses
        {
            get
            {
                return Budget.getInstance().mCultureExpense;
            }
        }

        public override float DomainIncome
        {
            get
            {
                return CultureAsset.Income;
            }

            protected set
            {
                Budget.getInstance().mCultureBudget = value;
            }
        }

        public override float DomainExpense
        {
            get
            {
                return CultureAsset.Expenses;
            }

            protected set
            {
                Budget.getInstance().mCultureExpense = value;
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

        public override void InitAssetProps()
        {
            mGameName = "hard_culture";
            mDomain = Budget.Domain.CULTURE;
            mUpgradesCosts = new int[] { 1500000, 2000000, 2500000 };
            mPeople = new int[] { 3333, 6666, 10000 };
            // Entered as positives and used as they are, with no sign flip as in the cost-style
            // buildings.
            mIncome = new float[] { 5000, 7000, 9000 };

            // Runs after the tables and mDomain are set, so the base setup sees them.
            base.InitAssetProps();
        }
    }
}
