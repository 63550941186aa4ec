/*
 * Special tourism building with nothing at level 0 and one paid upgrade to level 1. Its alert
 * panel shows that upgrade's price, and fixing the alert goes through FixSpecialAlert.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    public class BarrageAsset : TourismAsset
    {
        public BarrageAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            IsSpecial = true;
            mGameName = "hard_special2_barage";
            mDomain = Budget.Domain.TOURISM;
            mUpgradesCosts = new int[] { 0, 600000 };
            // Index 0 is zero in each table, so at level 0 the building gives no people and no
            // income.
            mPeople = new int[] { 0, 1000 };
            mIncome = new float[] { 0, 200000 };
            base.InitAssetProps();
        }

        public override void ShowAlert()
        {
            base.ShowAlert();

            // With two-entry tables, mLevel + 1 is valid only while mLevel is 0, which shows
            // 600000 as "€ 600,000" using the culture's group separator.
            mCanvasAlert.transform.Find("Pay").Find("Text").GetComponent<Text>().text = "€ " + mUpgradesCosts[mLevel + 1].ToString("#,##0");
        }

        protected override void FixAlert()
        {
            FixSpecialAlert();
        }
    }
}
