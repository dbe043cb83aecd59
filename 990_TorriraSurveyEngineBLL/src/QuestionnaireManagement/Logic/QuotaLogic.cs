/*
 * Holds the stratum numbers that a question's logic refers to; HasQuotaLogic is true once at least
 * one has been added.
 */
using System.Collections.Generic;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic
{
    public class QuotaLogic
    {
        private List<int> _strata = new List<int>();

        public bool HasQuotaLogic
        {
            get
            {
                return Strata.Count > 0;
            }
        }

        public List<int> Strata
        {
            get
            {
                return _strata;
            }
            set
            {
                // Strata must not be set to null, since HasQuotaLogic reads its Count.
                _strata = value;
            }
        }
    }
}
