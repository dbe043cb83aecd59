/*
 * Gathers the general options of any question (type name, active flag, back button, answer
 * requirement, mobile rendering) and works out which option controls the editor shows. The
 * constructor reads question settings and asks client-level questionnaire metadata whether the
 * question's type group is a grid. The soft-prompt, unique-prompt and choices-UI flags are
 * computed only when the question type defines a SoftPromptChoiceCode setting; otherwise they stay
 * false and SoftPromptChoiceCode stays null. The visibility properties work out their values from
 * QuestionTypeName and UseS2 each time they are read.
 */
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Data;
using A4Survey.StateManagement;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionCommonOptionsModel
    {
        private IQuestion Question { get; set; }

        public QuestionCommonOptionsModel(IQuestionnaireContext context, IQuestion question)
        {
            Question = question;
            this.UseS2 = context.UseS2;

            this.QuestionTypeName = question.Type.Name;
            this.Active = question.Active;
            this.HideBackButton = question.GetSetting<bool>("HideBackButton");
            this.AnswerRequired = question.AnswerRequired;
            this.EnableMobileRendering = question.GetSetting<bool>("EnableMobileRendering");
            this.UseMobileRenderingForDesktop = question.GetSetting<bool>("UseMobileRenderingForDesktop");
            // Needs an active session, because the client id for the metadata lookup comes from
            // Context.Current.Session.
            var isQuestionGridType = DataContext.QuestionnaireMetadata.Get(Context.Current.Session.ClientId).IsGridTypeGroup(Question.Type.QuestionTypeGroupId);
            // A type has soft-prompt capability when any of its setting definitions is named
            // "SoftPromptChoiceCode".
            this.HasQuestionSoftPromptCapability = Question.Type.QuestionTypeSettingDefinitions.Any(s => s.QuestionSettingDefinition.Name == "SoftPromptChoiceCode");
            if (HasQuestionSoftPromptCapability)
            {
                // Starts at null, so the stored code is exposed only when SurveyHelper says it
                // should be rendered.
                this.SoftPromptChoiceCode = null;
                var shouldRenderSoftPromptChoiceCode = System.Web.Mvc.Html.SurveyHelper.ShouldRenderSoftPromptChoiceCode(context, question);
                if (shouldRenderSoftPromptChoiceCode)
                {
                    this.SoftPromptChoiceCode = question.GetSetting<string>("SoftPromptChoiceCode");
                }

                // Unique prompts apply only to grid-group types when UseS2 is off.
                this.HasQuestionUniquePromptCapability = isQuestionGridType && !UseS2;
                // The non-short-circuit & gives the same result as && because both sides are plain
                // bools. Example: a "ChoiceGrid" in a grid group with a renderable soft prompt
                // gives true, and any other grid type gives false.
                this.HasChoicesUI = ((!isQuestionGridType || QuestionTypeName == "ChoiceGrid" || QuestionTypeName == "ImageChoiceGrid")) & shouldRenderSoftPromptChoiceCode;
            }
        }

        public string QuestionTypeName { get; set; }

        public bool Active { get; set; }

        public bool HideBackButton { get; set; }

        public AnswerRequired AnswerRequired { get; set; }

        public string SoftPromptChoiceCode { get; set; }

        public bool EnableMobileRendering { get; set; }

        public bool UseMobileRenderingForDesktop { get; set; }
        public bool HasQuestionSoftPromptCapability { get; private set; }

        public bool HasQuestionUniquePromptCapability { get; private set; }
        public bool HasChoicesUI { get; private set; }

        /// <summary>
        /// Example: "Timer" with UseS2 off gives false, "ChoiceGrid" gives true, and any type gives
        /// false once UseS2 is on.
        /// </summary>
        public bool IsEnableMobileRenderingVisible
        {
            get
            {
                string[] notVisible = { "Description", "CustomQuestion", "Timer" };
                return !UseS2 && !notVisible.Contains(this.QuestionTypeName);
            }
        }
        /// <summary>
        /// Only the three grid type names qualify, and never when UseS2 is on.
        /// </summary>
        public bool IsUseMobileRenderingForDesktop
        {
            get
            {
                string[] isVisible = { "ImageChoiceGrid", "ChoiceGrid", "HybridGrid" };
                return !UseS2 && isVisible.Contains(this.QuestionTypeName);
            }
        }

        /// <summary>
        /// Unlike the mobile checks, this ignores UseS2.
        /// </summary>
        public bool IsAnswerRequiredVisible
        {
            get
            {
                string[] notVisible = { "Description", "Timer" };
                return !notVisible.Contains(this.QuestionTypeName);
            }
        }

        public bool UseS2 { get; set; }
    }
}
