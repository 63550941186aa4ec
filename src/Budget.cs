/*
 * A single shared city budget: a year's total income is split by percentages into six domain
 * budgets plus a reserve for emergencies, and each domain's spending is tracked against its
 * budget. InitInGameBudget derives the income from population and building incomes, employment,
 * criminality and tax, then sets each domain's budget. TryDoExpense records spending, and
 * OnNextYear carries the unspent reserve and unallocated income forward. Alert counts per domain
 * are kept for assets whose upkeep went unpaid.
 */
using UnityEngine;

public class Budget
{
    public const float INIT_TAX_LEVEL = 0.05f;

    /// <summary>
    /// Starting shares of total income; together with the reserve's 0.1, the defaults add up to
    /// exactly 1.
    /// </summary>
    const float HEALTH_INIT_BUDGET_PERCENTAGE = 0.01f;
    const float EDUCATION_INIT_BUDGET_PERCENTAGE = 0.01f;
    const float CULTURE_INIT_BUDGET_PERCENTAGE = 0.01f;

    const float ADMINISTRATION_INIT_BUDGET_PERCENTAGE = 0.12f;
    const float TOURISM_INIT_BUDGET_PERCENTAGE = 0.08f;
    const float BUSINESS_INIT_BUDGET_PERCENTAGE = 0.67f;

    public enum Domain
    {
        HEALTH,
        EDUCATION,
        CULTURE,
        BUSINESS,
        ADMINISTRATION,
        TOURISM,
        EMERGENCY
    }

    /// <summary>
    /// Created on the first getInstance call and kept until breakInstance.
    /// </summary>
    static Budget sBudget;

    public float mTotalIncomes;
    public float mExpensesBudget;

    /// <summary>
    /// Emergency money: a tenth of total income plus last year's leftover, spent through
    /// Domain.EMERGENCY.
    /// </summary>
    public float mReserveBudget;
    public const float mReserveBudgetPercentage = 0.1f;
    public float mReserveExpense;

    public float mHealthBudget;
    public float mHealthExpense;

    public float mEducationBudget;
    public float mEducationExpense;

    public float mCultureBudget;
    public float mCultureExpense;

    public float mBusinessBudget;
    public float mBusinessExpense;

    public float mAdministrationBudget;
    public float mAdministrationExpense;

    public float mTourismBudget;
    public float mTourismExpense;

    /// <summary>
    /// Yearly earnings of working residents, added by houses during recalculation and cleared by
    /// Reset.
    /// </summary>
    public float mPopulationIncomes;

    public int mHealthAlerts { get; private set; }
    public int mEducationAlerts { get; private set; }
    public int mCultureAlerts { get; private set; }
    public int mBusinessAlerts { get; private set; }
    public int mAdministrationAlerts { get; private set; }
    public int mTourismAlerts { get; private set; }

    /// <summary>
    /// Tax scales total income and also shifts the employment and criminality levels in GameAsset.
    /// </summary>
    public float mTaxLevelPercentage = INIT_TAX_LEVEL;
    public float mHealthBudgetPercentage = HEALTH_INIT_BUDGET_PERCENTAGE, mEducationBudgetPercentage = EDUCATION_INIT_BUDGET_PERCENTAGE, mCultureBudgetPercentage = CULTURE_INIT_BUDGET_PERCENTAGE;
    public float mBusinessBudgetPercentage = BUSINESS_INIT_BUDGET_PERCENTAGE, mAdministrationBudgetPercentage = ADMINISTRATION_INIT_BUDGET_PERCENTAGE, mTourismBudgetPercentage = TOURISM_INIT_BUDGET_PERCENTAGE;

    public float mLeftoverBudget;

    // Private constructor for the singleton implementation.
    private Budget()
    {
        // Repeats the field defaults, so a fresh instance after breakInstance starts from the
        // initial split.
        mHealthBudgetPercentage = HEALTH_INIT_BUDGET_PERCENTAGE;
        mEducationBudgetPercentage = EDUCATION_INIT_BUDGET_PERCENTAGE;
        mCultureBudgetPercentage = CULTURE_INIT_BUDGET_PERCENTAGE;

        mBusinessBudgetPercentage = BUSINESS_INIT_BUDGET_PERCENTAGE;
        mAdministrationBudgetPercentage = ADMINISTRATION_INIT_BUDGET_PERCENTAGE;
        mTourismBudgetPercentage = TOURISM_INIT_BUDGET_PERCENTAGE;
    }

    public float RemainingBudget
    {
        get
        {
            // Income not given to any domain or the reserve: with the default shares this is 0,
            // while lowering business to 0.57 leaves 10% of income.
            return mTotalIncomes
                * (1f - (mReserveBudgetPercentage + mHealthBudgetPercentage + mEducationBudgetPercentage + mCultureBudgetPercentage + mBusinessBudgetPercentage + mAdministrationBudgetPercentage + mTourismBudgetPercentage));
        }
    }

