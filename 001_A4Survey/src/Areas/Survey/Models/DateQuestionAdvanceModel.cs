/*
 * Gathers a date question's advanced settings, an optional choice list and its disabled-date
 * options for the view. Disabled dates are built with the question's date format, and each
 * disabled range then gets its From and To text rendered in that same format.
 */
namespace A4Survey.Areas.Survey.Models
{
    using Evsano.API.Entities;
    using Evsano.API.SAT;

    public class DateQuestionAdvanceModel
    {
        public DateQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, IVariable variable, string language)
        {
            this.ShortText = question.GetShortText(language);
            this.DateFormat = question.GetSetting<string>("DateFormat");
            this.TimeFormat = question.GetSetting<string>("TimeFormat");
            this.MinValue = question.GetSetting<string>("MinValue");
            this.MaxValue = question.GetSetting<string>("MaxValue");
            this.CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            this.Width = question.GetSetting<string>("Width");
            this.Size = question.GetSetting<string>("Size");
            this.DisplayOrder = question.GetSetting<string>("DisplayOrder");
            this.SetRespondentAppointment = question.GetSetting<bool>("SetRespondentAppointment");

            // The choice list is built only when a variable is given; otherwise ChoiceList stays
            // null.
            if (variable != null)
            {
                this.ChoiceList = new ChoiceListModel(context, variable, question.Type, language, false);
            }

            this.HideBackButton = question.GetSetting<bool>("HideBackButton");

            var disabledDates = question.GetSetting<string>("DisabledDates");

            // With no DisabledDates setting, the format-only DisabledDate constructor is used, so
            // DisabledDateOption is never null and the loop below can run unconditionally.
            if(!string.IsNullOrEmpty(disabledDates))
            {
                this.DisabledDateOption = new DisabledDate(DateFormat, disabledDates);
            }
            else
                this.DisabledDateOption = new DisabledDate(DateFormat);
            // Fills each range's From and To strings from its FromDate and ToDate using
            // DateFormat, so the ranges appear in the format the question is set to; this must
            // come after DisabledDateOption is assigned above.
            foreach (var range in this.DisabledDateOption.DisabledRanges)
            {
                range.From = range.FromDate.ToString(DateFormat);
                range.To = range.ToDate.ToString(DateFormat);
            }
            this.UseS2 = context.UseS2;
        }

        public string ShortText { get; set; }

        public string DateFormat { get; set; }

        public string TimeFormat { get; set; }

        public string MinValue { get; set; }

        public string MaxValue { get; set; }

        public string CustomErrorMessage { get; set; }

        public string Width { get; set; }

        public string Size { get; set; }

        public string DisplayOrder { get; set; }

        public ChoiceListModel ChoiceList { get; set; }

        public bool SetRespondentAppointment { get; set; }

        public bool HideBackButton { get; set; }

        public DisabledDate DisabledDateOption { get; set; }
        public bool UseS2 { get; set; }
    }
}
