/*
 * Carries a question's ask logic and skip logic for editing, plus permission and auto-save flags.
 * The logic either starts empty, or comes from the question, or comes from JSON strings passed in,
 * with JSON taking precedence for each field.
 */
using A4Survey.StateManagement;
using Evsano.API.Entities;
using Evsano.API.Enums.Security;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Model.SAT.Converters;
using Evsano.Resources;
using A4Survey.Helpers;
using Newtonsoft.Json;
using Torrira.SAT.DAL.Entities;

namespace TelvoTia.Areas.Survey.Models
{
    public class QuestionSkipLogicModel
    {
        /// <summary>
        /// Starts with new, empty ask and skip logic objects. Permission is checked against the
        /// given questionnaire id, and AutoSave stays false.
        /// </summary>
        public QuestionSkipLogicModel(int questionnaireId, int questionId)
        {
            QuestionId = questionId;
            AskLogic = new QuestionAskLogic();
            SkipLogic = new SkipQuestionLogic();
            CanModify = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, questionnaireId, Context.Current.Session.User.Id);
        }

        public QuestionSkipLogicModel(IQuestionnaireContext context, IQuestion question, string askLogic, string skipLogic, bool autoSave = false)
        {
            // Built on the first JSON string that needs it and reused for the second, so at most
            // one converter is created.
            JsonSkipLogicConverter converter = null;

            QuestionId = question.Id;

            // Each field falls back to the question's stored logic only when its string is null or
            // empty, so one field can come from JSON and the other from the question.
            AskLogic = string.IsNullOrEmpty(askLogic) ? question.AskQuestionLogic : JsonConvert.DeserializeObject<ISkipLogic>(askLogic,
                            new[] {
                                converter ?? (converter = new JsonSkipLogicConverter(context))
                            });

            SkipLogic = string.IsNullOrEmpty(skipLogic) ? question.SkipQuestionLogic : JsonConvert.DeserializeObject<ISkipLogic>(skipLogic,
                            new[] {
                                converter ?? (converter = new JsonSkipLogicConverter(context))
                            });

            CanModify = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, question.Block.QuestionnaireId, Context.Current.Session.User.Id);

            AutoSave = autoSave && CanModify;
        }

        public int QuestionId { get; set; }

        public ISkipLogic AskLogic { get; set; }

        public ISkipLogic SkipLogic { get; set; }

        public bool AutoSave { get; set; }

        public bool CanModify { get; set; }
    }
}
