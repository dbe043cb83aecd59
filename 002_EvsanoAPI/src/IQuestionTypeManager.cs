/*
 * For each question type, supplies standard and mobile controls and a data provider, validates a
 * question into log entries, and creates and updates questions with their settings.
 */
using Evsano.API.SAT;
using Evsano.API.Entities;
using System.Collections.Generic;
using Evsano.API.SurveyEngine;
using Evsano.API.Logging;
using Evsano.Data.Facades.Licensing;


namespace Evsano.API
{
    public interface IQuestionTypeManager
    {
         ISurveyControl GetStandardControl();

         ISurveyControl GetMobileControl();

         /// <summary>
         /// Receives the default provider and returns a provider to use in its place.
         /// </summary>
         IControlDataProvider GetDataProvider(IControlDataProvider defaultProvider);

        IEnumerable<LogEntry> ValidateQuestion(IQuestion question);

        void SetLicenseFacade(ILicenseFacade licenseFacade);

        #region ".  Question Serialization  ."
        /// <summary>
        /// Create and update take the same arguments: plain and translatable settings as
        /// name/object dictionaries, one language and the int createdBy.
        /// </summary>
        void CreateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy);

        void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy);
        #endregion
    }
}
