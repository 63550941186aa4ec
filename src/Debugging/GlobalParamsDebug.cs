using UnityEngine;
using UnityEngine.UI;

namespace Debugging
{
    /// <summary>
    /// Holds Text slots for global statistics; LateUpdate writes nothing to them.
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


        private void LateUpdate()
        {
        }
    }
}