    /// <summary>
    /// For tourism this reads mTourismBudget, so the sum reflects whatever the domain budget fields
    /// hold at the time of reading.
    /// </summary>
    public float mBuildingsIncomes { get { return Assets.AdministrationAsset.Income + Assets.TourismAsset.Income
                + Assets.BusinessAsset.Income + Assets.CultureAsset.Income + Assets.HospitalAsset.Income + Assets.SchoolAsset.Income; } }
    public float mBuildingsExpenses { get { return Assets.AdministrationAsset.Expenses + Assets.TourismAsset.Expenses
                + Assets.BusinessAsset.Expenses + Assets.CultureAsset.Expenses + Assets.HospitalAsset.Expenses + Assets.SchoolAsset.Expenses; } }

    // Singleton implementation
    public static Budget getInstance()
    {
        if (sBudget == null)
        {
            sBudget = new Budget();
        }
        return sBudget;
    }

    /// <summary>
    /// The next getInstance call builds a new budget with default percentages and zero amounts.
    /// </summary>
    public static void breakInstance()
    {
        sBudget = null;
    }

    /// <summary>
    /// Clears incomes, expenses and alert counts but keeps the domain budgets, reserve, leftover
    /// and percentages.
    /// </summary>
    public void Reset()
    {
        mTotalIncomes = 0;
        mExpensesBudget = 0;
        mPopulationIncomes = 0;

        mHealthExpense = 0;
        mEducationExpense = 0;
        mCultureExpense = 0;
        mBusinessExpense = 0;
        mAdministrationExpense = 0;
        mTourismExpense = 0;
        mReserveExpense = 0;

        mHealthAlerts = 0;
        mEducationAlerts = 0;
        mCultureAlerts = 0;
        mBusinessAlerts = 0;
        mAdministrationAlerts = 0;
        mTourismAlerts = 0;
    }

    public void InitInGameBudget()
    {
        // Example: population incomes of 1,000,000 at employment 0.8, plus building incomes of
        // 200,000, with criminality 0.25 and tax 0.05, give 1,000,000 * 0.75 * 0.05 = 37,500.
        mTotalIncomes = (mPopulationIncomes * Assets.GameAsset.EmploymentLevel + mBuildingsIncomes) * (1f - Assets.GameAsset.CriminalityLevel) * mTaxLevelPercentage;
        mReserveBudget = mTotalIncomes * mReserveBudgetPercentage + mLeftoverBudget;
        
        // Everything except the 10% reserve share, e.g. 33,750 of 37,500.
        mExpensesBudget = mTotalIncomes * 0.9f;

        // Runs after mTotalIncomes is set, since each call multiplies it by its share; these calls
        // overwrite fields that mBuildingsIncomes read above.
        SetDomainBudgetByPercent(mHealthBudgetPercentage, Domain.HEALTH);
        SetDomainBudgetByPercent(mEducationBudgetPercentage, Domain.EDUCATION);
        SetDomainBudgetByPercent(mCultureBudgetPercentage, Domain.CULTURE);

        SetDomainBudgetByPercent(mBusinessBudgetPercentage, Domain.BUSINESS);
        SetDomainBudgetByPercent(mAdministrationBudgetPercentage, Domain.ADMINISTRATION);
        SetDomainBudgetByPercent(mTourismBudgetPercentage, Domain.TOURISM);
    }

    /// <summary>
    /// Tries the do expense in the given domain. Returns true if the budget is enough.
    /// </summary>
    /// <returns><c>true</c>, if do expense was OKed, <c>false</c> otherwise.</returns>
    /// <param name="_domain">Domain.</param>
    /// <param name="_price">_price.</param>
    public bool TryDoExpense(Domain _domain, float _price)
    {
        // Ordinary domains record the price even when it exceeds their budget and return false,
        // while the emergency reserve records it only on success; any other value is refused.
        bool doable = true;

        switch (_domain)
        {
            case Domain.HEALTH:
                if (mHealthBudget < (mHealthExpense + _price)) doable = false;
                mHealthExpense += _price;
                break;
            case Domain.EDUCATION:
                if (mEducationBudget < (mEducationExpense + _price)) doable = false;
                mEducationExpense += _price;
                break;
            case Domain.CULTURE:
                if (mCultureBudget < (mCultureExpense + _price)) doable = false;
                mCultureExpense += _price;
                break;
            case Domain.BUSINESS:
                if (mBusinessBudget < (mBusinessExpense + _price)) doable = false;
                mBusinessExpense += _price;
                break;
            case Domain.ADMINISTRATION:
                if (mAdministrationBudget < (mAdministrationExpense + _price)) doable = false;
                mAdministrationExpense += _price;
                break;
            case Domain.TOURISM:
                if (mTourismBudget < (mTourismExpense + _price)) doable = false;
                mTourismExpense += _price;
                break;
            case Domain.EMERGENCY:
                if (mReserveBudget < (mReserveExpense + _price)) doable = false;
                else mReserveExpense += _price;
                break;
            default:
                doable = false;
                break;
        }

        return doable;
    }

