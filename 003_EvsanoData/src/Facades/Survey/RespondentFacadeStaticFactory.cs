using System.Linq;
using Evsano.Framework.StateManagement;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Survey
{
    /// <summary>
    /// Provides factory method to construct RespondentFacade object
    /// </summary>
    public static class RespondentFacadeStaticFactory
    {
        /// <summary>
        /// Factory method to construct RespondentFacade object
        /// </summary>
        /// <param name="dataContext">DataContext object</param>
        /// <param name="surveyId">The survey unique identifier</param>
        /// <returns></returns>
        public static RespondentFacade Create(Data.DataContext dataContext, int surveyId)
        {
            // Grab the 'QuotasCalculator' from ApplicationCache. We update the cache only when survey is edited and published.
            ICalculateQuotas quotasCalculator = GetQuotasCalculator(dataContext.ClientId, surveyId);

            RespondentFacade respondentFacade = new RespondentFacade(dataContext, Data.EFDataManager.Current.GetSurveyDataModel(dataContext.ClientId, surveyId), quotasCalculator);

            return respondentFacade;
        }


        private static ICalculateQuotas GetQuotasCalculator(int clientId, int surveyId)
        {
            ICalculateQuotas quotasCalculator = null;

            // If not found, create a QuotasCalculator object and store it into the cache.
            var cachekey = "QuotasCalculator_" + clientId + "_" + surveyId;
            // The key joins client and survey ids, e.g. client 3 and survey 42 give
            // "QuotasCalculator_3_42", so calculators are never shared across clients.
            var cachevalue = ApplicationCache.GetValue(cachekey);


            // Check and store are not atomic, so two requests can each build a calculator and the
            // later store replaces the earlier one.
            if (cachevalue == null)
            {
                quotasCalculator = new QuotasCalculator(clientId, surveyId);
                ApplicationCache.SetValue(cachekey, quotasCalculator);
            }
            else // If found, use it and avoid the repeated construction of the object
            {
                // The cached value is cast to QuotasCalculator, so anything else stored under this
                // key throws InvalidCastException.
                quotasCalculator = (QuotasCalculator)cachevalue;
            }


            return quotasCalculator;

        }
    }
}
