/*
 * Holds the min/max answer-count settings and their labels, reading the counts only when the
 * caller's condition says multiple-choice settings apply.
 */
using Evsano.API.Entities;
using Resources;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionMinMaxSettingModel
    {
        public QuestionMinMaxSettingModel(IQuestion question, bool condition,string minLabel = null, string maxLabel = null)
        {
            ShowMultipleChoiceSettings = condition;
            if (ShowMultipleChoiceSettings)
            {
                // ToString on a nullable int gives "" when the setting is absent, e.g. 3 becomes
                // "3". When the condition is false, both strings stay null.
                MaxAllowedAnswers = question.GetSetting<int?>("MaxAllowedAnswers").ToString();
                MinRequiredAnswers = question.GetSetting<int?>("MinRequiredAnswers").ToString();
            }

            // A null label argument falls back to the default resource label.
            MinLabel = minLabel ?? Labels.MinRequiredAnswers;
            MaxLabel = maxLabel ?? Labels.MaxAllowedAnswers;
        }
        public bool ShowMultipleChoiceSettings { get; set; }
        public string MaxAllowedAnswers { get; set; }
        public string MinRequiredAnswers { get; set; }
        public string MinLabel { get; set; }
        public string MaxLabel { get; set; }
    }
}
