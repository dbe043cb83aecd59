/*
 * Builds the advanced-logic editor model for a question: its pre-load and post-answer action
 * lists, each wrapped in a content model, plus licensing and the next free action id. One
 * constructor starts with empty lists. The other uses the question's stored actions unless JSON
 * for a list is supplied, in which case that list is deserialized and marked as edited data.
 */
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Model.SAT.Converters;
using A4Survey.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace TelvoTia.Areas.Survey.Models
{
    public class QuestionAdvanceLogicModel
    {
        public QuestionAdvanceLogicModel(IQuestionnaireContext context, IQuestion question)
        {
            QuestionnaireContext = context;

            // With no question, the id is 0 and NextId stays at 1000.
            QuestionId = question != null ? question.Id : 0;

            HasAdvanceLogicAccess = DataContext.Current.License.HasFeature(FeatureType.AdvancedLogic);

            PreLoadActions = new QuestionAdvanceLogicContentModel(context, Enumerable.Empty<IQuestionAction>(), false, 1, HasAdvanceLogicAccess);

            PostAnswerActions = new QuestionAdvanceLogicContentModel(context, Enumerable.Empty<IQuestionAction>(), false, 1, HasAdvanceLogicAccess);

            NextId = 1000;

            if (question != null)
            {
                // Adds the largest existing action id across both lists, so ids 4 and 9 give 1009.
                // With no actions, DefaultIfEmpty yields 0 and NextId stays 1000.
                NextId += question.PreLoadActions.Cast<IQuestionAction>().Concat(question.PostAnswerActions).Select(x => x.Id).DefaultIfEmpty(0).Max();
            }
        }

        public QuestionAdvanceLogicModel(IQuestionnaireContext context, IQuestion question, string preLoadActions, string postAnswerActions, bool autoSave = false)
        {
            // Created on first use and shared by both deserializations, so at most one converter
            // is built.
            JsonActionConverter converter = null;

            QuestionnaireContext = context;

            QuestionId = question.Id;

            var loadPreLoadActions = string.IsNullOrEmpty(preLoadActions);

            HasAdvanceLogicAccess = DataContext.Current.License.HasFeature(FeatureType.AdvancedLogic);

            PreLoadActions = new QuestionAdvanceLogicContentModel(
                context,
                loadPreLoadActions ? question.PreLoadActions : JsonConvert.DeserializeObject<IEnumerable<IQuestionPreLoadAction>>(preLoadActions,
                new[]
                {
                    converter ?? (converter = new JsonActionConverter(context))
                }),
                !loadPreLoadActions,
                1,
                HasAdvanceLogicAccess);

            // The same flag is reused for the post-answer string: true means falling back to the
            // question's stored post-answer actions.
            loadPreLoadActions = string.IsNullOrEmpty(postAnswerActions);

            PostAnswerActions = new QuestionAdvanceLogicContentModel(
                context,
                loadPreLoadActions ? question.PostAnswerActions : JsonConvert.DeserializeObject<IEnumerable<IQuestionPostAnswerAction>>(postAnswerActions,
                new[]
                {
                    converter ?? (converter = new JsonActionConverter(context))
                }),
                !loadPreLoadActions,
                1,
                HasAdvanceLogicAccess);

            // Computed from the question's stored actions rather than the JSON-supplied ones, so
            // ids in the JSON do not move NextId.
            NextId = question.PreLoadActions.Cast<IQuestionAction>().Concat(question.PostAnswerActions).Select(x => x.Id).DefaultIfEmpty(0).Max() + 1000;

            AutoSave = autoSave;
        }

        public IQuestionnaireContext QuestionnaireContext { get; set; }

        public int QuestionId { get; set; }

        public QuestionAdvanceLogicContentModel PreLoadActions { get; set; }

        public QuestionAdvanceLogicContentModel PostAnswerActions { get; set; }

        public bool HasAdvanceLogicAccess { get; set; }

        public bool AutoSave { get; set; }

        public int NextId { get; set; }
    }
}
