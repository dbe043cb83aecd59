using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Evsano.API.Entities;
using Evsano.Data;
using Evsano.API.SurveyControls;
using MelviVio.Web.Controls.Manager;

namespace A4Survey.Helpers
{
    /// <summary>
    /// Settings of questionnaire items as the questionnaire editor's views write them (the choices panel and the
    /// choice list rows): a choice's setting, or its translated setting in a language, as page markup. A setting
    /// that is not set gives MvcHtmlString.Empty itself, which is what the views compare with to leave out the
    /// image and colour columns of a choice.
    /// </summary>
    public static class QuestionnaireHelpers
    {
        public static MvcHtmlString GetChoiceSetting(IChoice choice, string name)
        {
            return Markup(choice.GetSetting<string>(name));
        }

        public static MvcHtmlString GetChoiceTranslatableSetting(IChoice choice, string name, string language)
        {
            return Markup(choice.GetTranslatableSetting(name, language));
        }

        /// <summary>
        /// A question as the survey engine's control of its type renders it with no respondent (the preview data
        /// provider), as the look and feel preview zone renders its questions: the editor's question panels and the
        /// library browser's preview show it. Without a language, the questionnaire's default language (or the
        /// language of the question's first text) is used. Written from its callers (the questionnaire controller).
        /// </summary>
        public static MvcHtmlString RenderQuestion(IQuestion question, string language = null)
        {
            var control = QuestionTypeManagerFactory.Instance.GetManager(question.Type).GetStandardControl();
            control.Initialize(new PreviewControlDataProvider(question, language));
            return MvcHtmlString.Create(control.Render());
        }

        private static MvcHtmlString Markup(string value)
        {
            return string.IsNullOrEmpty(value) ? MvcHtmlString.Empty : MvcHtmlString.Create(value);
        }

        /// <summary>
        /// The language codes of a Command Center project's questionnaire, as the project's languages give them (the
        /// extraction wizard lists them for the labelled formats). Written from its caller.
        /// </summary>
        public static IEnumerable<string> GetQuestionnaireLanguages(int projectId)
        {
            return MultiModeContext.Current.Project.GetLanguages(projectId)?.Select(l => l.Code);
        }

        /// <summary>
        /// A skip logic as text (the logic panels and banners of the questionnaire editor show it): a normal logic as the
        /// survey engine writes its conditions, any other its syntax, as the question action summaries write their
        /// execution conditions. Written from its callers.
        /// </summary>
        public static string GetSkipLogicTextualCondition(ISkipLogic skipLogic)
        {
            if (skipLogic.SkipLogicSyntaxType == Evsano.API.Enums.SkipLogicSyntaxType.Normal)
                return new Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.NormalSkipLogic(skipLogic).ToString();
            return skipLogic.Syntax;
        }
    }
}
