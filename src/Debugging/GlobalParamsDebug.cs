/*
 * Debug view of city-wide totals from Assets.GameAsset. All nine labels share one number format,
 * and they are rewritten every frame whether or not a value changed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Debugging
{
    /// <summary>
    /// Holds Text slots for global statistics; LateUpdate writes the city totals into them.
    /// </summary>
    public class GlobalParamsDebug : MonoBehaviour
    {
        [SerializeField]
        public Text TotalPopulation;

        [SerializeField]
        public Text TotalPollution;

        [SerializeField]
        public Text TotalPopulationReduction;

        [SerializeField]
        public Text TotalHappiness;

        [SerializeField]
        public Text TotalUnhappiness;

        [SerializeField]
        public Text TotalCriminality;
        [SerializeField]
        public Text CurrentCriminality;

        [SerializeField]
        public Text TotalEmployment;
        [SerializeField]
        public Text CurrentEmployment;


        /// <summary>
        /// Every Text slot must be assigned in the Inspector, since each is written without a null
        /// check. The TotalPopulationReduction slot receives PollutionReduction.
        /// </summary>
        private void LateUpdate()
        {
            // The format comes from GlobalParameters, so changing it there changes every label at
            // once.
            TotalPopulation.text = Assets.GameAsset.TotalPopulation.ToString(GlobalParameters.GENERIC_NUMBER_FORMAT);
            TotalPollution.text = Assets.GameAsset.TotalPollution.ToString(GlobalParameters.GENERIC_NUMBER_FORMAT);
            TotalPopulationReduction.text = Assets.GameAsset.PollutionReduction.ToString(GlobalParameters.GENERIC_NUMBER_FORMAT);
            TotalHappiness.text = Assets.GameAsset.TotalHappiness.ToString(GlobalParameters.GENERIC_NUMBER_FORMAT);
            TotalUnhappiness.text = Assets.GameAsset.TotalUnhappiness.ToString(GlobalParameters.GENERIC_NUMBER_FORMAT);
            TotalCriminality.text = Assets.GameAsset.TotalCriminality.ToString(GlobalParameters.GENERIC_NUMBER_FORMAT);
            CurrentCriminality.text = Assets.GameAsset.CurrentCriminality.ToString(GlobalParameters.GENERIC_NUMBER_FORMAT);
            TotalEmployment.text = Assets.GameAsset.TotalEmployment.ToString(GlobalParameters.GENERIC_NUMBER_FORMAT);
            CurrentEmployment.text = Assets.GameAsset.CurrentEmployment.ToString(GlobalParameters.GENERIC_NUMBER_FORMAT);
        }
    }
}
