/*
 * Abstract base for administration buildings. Its domain income and expense read and write the
 * administration fields of the Budget singleton, so every such building shares one pair of totals.
 * One static reset flag is shared by all subclasses through ShouldReset. After the base
 * maintenance runs, DoMaintenance rescales this building's pollution and criminality using tables
 * indexed by GlobalParameters.sLevel. It keeps the shared totals sTotalPollution and
 * sCurrentCriminality in step by taking out the old value and putting in the new one.
 */
using UnityEngine;

namespace Assets
{
    public abstract class AdministrationAsset : GameAsset
    {
        /// <summary>
        /// Static, so one flag covers every administration asset; the ShouldReset override reads
        /// and writes this same field.
        /// </summary>
        public static bool shouldReset = false;

        /// <summary>
        /// Indexed by GlobalParameters.sLevel, so that level must be 0, 1 or 2 for these
        /// three-entry tables.
        /// </summary>
        private float[] mPositiveCriminalityMultiplier = new float[] { 1.04f, 1.06f, 1.08f };
        private float[] mNegativeCriminalityMultiplier = new float[] { 1.10f, 1.15f, 1.20f };

        private float[] mNegativePolluterMultiplier = new float[] { 1.20f, 1.15f, 1.10f };

        protected AdministrationAsset() : base()
        {
        }

        public static float Income
        {
            get
            {
                return Budget.getInstance().mAdministrationBudget;
            }
        }

        public static float Expenses
        {
            get
            {
                return Budget.getInstance().mAdministrationExpense;
            }
        }

        public override float DomainIncome
        {
            get
            {
                return AdministrationAsset.Income;
            }

            protected set
            {
                Budget.getInstance().mAdministrationBudget = value;
            }
        }

        public override float DomainExpense
        {
            get
            {
                return AdministrationAsset.Expenses;
            }

            protected set
            {
                Budget.getInstance().mAdministrationExpense = value;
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
            base.InitAssetProps();
            mDomain = Budget.Domain.ADMINISTRATION;
        }

        public override void DoMaintenance()
        {
            base.DoMaintenance();

            // Alert off: the old value is added back to each total and the scaled value
            // subtracted, so a total falls by the growth. For example, pollution 10 at level 0
            // becomes 12 and sTotalPollution drops by 2.
            if (!mIsAlertOn)
            {
                sTotalPollution += mPollution;
                mPollution *= mNegativePolluterMultiplier[GlobalParameters.sLevel];
                sTotalPollution -= mPollution;

                sCurrentCriminality += mCriminality;
                mCriminality *= mNegativeCriminalityMultiplier[GlobalParameters.sLevel];
                sCurrentCriminality -= mCriminality;
            }
            else
            {
                // Alert on: the reverse order, so criminality 10 at level 2 becomes 10.8 and
                // sCurrentCriminality rises by 0.8.
                sCurrentCriminality -= mCriminality;
                mCriminality *= mPositiveCriminalityMultiplier[GlobalParameters.sLevel];
                sCurrentCriminality += mCriminality;
            }
        }
    }
}
