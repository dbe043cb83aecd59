/*
 * Builds the view model for a numeric question from its MinValue, MaxValue and NumberOfDecimals
 * settings.
 */
using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Questionnaire_Model;
using Evsano.API.Enums;


namespace A4Survey.Areas.Survey.Models
{
    public class NumericQuestionModel : QuestionModelBase
    {

        public NumericQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
            : base(context, question, language)
        {
            // All three settings are kept as raw strings, with no parsing or range check, so the
            // view receives exactly what is stored.
            this.MinValue = question.GetSetting<string>("MinValue");
            this.MaxValue = question.GetSetting<string>("MaxValue");
            this.NumberOfDecimals = question.GetSetting<string>("NumberOfDecimals");
        }
        public string MinValue { get; set; }

        public string MaxValue { get; set; }

        public string NumberOfDecimals { get; set; }
        
    }
}
