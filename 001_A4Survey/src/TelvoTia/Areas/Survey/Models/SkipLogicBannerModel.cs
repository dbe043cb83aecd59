/*
 * Summarizes skip logic for a banner, either for a question, which has both ask and skip logic, or
 * for a block, which has only skip logic. Each summary is the helper's textual condition turned
 * into a string, or empty when there is no logic.
 */
using A4Survey.StateManagement;
using Evsano.API.Entities;
using Evsano.API.Enums.Security;
using Evsano.Data;
using A4Survey.Helpers;

namespace TelvoTia.Areas.Survey.Models
{
    public class SkipLogicBannerModel
    {
        public SkipLogicBannerModel(IQuestion question)
        {
            HasAskLogic = question.AskQuestionLogic != null;

            HasSkipLogic = question.SkipQuestionLogic != null;

            AskResume = HasAskLogic ? QuestionnaireHelpers.GetSkipLogicTextualCondition(question.AskQuestionLogic).ToString() : string.Empty;

            SkipResume = HasSkipLogic ? QuestionnaireHelpers.GetSkipLogicTextualCondition(question.SkipQuestionLogic).ToString() : string.Empty;

            // Permission is checked against the questionnaire that owns the question's block.
            CanModify = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, question.Block.QuestionnaireId, Context.Current.Session.User.Id);
        }

        /// <summary>
        /// Block banners never set the ask fields, so HasAskLogic stays false and AskResume stays
        /// null rather than empty.
        /// </summary>
        public SkipLogicBannerModel(IBlock block)
        {
            HasSkipLogic = block.SkipLogic != null;

            SkipResume = HasSkipLogic ? QuestionnaireHelpers.GetSkipLogicTextualCondition(block.SkipLogic).ToString() : string.Empty;

            CanModify = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, block.QuestionnaireId, Context.Current.Session.User.Id);
        }

        public string AskResume { get; set; }

        public string SkipResume { get; set; }

        public bool HasAskLogic { get; set; }

        public bool HasSkipLogic { get; set; }

        public bool CanModify { get; set; }
    }
}
