/*
 * Builds the data provider a question control uses when it is rendered: a RenderingDataProvider is
 * filled from the current respondent context and the given page, and limited to answers posted in
 * the form. The time zone provider is set on it, and the result is passed to the manager
 * registered for the question's type, which returns the provider actually used.
 */
using System;
using Evsano.API;
using Evsano.API.SurveyEngine;
using MelviVio.Web.Controls.Manager;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.SurveyEngine.Web {
    public static class ControlDataProviderFactory {
        /// <summary>
        /// Get the correct IControlDataProvider for the specified pageQuestion.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="pageQuestion"></param>
        /// <param name="timeZoneProvider"></param>
        /// <returns></returns>
        public static IControlDataProvider Get(PageDefinition page, PageQuestion pageQuestion, ITimeZoneProvider timeZoneProvider) {
            // The current page comes from the respondent context, while the theme and language
            // come from the page argument.
            var provider = new RenderingDataProvider(RespondentContext.Current.Project, RespondentContext.Current.Session, RespondentContext.Current.Project.LogicProvider,
                                        RespondentContext.Current.CurrentPage, pageQuestion.DataQuestion, page.Theme, null, page.Language) {
                GetAnswersInFormOnly = true
            };
            ((DefaultControlDataProvider)provider).TimeZoneProvider = timeZoneProvider;

            return QuestionTypeManagerFactory.Instance.GetManager(pageQuestion.DataQuestion.Type).GetDataProvider(provider);
        }
    }
}
