/*
 * Special tourism stadium with nothing at level 0 and one paid upgrade. The alert text shows the
 * next upgrade price, and fixing it goes through FixSpecialAlert.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    public class StadiumAsset : TourismAsset
    {
        public StadiumAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            IsSpecial = true;
            mGameName = "hard_special2_station";
            mDomain = Budget.Domain.TOURISM;
            mUpgradesCosts = new int[] { 0, 28000000 };
            // Index 0 is zero in these tables, so level 0 gives no people or income.
            mPeople = new int[] { 0, 6666 };
            mIncome = new float[] { 0, 1200000 };
            base.InitAssetProps();
        }

        public override void ShowAlert()
        {
            base.ShowAlert();

            // Valid only while mLevel is 0, since the tables have two entries; 28000000 is shown
            // as "€ 28,000,000" with culture grouping.
            mCanvasAlert.transform.Find("Pay").Find("Text").GetComponent<Text>().text = "€ " + mUpgradesCosts[mLevel + 1].ToString("#,##0");
        }

        protected override void FixAlert()
        {
            FixSpecialAlert();
        }
    }
}
