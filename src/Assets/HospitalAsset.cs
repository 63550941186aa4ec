/*
 * Hospital building. Income and expense read and write the health fields of the Budget singleton,
 * and one static reset flag is shared by all hospital assets. It keeps the base maintenance and
 * sets its name, domain and three-level tables, negating the cost-style income values first.
 */
using UnityEngine;

namespace Assets
{
    public class HospitalAsset : GameAsset
    {
        /// <summary>
        /// Static, so every hospital shares this flag through ShouldReset.
        /// </summary>
        public static bool shouldReset = false;

        public HospitalAsset() : base()
        {
        }

        public static float Income
        {
            get
            {
                return Budget.getInstance().mHealthBudget;
            }
        }

        public static float Expenses
        {
            get
            {
                return Budget.getInstance().mHealthExpense;
            }
        }

        public override float DomainIncome
        {
            get
            {
                return HospitalAsset.Income;
            }

            protected set
            {
                Budget.getInstance().mHealthBudget = value;
            }
        }

        public override float DomainExpense
        {
            get
            {
                return HospitalAsset.Expenses;
            }

            protected set
            {
                Budget.getInstance().mHealthExpense = value;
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
            mGameName = "hard_hospital";
            mDomain = Budget.Domain.HEALTH;
            mUpgradesCosts = new int[] { 1200000, 1800000, 2400000 };
            mPeople = new int[] { 30000, 50000, 86666 };
            mIncome = new float[] { -450000, -750000, -1300000 };

            // Makes each entry positive, so -1300000 becomes 1300000, before base.InitAssetProps
            // runs.
            for (int i = 0; i < mIncome.Length; i++)
            {
                mIncome[i] *= -1;
            }

            base.InitAssetProps();
        }
    }
}
