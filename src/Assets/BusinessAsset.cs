/*
 * Abstract base for business buildings. Income and expense go to the business fields of the Budget
 * singleton, and one static flag drives ShouldReset for all subclasses. After the base
 * maintenance, a building with its alert on has its criminality raised by a level-indexed factor,
 * and the shared criminality total is adjusted by the same amount.
 */
using UnityEngine;

namespace Assets
{
    public abstract class BusinessAsset : GameAsset
    {
        /// <summary>
        /// Three entries indexed by GlobalParameters.sLevel (0 to 2); CriminalityMultiplier exposes
        /// the current level's value.
        /// </summary>
        private static float[] sCriminalityMultiplier = new float[] { 1.02f, 1.03f, 1.04f };
        /// <summary>
        /// Shared by every business asset through ShouldReset.
        /// </summary>
        public static bool shouldReset = false;

        protected BusinessAsset() : base()
        {
        }

        public static float Income
        {
            get
            {
                return Budget.getInstance().mBusinessBudget;
            }
        }

        public static float Expenses
        {
            get
            {
                return Budget.getInstance().mBusinessExpense;
            }
        }

        public override float DomainIncome
        {
            get
            {
                return BusinessAsset.Income;
            }

            protected set
            {
                Budget.getInstance().mBusinessBudget = value;
            }
        }

        public override float DomainExpense
        {
            get
            {
                return BusinessAsset.Expenses;
            }

            protected set
            {
                Budget.getInstance().mBusinessExpense = value;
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

        public static float CriminalityMultiplier
        {
            get
            {
                return sCriminalityMultiplier[GlobalParameters.sLevel];
            }
        }

        public override void InitAssetProps()
        {
            base.InitAssetProps();
            mDomain = Budget.Domain.BUSINESS;
        }

        public override void DoMaintenance()
        {
            base.DoMaintenance();

            // Only an active alert changes criminality; the total takes out the old value and adds
            // the new one. For example, 50 at level 1 becomes 51.5, and sCurrentCriminality rises
            // by 1.5.
            if (mIsAlertOn == true)
            {
                sCurrentCriminality -= mCriminality;
                mCriminality *= sCriminalityMultiplier[GlobalParameters.sLevel];
                sCurrentCriminality += mCriminality;
            }

        }
    }
}
