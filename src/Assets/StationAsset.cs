/*
 * Special station in the administration domain, so it shares that domain's budget fields and
 * scaling in DoMaintenance. It has one paid upgrade from an empty level 0, and its alert shows the
 * next price and is fixed through FixSpecialAlert.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    public class StationAsset : AdministrationAsset
    {
        public StationAsset() : base()
        {
        }

        public override void InitAssetProps()
        {
            IsSpecial = true;
            mGameName = "hard_special_station";
            // Also set by AdministrationAsset.InitAssetProps after the base call, so both
            // assignments agree.
            mDomain = Budget.Domain.ADMINISTRATION;
            mUpgradesCosts = new int[] { 0, 1350000 };
            mPeople = new int[] { 0, 6666 };
            mIncome = new float[] { 0, 200000 };
            base.InitAssetProps();
        }

        public override void ShowAlert()
        {
            base.ShowAlert();

            // mLevel + 1 indexes the two-entry cost table, so it is valid only at level 0, shown
            // as "€ 1,350,000" with culture grouping.
            mCanvasAlert.transform.Find("Pay").Find("Text").GetComponent<Text>().text = "€ " + mUpgradesCosts[mLevel + 1].ToString("#,##0");
        }

        protected override void FixAlert()
        {
            FixSpecialAlert();
        }
    }
}
