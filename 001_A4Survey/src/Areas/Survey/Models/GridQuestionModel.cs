/*
 * Builds the view model for editing grid questions. The constructor wraps the question in a
 * GridWrapper, serializes its rows and columns to JSON strings for client script, and sets one Is*
 * flag per grid kind from the type name. Those flags choose which setting keys drive column
 * randomization and which extra blocks load. Running totals get a total row label, and star
 * ratings get a star split and maximum. NetPromoter grids get thresholds, labels, feedback texts
 * and variables. GetSerializableRow adds variable ids to each row dictionary before serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.SurveyControls;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using System.Web.Script.Serialization;
using Evsano.Model.SAT.Enums;

namespace A4Survey.Areas.Survey.Models
{
    public class GridQuestionModel : QuestionModelBase
    {
        public GridQuestionModel(IQuestionnaireContext context, IQuestion question, string language) : base(context, question, language)
        {
            var js = new JavaScriptSerializer();
            QuestionType = question.Type.Name;
            var mgrid = new GridWrapper(new DefaultControlDataProvider(question, language));
            // Each row's client object must be a dictionary, because GetSerializableRow adds keys
            // to it before it is serialized.
            Rows = js.Serialize(mgrid.Rows.Select(row => GetSerializableRow((IDictionary<string, object>)row.GetSerializableObjectForClient(), question)));
            Columns = js.Serialize(mgrid.Columns.Select(column => column.GetSerializableObjectForClient()));
            IsChoiceGrid = QuestionType == QuestionTypes.ChoiceGrid.ToString();
            IsImageChoiceGrid = QuestionType == QuestionTypes.ImageChoiceGrid.ToString();
            IsRunningTotal = QuestionType == QuestionTypes.RunningTotal.ToString();
            IsStarRating = QuestionType == QuestionTypes.StarRatingGrid.ToString();
            // NetPromoter is matched by a literal name rather than a QuestionTypes value.
            IsNetPromoter = QuestionType == "NetPromoter";
            RowRandomization = new QuestionRandomizationModel(question, Resources.Labels.RowRandomization, "RowRandomizationPattern", "RowRandomizationSyncQuestionId", "RowRandomizationGroupCount", "RowRandomizationGroupPattern");
            // Choice, image choice and NetPromoter grids read column randomization from the
            // Randomization* keys; every other grid reads the ColumnRandomization* keys.
            if (IsChoiceGrid || IsImageChoiceGrid || IsNetPromoter)
            {
                ColumnRandomization = new QuestionRandomizationModel(question, Resources.Labels.ColumnRandomization, "RandomizationPattern", "RandomizationSynchronizedQuestionId", "RandomizationGroupCount", "RandomizationGroupPattern");
            }
            else
            {
                ColumnRandomization = new QuestionRandomizationModel(question, Resources.Labels.ColumnRandomization, "ColumnRandomizationPattern", "ColumnRandomizationSyncQuestionId", "ColumnRandomizationGroupCount", "ColumnRandomizationGroupPattern");
            }


            if (IsRunningTotal)
            {
                TotalRowLeftLabel = question.GetTranslatableSetting<string>(language, "TotalRowLabel");
            }

            if (IsStarRating)
            {
                var column = mgrid.Columns.FirstOrDefault();
                // SplitStars is true only when the first column splits each star into more than
                // one part; an unset MaxValue falls back to 5 stars.
                SplitStars = column.GetColumnTypeSettingValue<int>("SplitStarIn") > 1;
                var maxValue = column.GetColumnTypeSettingValue<int?>("MaxValue") ?? 5;
                MaxValue = maxValue.ToString();
            }

            if (IsNetPromoter)
            {
                Promoters = mgrid.SettingProvider.GetSetting<int>("Promoters");
                Detractors = mgrid.SettingProvider.GetSetting<int>("Detractors");
                LeftLabel = question.GetTranslatableSetting<string>(language, "LeftLabel");
                RightLabel = question.GetTranslatableSetting<string>(language, "RightLabel");
                HasFeedbackQuestion = mgrid.SettingProvider.GetSetting<bool>("HasFeedbackQuestion");
                var feedbackAnswerRequired = mgrid.SettingProvider.GetSetting<string>("FeedbackAnswerRequired");
                // An absent setting counts as not required; otherwise WebControlSettings decides
                // from the stored string.
                FeedbackAnswerRequired = feedbackAnswerRequired != null && WebControlSettings.IsFeedbackAnswerRequired(feedbackAnswerRequired);
                DefaultFeedbackQuestion = question.GetTranslatableSetting<string>(language, "DefaultFeedbackQuestion");
                Sentiment = new SentimentModel(mgrid.SettingProvider);
                // Only a custom default feedback question sets HasCommonFeedbackQuestion; an empty
                // one falls back to the resource text and leaves the flag false.
                if (string.IsNullOrEmpty(DefaultFeedbackQuestion))
                {
                    DefaultFeedbackQuestion = Resources.InlineTexts.DefaultFeedbackQuestion;
                }
                else
                {
                    HasCommonFeedbackQuestion = true;
                }
                // Each group's feedback question falls back to its own resource text when none is
                // stored for the language.
                PromotersFeedbackQuestion = question.GetTranslatableSetting<string>(language, "PromotersFeedbackQuestion");
                if (string.IsNullOrEmpty(PromotersFeedbackQuestion))
                {
                    PromotersFeedbackQuestion = Resources.InlineTexts.PromotersFeedbackQuestion;
                }
                PassivesFeedbackQuestion = question.GetTranslatableSetting<string>(language, "PassivesFeedbackQuestion");
                if (string.IsNullOrEmpty(PassivesFeedbackQuestion))
                {
                    PassivesFeedbackQuestion = Resources.InlineTexts.PassivesFeedbackQuestion;
                }
                DetractorsFeedbackQuestion = question.GetTranslatableSetting<string>(language, "DetractorsFeedbackQuestion");
                if (string.IsNullOrEmpty(DetractorsFeedbackQuestion))
                {
                    DetractorsFeedbackQuestion = Resources.InlineTexts.DetractorsFeedbackQuestion;
                }
                // The per-group required flags follow the same rule as FeedbackAnswerRequired: a
                // null setting means not required.
                var answerRequiredDetractors = mgrid.SettingProvider.GetSetting<string>("AnswerRequiredDetractors");
                AnswerRequiredDetractors = answerRequiredDetractors != null && WebControlSettings.IsFeedbackAnswerRequired(answerRequiredDetractors);
                var answerRequiredPromoters = mgrid.SettingProvider.GetSetting<string>("AnswerRequiredPromoters");
                AnswerRequiredPromoters = answerRequiredPromoters != null && WebControlSettings.IsFeedbackAnswerRequired(answerRequiredPromoters);
                var answerRequiredPassives = mgrid.SettingProvider.GetSetting<string>("AnswerRequiredPassives");
                AnswerRequiredPassives = answerRequiredPassives != null && WebControlSettings.IsFeedbackAnswerRequired(answerRequiredPassives);
                DefaultFeedbackVariable = mgrid.SettingProvider.GetSetting<string>("FeedbackVariable");
                PromotersVariable = mgrid.SettingProvider.GetSetting<string>("PromotersVariable");
                PassivesVariable = mgrid.SettingProvider.GetSetting<string>("PassivesVariable");
                DetractorsVariable = mgrid.SettingProvider.GetSetting<string>("DetractorsVariable");
            }

            // The second argument is true only for choice and image choice grids.
            MinMaxSettings = new QuestionMinMaxSettingModel(question, IsChoiceGrid || question.Type.Name == QuestionTypes.ImageChoiceGrid.ToString());
        }

        /// <summary>
        /// Adds VariableIds in the same order as VariableNames, matching each name to the
        /// question's variables without regard to case. If any name has no match, reading Id on the
        /// null result throws before the assignment, and the catch leaves the row without
        /// VariableIds, so a row gets either all ids or none. Rows without VariableNames come back
        /// unchanged, and the dictionary is changed in place as well as returned.
        /// </summary>
        private IDictionary<string, object> GetSerializableRow(IDictionary<string, object> dictionary, IQuestion question)
        {
            if (dictionary.ContainsKey("VariableNames"))
            {
                // VariableNames must hold an object array of strings, because the casts here and
                // below depend on it.
                var variableNames = (object[])dictionary["VariableNames"];
                try
                {
                    dictionary["VariableIds"] = variableNames.Select(variableName =>
                        question.Variables.FirstOrDefault(variable => variable.Name.Equals((string)variableName, StringComparison.CurrentCultureIgnoreCase)).Id)
                        .ToArray();
                }
                catch (NullReferenceException)
                {
                }
            }
            return dictionary;
        }

        public string QuestionType { get; set; }
        public string Rows { get; set; }
        public string Columns { get; set; }
        public bool IsChoiceGrid { get; set; }
        public bool IsImageChoiceGrid { get; set; }
        public bool IsStarRating { get; set; }
        public bool IsRunningTotal { get; set; }
        public bool IsNetPromoter { get; set; }
        public string TotalRowLeftLabel { get; set; }
        public bool SplitStars { get; set; }
        public string MaxValue { get; set; }
        public int Promoters { get; set; }
        public int Detractors { get; set; }
        public string LeftLabel { get; set; }
        public string RightLabel { get; set; }
        public QuestionRandomizationModel RowRandomization { get; set; }
        public QuestionRandomizationModel ColumnRandomization { get; set; }
        public QuestionMinMaxSettingModel MinMaxSettings { get; set; }

        public bool HasFeedbackQuestion { get; set; }
        public bool HasCommonFeedbackQuestion { get; set; }
        public bool FeedbackAnswerRequired { get; set; }
        public bool AnswerRequiredPromoters { get; set; }
        public bool AnswerRequiredPassives { get; set; }
        public bool AnswerRequiredDetractors { get; set; }
        public string DefaultFeedbackQuestion { get; set; }
        public string DefaultFeedbackVariable { get; set; }
        public string PromotersVariable { get; set; }
        public string PassivesVariable { get; set; }
        public string DetractorsVariable { get; set; }
        public string PromotersFeedbackQuestion { get; set; }
        public string PassivesFeedbackQuestion { get; set; }
        public string DetractorsFeedbackQuestion { get; set; }
        public SentimentModel Sentiment { get; set; }
    }
}
