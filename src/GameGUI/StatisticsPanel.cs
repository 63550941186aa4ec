/*
 * Shows per-domain income, expenses and alert counts, plus the tax level, all taken from the
 * Budget singleton. The tax slider writes the tax level back to Budget, has InitGame recalculate
 * every budget and then redraws the panel. UpdatePanel rebuilds all the figures, summing the
 * totals through SetPanelValues as each domain row is filled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameGUI{	
	public class StatisticsPanel : MonoBehaviour {
		[SerializeField] InitGame mInitGame;

		[Header("Alerts")]
		[SerializeField] Text mHealthAlertNo;
		[SerializeField] Text mEducationAlertNo;
		[SerializeField] Text mCultureAlertNo;
		[SerializeField] Text mBusinessAlertNo;
		[SerializeField] Text mAdministrationAlertNo;
		[SerializeField] Text mTourismAlertNo;

		[Header("Global Tax")]
		[SerializeField] Slider mTaxSlider;
		[SerializeField] Text mTotalTaxPercentage;
		[SerializeField] Text mTotalBudget;

		[Header("Domains costs")]
		[SerializeField] GameObject mHealthPanel;
		[SerializeField] GameObject mEducationPanel;
		[SerializeField] GameObject mCulturePanel;
		[SerializeField] GameObject mBusinessPanel;
		[SerializeField] GameObject mAdministrationPanel;
		[SerializeField] GameObject mTourismPanel;
		[SerializeField] GameObject mReservePanel;

		[SerializeField] Text mTotalIncome;
		[SerializeField] Text mTotalExpenses;
		[SerializeField] Text mTotalOverall;
		[SerializeField] Text mPanelScoreBudget;

		float mTotalIncomeValue;
		float mTotalExpensesValue;

		Budget mBudget;

		public void OnEnable() {
			mBudget = Budget.getInstance();
			// Listeners are removed before the slider is set to the stored tax. Otherwise that
			// assignment would fire OnTaxValueChanged and recalculate budgets on every enable.
			// RemoveAllListeners drops only listeners added from script, not those set in the
			// Inspector.
			mTaxSlider.onValueChanged.RemoveAllListeners();
			mTaxSlider.value = mBudget.mTaxLevelPercentage;
			// The lambda ignores the value passed in; OnTaxValueChanged reads the slider itself.
			mTaxSlider.onValueChanged.AddListener((a) => OnTaxValueChanged());
			// InitGame calls OnEnable directly after its own setup, so the panel then shows the
			// freshly computed budgets.
			this.UpdatePanel();
		}

		public void UpdateTotalBudget() {
			this.UpdatePanel();
		}

		void OnTaxValueChanged() {
			// The order matters: the new tax must be stored before CalculateBudgets uses it, and
			// the redraw must follow the recalculation.
			mBudget.mTaxLevelPercentage = mTaxSlider.value;
			mInitGame.CalculateBudgets();
			this.UpdatePanel();
		}

		void UpdatePanel() {
			// Fetches Budget lazily, for the case where UpdateTotalBudget runs before OnEnable has
			// set mBudget.
			if (mBudget == null){
				mBudget = Budget.getInstance();
			}

			mHealthAlertNo.text = mBudget.mHealthAlerts.ToString();
			mEducationAlertNo.text = mBudget.mEducationAlerts.ToString();
			mCultureAlertNo.text = mBudget.mCultureAlerts.ToString();
			mBusinessAlertNo.text = mBudget.mBusinessAlerts.ToString();
			mAdministrationAlertNo.text = mBudget.mAdministrationAlerts.ToString();
			mTourismAlertNo.text = mBudget.mTourismAlerts.ToString();

			// SetPanelValues adds onto these totals, so without this reset each redraw would add
			// to the previous sums.
			mTotalExpensesValue = mTotalIncomeValue = 0;

			SetPanelValues(mHealthPanel, mBudget.mHealthBudget, Assets.HospitalAsset.Expenses);
			SetPanelValues(mEducationPanel, mBudget.mEducationBudget, Assets.SchoolAsset.Expenses);
			SetPanelValues(mCulturePanel, mBudget.mCultureBudget, Assets.CultureAsset.Expenses);
			SetPanelValues(mBusinessPanel, mBudget.mBusinessBudget, Assets.BusinessAsset.Expenses);
			SetPanelValues(mAdministrationPanel, mBudget.mAdministrationBudget, Assets.AdministrationAsset.Expenses);
			SetPanelValues(mTourismPanel, mBudget.mTourismBudget, Assets.TourismAsset.Expenses);
			// The reserve row uses the budget's own reserve expense, since it has no asset class.
			SetPanelValues(mReservePanel, mBudget.mReserveBudget, mBudget.mReserveExpense);

			mTotalIncome.text = mTotalIncomeValue.ToString(GlobalParameters.FULL_MONEY_AMOUNT_TWO_DECIMALS);
			mTotalExpenses.text = mTotalExpensesValue.ToString(GlobalParameters.FULL_MONEY_AMOUNT_TWO_DECIMALS);
			mTotalOverall.text = (mTotalIncomeValue - mTotalExpensesValue).ToString(GlobalParameters.FULL_MONEY_AMOUNT_TWO_DECIMALS);

			// The "P2" format multiplies by 100, so a stored 0.25 shows as 25.00 % in the current
			// culture's style.
			mTotalTaxPercentage.text = mBudget.mTaxLevelPercentage.ToString("P2");
			mTotalBudget.text = GlobalParameters.EURO_SYMBOL + " " + mBudget.mTotalIncomes.ToString(GlobalParameters.GENERIC_NUMBER_FORMAT);

			// The score panel repeats the overall figure exactly as formatted above.
			mPanelScoreBudget.text = mTotalOverall.text;
		}

		/// <summary>
		/// Expects the children labelStat1, labelStat2 and labelStat3 to hold income, expenses and
		/// their difference. The money format shows millions: an income of 3,000,000 and expenses
		/// of 2,500,000 read "3 M", "2.5 M" and "0.5 M".
		/// </summary>
		void SetPanelValues(GameObject _panel, float _income, float _expenses) {
			_panel.transform.Find("labelStat1").GetComponent<Text>().text = _income.ToString(GlobalParameters.FULL_MONEY_AMOUNT_TWO_DECIMALS);
			_panel.transform.Find("labelStat2").GetComponent<Text>().text = _expenses.ToString(GlobalParameters.FULL_MONEY_AMOUNT_TWO_DECIMALS);
			_panel.transform.Find("labelStat3").GetComponent<Text>().text = (_income - _expenses).ToString(GlobalParameters.FULL_MONEY_AMOUNT_TWO_DECIMALS);
			mTotalIncomeValue += _income;
			mTotalExpensesValue += _expenses;
		}
	}
}
