/*
 * Reads a numeric question's advanced settings, such as auto-formatting, size, left and right
 * labels and display order, with the labels and error message taken in the requested language.
 */
namespace A4Survey.Areas.Survey.Models
{
    using Evsano.API.Entities;
    using Evsano.API.SAT;

    public class NumericQuestionAdvanceModel
    {
        public NumericQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, IVariable variable, string language)
        {
            this.ShortText = question.GetShortText(language);
            this.AutoFormatting = question.GetSetting<bool>("AutoFormatting");
            this.CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            this.Width = question.GetSetting<string>("Width");
            this.Size = question.GetSetting<string>("Size");
            this.LeftLabel = question.GetTranslatableSetting<string>(language, "LeftLabel");
            this.RightLabel = question.GetTranslatableSetting<string>(language, "RightLabel");
            this.DisplayOrder = question.GetSetting<string>("DisplayOrder");

            // A choice list is added only when a variable is passed; it is built with the
            // question's type and a final argument of false, as in the date and text models.
            if (variable != null)
            {
                this.ChoiceList = new ChoiceListModel(context, variable, question.Type, language, false);
            }

            // Read for every numeric question, whether or not a variable was passed.
            this.HideBackButton = question.GetSetting<bool>("HideBackButton");

            // Copied from the questionnaire context rather than from the question's settings.
            this.UseS2 = context.UseS2;
        }

        public string ShortText { get; set; }

        public bool AutoFormatting { get; set; }

        public string CustomErrorMessage { get; set; }

        public string Width { get; set; }

        public string Size { get; set; }

        public string LeftLabel { get; set; }

        public string RightLabel { get; set; }

        public string DisplayOrder { get; set; }

        public ChoiceListModel ChoiceList { get; set; }

        public bool HideBackButton { get; set; }

        public bool UseS2 { get; set; }
    }
}