    /// <summary>
    /// Sets the domain's budget by percent of total budget.
    /// </summary>
    /// <param name="_percent">_percent.</param>
    /// <param name="_domain">Domain.</param>
    public float SetDomainBudgetByPercent(float _percent, Domain _domain)
    {

        // Stores the share and recomputes the budget from the current total income; EMERGENCY and
        // any other value return 0 and change nothing.
        switch (_domain)
        {
            case Domain.HEALTH:
                mHealthBudgetPercentage = _percent;
                mHealthBudget = mTotalIncomes * mHealthBudgetPercentage;
                return mHealthBudget;
            case Domain.EDUCATION:
                mEducationBudgetPercentage = _percent;
                mEducationBudget = mTotalIncomes * mEducationBudgetPercentage;
                return mEducationBudget;
            case Domain.CULTURE:
                mCultureBudgetPercentage = _percent;
                mCultureBudget = mTotalIncomes * mCultureBudgetPercentage;
                return mCultureBudget;

            case Domain.BUSINESS:
                mBusinessBudgetPercentage = _percent;
                mBusinessBudget = mTotalIncomes * mBusinessBudgetPercentage;
                return mBusinessBudget;
            case Domain.ADMINISTRATION:
                mAdministrationBudgetPercentage = _percent;
                mAdministrationBudget = mTotalIncomes * mAdministrationBudgetPercentage;
                return mAdministrationBudget;
            case Domain.TOURISM:
                mTourismBudgetPercentage = _percent;
                mTourismBudget = mTotalIncomes * mTourismBudgetPercentage;
                return mTourismBudget;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Gets the domain budget by domain.
    /// </summary>
    /// <returns>The domain budget by domain.</returns>
    /// <param name="_domain">Domain.</param>
    public float GetDomainBudgetByDomain(Domain _domain)
    {
        // The reserve is not reported here; EMERGENCY returns 0.
        switch (_domain)
        {
            case Domain.HEALTH:
                return mHealthBudget;
            case Domain.EDUCATION:
                return mEducationBudget;
            case Domain.CULTURE:
                return mCultureBudget;

            case Domain.BUSINESS:
                return mBusinessBudget;
            case Domain.ADMINISTRATION:
                return mAdministrationBudget;
            case Domain.TOURISM:
                return mTourismBudget;
            default:
                return 0;
        }
    }

    /// <summary>
    /// EMERGENCY has no counter and is ignored; FixAlert lowers a count again through
    /// DecrementAlertByDomain when an alert is paid.
    /// </summary>
    public void IncrementAlertByDomain(Domain _domain)
    {
        switch (_domain)
        {
            case Domain.HEALTH:
                ++mHealthAlerts;
                break;
            case Domain.EDUCATION:
                ++mEducationAlerts;
                break;
            case Domain.CULTURE:
                ++mCultureAlerts;
                break;
            case Domain.BUSINESS:
                ++mBusinessAlerts;
                break;
            case Domain.ADMINISTRATION:
                ++mAdministrationAlerts;
                break;
            case Domain.TOURISM:
                ++mTourismAlerts;
                break;
        }
    }

    public void DecrementAlertByDomain(Domain _domain)
    {
        switch (_domain)
        {
            case Domain.HEALTH:
                --mHealthAlerts;
                break;
            case Domain.EDUCATION:
                --mEducationAlerts;
                break;
            case Domain.CULTURE:
                --mCultureAlerts;
                break;
            case Domain.BUSINESS:
                --mBusinessAlerts;
                break;
            case Domain.ADMINISTRATION:
                --mAdministrationAlerts;
                break;
            case Domain.TOURISM:
                --mTourismAlerts;
                break;
        }
    }

    public void OnNextYear()
    {
        // Carries the unspent reserve plus unallocated income forward: a reserve of 4,000 with
        // 1,000 spent and 500 remaining gives 3,500.
        mLeftoverBudget = mReserveBudget - mReserveExpense + RemainingBudget;

        // Uses the current total income, so the new reserve is 10% of it plus the leftover, e.g.
        // 3,750 + 3,500 = 7,250.
        mReserveBudget = mTotalIncomes * mReserveBudgetPercentage + mLeftoverBudget;

        LoadManager.SaveBudget(this);
    }
}
