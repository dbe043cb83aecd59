/*
 * Adds timer settings to the base question model: whether the timer shows, its location, a label
 * in the requested language and the timer type, with location and type read directly as enum
 * values.
 */
namespace A4Survey.Areas.Survey.Models
{
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.SAT;

    public class TimerModel : QuestionModelBase
    {
        public TimerModel(IQuestionnaireContext context, IQuestion question, string language) : base(context, question, language)
        {
            this.Show = question.GetSetting<bool>("Show");
            this.Location = question.GetSetting<TimerLocation>("Location");
            this.Label = question.GetTranslatableSetting<string>(language, "Label");
            this.Type = question.GetSetting<TimerType>("Type");
        }

        public bool Show { get; set; }

        public TimerLocation Location { get; set; }

        public string Label { get; set; }

        public TimerType Type { get; set; }
    }
}
