/*
 * Builds randomization editor state for one question by reading the pattern, synchronized
 * question, group count and group pattern under setting names the caller may override. It then
 * derives "hidden" CSS values and whether a group pattern is offered. The two shorter constructors
 * fix the default setting names and chain to the full one. QuestionsRandomizationModel flattens a
 * randomization range into names, a localized pattern label and raw ids for listing.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Data.Respondent;
using A4Survey.StateManagement;
using Resources;
using Torrira.SAT.BLL;
using System.Linq;
using Evsano.Data;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionRandomizationModel
    {
        public QuestionRandomizationModel(IQuestion question, bool addDivider = true) : this(question, Labels.Randomization, "RandomizationPattern", "RandomizationSynchronizedQuestionId", "RandomizationGroupCount", "RandomizationGroupPattern", addDivider)
        {
        }

        public QuestionRandomizationModel(IQuestion question, string label, bool addDivider = true) : this(question, label, "RandomizationPattern", "RandomizationSynchronizedQuestionId", "RandomizationGroupCount", "RandomizationGroupPattern", addDivider)
        {
        }

        public QuestionRandomizationModel(IQuestion question, string label, string patternProperty, string synchronizedProperty, string groupCountProperty, string groupPatternProperty, bool addDivider = true)
        {
            Label = label;
            PatternProperty = patternProperty;
            SynchronizedProperty = synchronizedProperty;
            GroupCountProperty = groupCountProperty;
            GroupPatternProperty = groupPatternProperty;

            // With a null question all four settings keep their defaults: Pattern and GroupPattern
            // hold the enum default, and the ids are null.
            if (question != null)
            {
                Pattern = question.GetSetting<RandomizationPattern>(patternProperty);
                // A stored synchronized id is ignored unless the pattern is Synchronized.
                SynchronizedQuestionId = Pattern == RandomizationPattern.Synchronized ? question.GetSetting<int?>(synchronizedProperty) : null;
                GroupCount = question.GetSetting<int?>(groupCountProperty);
                GroupPattern = question.GetSetting<RandomizationPattern>(groupPatternProperty);
            }

            // This branch runs only with a non-null question, because the id is set only inside
            // the check above. A questionnaire context for the session's client and user is opened
            // just to look up the synchronized question's name, and it is disposed right after.
            if (SynchronizedQuestionId != null)
            {
                using (var context = ContextProvider.GetQuestionnaireContext(StateManagement.Context.Current.Session.ClientId, question.Block.QuestionnaireId, StateManagement.Context.Current.Session.User.Id, false))
                {
                    SynchronizedQuestionName = context.Questions.GetById(SynchronizedQuestionId.Value).Name;
                }
            }

            // An empty string leaves the section visible, and "hidden" hides it once a
            // synchronized question is set.
            SynchronizedSectionDisplay = SynchronizedQuestionId == null ? string.Empty : "hidden";

            var hasGroup = Pattern == RandomizationPattern.ImmutableGroup || Pattern == RandomizationPattern.FlexibleGroup;
            GroupDisplay = hasGroup ? string.Empty : "hidden";
            // The group pattern shows only for a group pattern with more than one group:
            // FlexibleGroup with GroupCount 3 shows it, while GroupCount 1 or null hides it.
            GroupPatternDisplay = hasGroup && GroupCount != null && GroupCount > 1 ? string.Empty : "hidden";

            // Only these setting names can offer a group pattern: the first list applies to
            // non-grid questions and the second to grid questions.
            var groupPatterns = new string[] { "RandomizationGroupPattern", "VariableRandomizationGroupPattern" };
            var verticaGridGroupPatterns = new string[] { "RowRandomizationGroupPattern" };
            // A null question falls back to group id 0 for the grid check and never matches the
            // type id treated here as drag and drop.
            var isGrid = Evsano.Data.DataContext.QuestionnaireMetadata.Get(StateManagement.Context.Current.Session.ClientId).IsGridTypeGroup(question?.Type.QuestionTypeGroupId ?? 0);
            var isDragAndDrop = question?.Type.Id == 30;
            // A grid question using "RowRandomizationGroupPattern" gets true unless it is drag and
            // drop. A non-grid question using "VariableRandomizationGroupPattern" gets true. The
            // default "RandomizationGroupPattern" on a grid gets false.
            GroupPatternAvailable = isGrid ? !isDragAndDrop && verticaGridGroupPatterns.Contains(groupPatternProperty) : groupPatterns.Contains(groupPatternProperty);
            AddDivider = addDivider;
        }

        public string Label { get; set; }
        public int? GroupCount { get; set; }
        public RandomizationPattern Pattern { get; set; }
        public RandomizationPattern GroupPattern { get; set; }
        public int? SynchronizedQuestionId { get; set; }
        public string SynchronizedQuestionName { get; set; }

        public string GroupDisplay { get; set; }
        public string GroupPatternDisplay { get; set; }
        public bool GroupPatternAvailable { get; set; }
        public string SynchronizedSectionDisplay { get; set; }
        public string PatternProperty { get; set; }
        public string GroupPatternProperty { get; set; }
        public string SynchronizedProperty { get; set; }
        public string GroupCountProperty { get; set; }
        public bool AddDivider { get; set; }
    }
    
    /// <summary>
    /// A row view of one randomization range, where Index is a position supplied by the caller that
    /// defaults to 0.
    /// </summary>
    public class QuestionsRandomizationModel
    {
        public QuestionsRandomizationModel()
        {
        }
        
        public QuestionsRandomizationModel(IQuestionsRandomization questionsRandomization, int index = 0)
        {
            Id = questionsRandomization.Id;
            Index = index;
            StartQuestion = questionsRandomization.StartQuestion.Name;
            EndQuestion = questionsRandomization.EndQuestion.Name;
            PatternType = questionsRandomization.RandomizationPattern;
            // Pattern is the Types resource text keyed by the enum name, while PatternType keeps
            // the raw enum value.
            Pattern = Types.ResourceManager.GetString(questionsRandomization.RandomizationPattern.ToString());
            SynchronizedWith = questionsRandomization.SynchronizeWithId;
            GroupCount = questionsRandomization.GroupCount;
        }

        public int Id { get; set; }
        public int Index { get; set; }
        public string StartQuestion { get; set; }
        public string EndQuestion { get; set; }
        public string Pattern { get; set; }
        public RandomizationPattern PatternType { get; set; }
        public int? SynchronizedWith { get; set; }
        public int? GroupCount { get; set; }
    }
}
