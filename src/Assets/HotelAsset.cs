/*
 * Special tourism hotel with nothing at level 0 and one paid upgrade. The alert shows the next
 * upgrade price, and fixing the alert goes through FixSpecialAlert.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    public class HotelAsset : TourismAsset
    {
        public HotelAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            IsSpecial = true;
            mGameName = "hard_special2_hotel";
            mDomain = Budget.Domain.TOURISM;
            mUpgradesCosts = new int[] { 0, 7200000 };
            // Index 0 is zero in these tables, so level 0 gives no people or income.
            mPeople = new int[] { 0, 26666 };
            mIncome = new float[] { 0, 400000 };
            base.InitAssetProps();
        }

        public override void ShowAlert()
        {
            base.ShowAlert();

            // mLevel + 1 stays within these two-entry tables only while mLevel is 0; 7200000 is
            // shown as "€ 7,200,000" with culture grouping.
            mCanvasAlert.transform.Find("Pay").Find("Text").GetComponent<Text>().text = "€ " + mUpgradesCosts[mLevel + 1].ToString("#,##0");
        }

        protected override void FixAlert()
        {
            FixSpecialAlert();
        }
    }
}
