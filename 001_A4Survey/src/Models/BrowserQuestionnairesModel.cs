/*
 * On construction, fetches the surveys for the current session user and stores them with the
 * section passed in, so the model can only be built with a live session context.
 */
using System.Collections.Generic;
using Evsano.API;
using Evsano.API.Survey;
using A4Survey.StateManagement;
using Torrira.SAT.BLL;
using Evsano.Data;

namespace A4Survey.Models
{
    public class BrowserQuestionnairesModel
    {
        public BrowserQuestionnairesModel(QuestionBrowserSections section)
        {
            // The return value of this call is not kept.
            ContextProvider.GetQuestionnaireManagementContext(Context.Current.Session.ClientId, false);
            this.Questionnaires = DataContext.Current.Survey.GetSurveys(Context.Current.Session.User.Id);

            this.Section = section;
        }

        public IEnumerable<SurveyDTO> Questionnaires { get; set; }

        public QuestionBrowserSections Section { get; set; }
    }
}
