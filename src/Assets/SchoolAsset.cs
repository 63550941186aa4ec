/*
 * School building. Income and expense go to the education fields of the Budget singleton, and one
 * static reset flag is shared by all schools. It keeps the base maintenance and sets its name,
 * domain and three-level tables, flipping the negative income values to positive first.
 */
using UnityEngine;

namespace Assets
{
    public class SchoolAsset : GameAsset
    {
        /// <summary>
        /// Static, so every school shares this flag through ShouldReset.
        /// </summary>
        public static bool shouldReset = false;

        public SchoolAsset() : base()
        {
        }

        public static float Income
        {
            get
            {
                return Budget.getInstance().mEducationBudget;
            }
        }

        public static float Expenses
        {
            get
            {
                return Budget.getInstance().mEducationExpense;
            }
        }

        public override float DomainIncome
        {
            get
            {
                return SchoolAsset.Income;
            }

            protected set
            {
                Budget.getInstance().mEducationBudget = value;
            }
        }

        public override float DomainExpense
        {
            get
            {
                return SchoolAsset.Expenses;
            }

            protected set
            {
                Budget.getInstance().mEducationExpense = value;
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
            mGameName = "hard_education";
            mDomain = Budget.Domain.EDUCATION;
            mUpgradesCosts = new int[] { 900000, 1200000, 1500000 };
            mPeople = new int[] { 2666, 5333, 8000 };
            mIncome = new float[] { -40000, -80000, -120000 };

            // Makes each value positive, for example -120000 becomes 120000, before the base setup
            // reads mIncome.
            for (int i = 0; i < mIncome.Length; i++)
            {
                mIncome[i] *= -1;
            }

            base.InitAssetProps();
        }
    }
}
