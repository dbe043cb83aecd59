/*
 * Builds the view model for a date question from its Type and DisplayOptions settings, defaulting
 * the type to "Date".
 */
using System;

using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Questionnaire_Model;


namespace A4Survey.Areas.Survey.Models
{
    public class DateQuestionModel : QuestionModelBase
    {
        public DateQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
            : base(context, question, language)
        {

            this.DateType = question.GetSetting<string>("Type");
            // A null or empty Type setting falls back to "Date", so the view always receives a
            // non-empty type.
            if (string.IsNullOrEmpty(this.DateType))
            {
                this.DateType = "Date";
            }
            this.DisplayOptions = question.GetSetting<string>("DisplayOptions");
        }
        public string DateType { get; set; }

        public string DisplayOptions { get; set; }
    }
}
