/*
 * Builds the advanced-logic banner for one question. When the question has any pre-load or
 * post-answer actions, the constructor orders each group by Position and puts pre-load actions
 * first. It drops ActionType 12 unless the questionnaire is offline, and turns each remaining
 * action into a LogicDisplay with its localized title, summary and reference value. AdvanceBanner
 * stays null when nothing is left.
 */
using A4Survey.StateManagement;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Enums.Client;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Model.SAT.Enums;
using System;
using System.Linq;
using System.Web;

using TelvoTia.Areas.Survey.Models;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionnaireQuestionLogicModel
    {
        #region properties

        public LogicBannerModel AdvanceBanner { get; set; }

        #endregion

        #region constructor

        public QuestionnaireQuestionLogicModel(IQuestionnaireContext context, IQuestion question)
        {
            // The license flag is read up front and passed to the banner whether or not the
            // feature is present.
            bool hasAdvancedFeature = DataContext.Current.License.HasFeature(FeatureType.AdvancedLogic);

            if (question.PreLoadActions.Any() || question.PostAnswerActions.Any())
            {
                // A caller may pass null for context, in which case it is fetched for the
                // question's own questionnaire.
                context = context ?? Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, question.Block.QuestionnaireId, Context.Current.Session.User.Id, false);
                bool isOffline = DataContext.Current.Survey.IsOfflineSurvey(context.Questionnaire.Id); // If it's an offline questionnaire, we want to show all advanced logic (return true)

                // The cast to IQuestionAction lets the two action sequences be concatenated. The
                // query is deferred: Count() runs it once and the banner may run it again,
                // repeating the summary lookups.
                var advanceTitles = question.PreLoadActions.OrderBy(x => x.Position).Cast<IQuestionAction>()
                    .Concat(question.PostAnswerActions.OrderBy(x => x.Position)).Where(action => isOffline || action.ActionType != 12)
                    .Select(qa => new LogicDisplay(qa.Id, qa.Action.ToString(), Resources.Types.ResourceManager.GetString(qa.Action.ToString()),
                        context.QuestionActions.GetActionSummary(qa, null), qa is IQuestionPreLoadAction, context.QuestionActions.GetActionReferencialValue(qa)));
                if (advanceTitles.Count() > 0)
                {
                    AdvanceBanner = new LogicBannerModel(context.QuestionnaireId, advanceTitles, Resources.Labels.AdvancedLogic, hasAdvancedFeature);
                }
            }
        }

        #endregion
    }

    public class LogicDisplay
    {
        #region properties

        public int Id { get; set; }

        public string ActionType { get; set; }

        public string Title { get; set; }

        public string Resume { get; set; }

        public bool IsPreLoad { get; set; }

        public string Reference { get; set; }

        public bool HidePrefix { get; set; }

        #endregion

        #region constructor

        /// <summary>
        /// HidePrefix is not set here and stays false until a caller assigns it.
        /// </summary>
        public LogicDisplay(int id, string actionType, string title, string resume, bool isPreLoad, string reference)
        {
            this.Id = id;
            this.ActionType = actionType;
            this.Title = title;
            this.Resume = resume;
            this.IsPreLoad = isPreLoad;
            this.Reference = reference;
        }
        #endregion
    }
}
