/*
 * Budget distribution panel with six sliders, one per spending domain, each holding a share of
 * income from 0 to 1. Opening the panel refills the labels and sliders from the Budget singleton.
 * Moving a slider caps it so the six together stay at or below 0.9, writes the share back to
 * Budget, repaints the handle and labels, and asks InitGame to recompute budgets. Listeners are
 * removed while values are set in code, so those sets do not trigger the handler again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameGUI {
    public class BalancePanel : MonoBehaviour {
        [SerializeField]
        private GameObject mAlert = null;

        [SerializeField]
        private InitGame mInitGame = null;

        [SerializeField]
        private Text mTaxRevenue = null;
        [SerializeField]
        private Text mReserveBudget = null;

        [Header("Slider Images")]
        [SerializeField]
        private Sprite mGreenSliderImage = null;
        [SerializeField]
        private Sprite mRedSliderImage = null;

        [Header("Domains Sliders")]
        [SerializeField]
        private Slider mHealth            = null;
        [SerializeField]
        private Slider mEducation         = null;
        [SerializeField]
        private Slider mCulture           = null;
        [SerializeField]
        private Slider mBusiness          = null;
        [SerializeField]
        private Slider mAdministration    = null;
        [SerializeField]
        private Slider mTourism           = null;

        private Budget mBudget = null;

        /// <summary>
        /// Percent cap on the sum of all six sliders; divided by 100 it becomes 0.9 in slider
        /// units.
        /// </summary>
        private const short SLIDERS_MAX_VALUE = 90;
        /// <summary>
        /// A slider must be strictly above 0.05 to show the green handle and normal text colour;
        /// exactly 0.05 shows red.
        /// </summary>
        private const float SLIDER_COLOR_THRESHOLD = 0.05f;

        private static Color PERCENTAGE_NORMAL = new Color32( 79, 120, 137, 255 );
        private static Color PERCENTAGE_ALERT = new Color32( 255, 0, 0, 255 );

        private void Awake () {
            mBudget = Budget.getInstance();
        }

        /// <summary>
        /// Rebuilds every slider from the saved budget each time the panel opens. The budget is
        /// fetched again, as a new year sets up a new one.
        /// </summary>
        void OnEnable () {
            mBudget = Budget.getInstance();
            // The two commas in the format divide by a million, so 12,400,000 shows as "€ 12 M".
            mTaxRevenue.text	= "€ " + mBudget.mTotalIncomes.ToString( "0,, M" );
            mReserveBudget.text = "€ " + mBudget.mReserveBudget.ToString( "0,, M" );

            InitSlider( mHealth, mBudget.mHealthBudgetPercentage, Budget.Domain.HEALTH );
            InitSlider( mEducation, mBudget.mEducationBudgetPercentage, Budget.Domain.EDUCATION );
            InitSlider( mCulture, mBudget.mCultureBudgetPercentage, Budget.Domain.CULTURE );
            InitSlider( mBusiness, mBudget.mBusinessBudgetPercentage, Budget.Domain.BUSINESS );
            InitSlider( mAdministration, mBudget.mAdministrationBudgetPercentage, Budget.Domain.ADMINISTRATION );
            InitSlider( mTourism, mBudget.mTourismBudgetPercentage, Budget.Domain.TOURISM );
        }

        private void InitSlider (Slider _slider, float _value, Budget.Domain _domain) {
            // Cleared before the value is set, so this set cannot run OnSliderValueChange, with
            // its CalculateBudgets call and alert, while the panel opens. It also drops the
            // listener added on an earlier opening.
            _slider.onValueChanged.RemoveAllListeners();

            _slider.value = _value;
            SetSliderInfo( _slider, mBudget.SetDomainBudgetByPercent( _value, _domain ) );

            // The lambda captures this slider and its domain, so one handler method serves all six
            // sliders.
            _slider.onValueChanged.AddListener( (float _newValue) => { OnSliderValueChange( _slider, _domain ); } );
        }

        private void OnSliderValueChange (Slider _slider, Budget.Domain _domain) {
            // Unhooked while clamping, so assigning the capped value below does not re-enter this
            // method.
            _slider.onValueChanged.RemoveAllListeners();

            float maxValue = GetSliderMaxValue( _slider );
            if ( _slider.value > maxValue ) {
                _slider.value = maxValue;

                // The alert appears only when the value had to be lowered.
                mAlert.SetActive( true );
            }

            SetSliderInfo( _slider, mBudget.SetDomainBudgetByPercent( _slider.value, _domain ) );

            // Runs after the new share is stored in Budget, so the recompute sees it.
            mInitGame.CalculateBudgets( false );

            _slider.onValueChanged.AddListener( (float _value) => { OnSliderValueChange( _slider, _domain ); } );
        }

        private void SetSliderInfo (Slider _slider, float _budgetValue) {
            // Children are looked up by name on every call. The slider needs a "Handle Slide
            // Area"/"Handle" chain, and its parent needs TxtProcent and TxtSuma Text children.
            _slider.transform.Find( "Handle Slide Area" ).Find( "Handle" ).GetComponent<Image>().sprite = ( _slider.value > SLIDER_COLOR_THRESHOLD ? mGreenSliderImage : mRedSliderImage );

            Text percentageText = _slider.transform.parent.Find( "TxtProcent" ).GetComponent<Text>();
            percentageText.color = _slider.value > SLIDER_COLOR_THRESHOLD ? PERCENTAGE_NORMAL : PERCENTAGE_ALERT;
            // "P0" multiplies by 100 with no decimals, so 0.25 shows as 25 in the culture's
            // percent pattern.
            percentageText.text = _slider.value.ToString( "P0" );

            Text budgetText = _slider.transform.parent.Find( "TxtSuma" ).GetComponent<Text>();
            budgetText.text = "€ " + _budgetValue.ToString( "#,##0" );
        }

        private float GetSliderMaxValue (Slider _slider) {
            // The moved slider already holds its new value, so the result is the cap minus the
            // other five. Example: education 0.3 and four others at 0.1 each, with health moved
            // from 0.2 to 0.3, gives 0.9 - 1.0 + 0.3 = 0.2, so health is pulled back to 0.2.
            float resMax = SLIDERS_MAX_VALUE / 100f; // Calculate max value based on current values

            resMax -= mHealth.value;
            resMax -= mEducation.value;
            resMax -= mCulture.value;
            resMax -= mBusiness.value;
            resMax -= mAdministration.value;
            resMax -= mTourism.value;

            resMax += _slider.value;

            return resMax;
        }
    }
}
