/*
 * Adapts a questionnaire quota object to the parser's quota interface by forwarding stratum id
 * listing, strata count and stratum lookup to it unchanged. Nothing is cached, so every call
 * queries the quota object again.
 */
using System.Collections.Generic;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.Parser
{
    public class ParserQuotasProvider : IParserQuotasProvider
    {
        IQuestionnaireQuota quotas;

        public ParserQuotasProvider(IQuestionnaireQuota quotas)
        {
            this.quotas = quotas;
        }

        #region IParserQuotasProvider Members

        public List<int> GetStratumIds()
        {
            return this.quotas.GetStratumIds();
        }

        public int StrataCount
        {
            // Calls GetStrataCount on each read rather than storing the count.
            get { return this.quotas.GetStrataCount(); }
        }

        public Stratum GetStratum(int id)
        {
            return this.quotas.GetStratum(id);
        }
        #endregion
    }
}
