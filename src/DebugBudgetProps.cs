/*
 * Mirrors the Budget singleton into serialized string fields every LateUpdate, so the values can
 * be read in the Inspector while the game runs. Each string is a number passed through
 * FormatValue, often followed by a comma and the matching percentage. LateUpdate runs after all
 * Update calls, so any budget changes made in that frame are already included.
 */
using GameGUI;
using UnityEngine;

public class DebugBudgetProps : MonoBehaviour {
    [SerializeField]
    private string mTotalIncome_TaxLevel;

    [SerializeField]
    private string mTotalBudget;
    [SerializeField]
    private string mExpensesBudget;

    [SerializeField]
    private string mReserveBudget_Percentage;
    [SerializeField]
    private string mHealthBudget_Percentage;
    [SerializeField]
    private string mEducationBudget_Percentage;
    [SerializeField]
    private string mCultureBudget_Percentage;
    [SerializeField]
    private string mBusinessBudget_Percentage;
    [SerializeField]
    private string mAdministrationBudget_Percentage;
    [SerializeField]
    private string mTourismBudget_Percentage;

    [SerializeField]
    private string mBuildingIncomes;
    [SerializeField]
    private string mBuildingCosts;
    [SerializeField]
    private string mPeopleIncomes;

    /// <summary>
    /// Numeric format string handed to float.ToString; "0.00" turns 1234.567 into "1234.57".
    /// </summary>
    public string floatFormat;

    private void LateUpdate() {
        var budget = Budget.getInstance();

        // The tax level percentage is appended with its default ToString, not through FormatValue.
        mTotalIncome_TaxLevel = FormatValue( budget.mTotalIncomes ) + ", " + budget.mTaxLevelPercentage;

        mExpensesBudget = FormatValue( budget.mExpensesBudget );

        // The reserve percentage is read from the Budget type itself, not from the instance.
        mReserveBudget_Percentage = FormatValue( budget.mReserveBudget ) + ", " + Budget.mReserveBudgetPercentage;

        mHealthBudget_Percentage = FormatValue( budget.mHealthBudget ) + ", " + budget.mHealthBudgetPercentage;
        mEducationBudget_Percentage = FormatValue( budget.mEducationBudget ) + ", " + budget.mEducationBudgetPercentage;
        mCultureBudget_Percentage = FormatValue( budget.mCultureBudget ) + ", " + budget.mCultureBudgetPercentage;
        mBusinessBudget_Percentage = FormatValue( budget.mBusinessBudget ) + ", " + budget.mBusinessBudgetPercentage;
        mAdministrationBudget_Percentage = FormatValue( budget.mAdministrationBudget ) + ", " + budget.mAdministrationBudgetPercentage;
        mTourismBudget_Percentage = FormatValue( budget.mTourismBudget ) + ", " + budget.mTourismBudgetPercentage;

        mBuildingIncomes = FormatValue( budget.mBuildingsIncomes );
        mBuildingCosts = FormatValue( budget.mBuildingsExpenses );

        mPeopleIncomes = FormatValue( budget.mPopulationIncomes );
    }

    private string FormatValue (float _value) {
        return _value.ToString( floatFormat );
    }
}
