/*
 * Builds the summary shown for one question. The constructor reads everything once: the type name,
 * the active flag, whether an answer is required, whether to show text, and the question text in
 * the questionnaire's default language from its context.
 */
using A4Survey.StateManagement;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using System;
using System.Web;

namespace A4Survey.Areas.Survey.Models
{
    public class BasicQuestionPanelModel
    {
        #region properties

        public string Type { get; set; }

        public bool IsActive { get; set; }

        public bool IsRequired { get; set; }

        public bool DisplayText { get; set; }

        public string Text { get; set; }

        #endregion

        #region constructor

        public BasicQuestionPanelModel(Evsano.API.Entities.IQuestion question, bool displayText)
        {
            IQuestionnaireContext questionnaireContext = Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, question.Block.QuestionnaireId, Context.Current.Session.User.Id, false);
            this.Type = question.Type.Name;
            this.IsActive = question.Active;
            // Only AnswerRequired.Yes counts as required; every other value gives false.
            this.IsRequired = (question.AnswerRequired == AnswerRequired.Yes) ? true : false;
            this.DisplayText = displayText;

            this.Text = question.GetText(questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage);
        }

        #endregion
    }
}
