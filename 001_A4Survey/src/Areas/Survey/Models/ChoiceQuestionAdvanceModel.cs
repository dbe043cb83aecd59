/*
 * Builds the advanced-settings view data for a choice question from the question's stored settings
 * and the questionnaire context. The constructor first sets defaults, then fills only the fields a
 * question uses: system-type questions take their own branch, and all others go through a switch
 * on the type name. Fields for other types stay null or false. Elimination rules and the
 * back-button flag are read for every question.
 */
namespace A4Survey.Areas.Survey.Models
{
    using Evsano.API.Entities;
    using Evsano.API.SAT;

    using Resources;

    public class ChoiceQuestionAdvanceModel
    {
        public ChoiceQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            this.ShortText = question.GetShortText(language);
            this.CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");

            this.UseS2 = context.UseS2;

            this.QuestionType = question.Type.Name;
            // Defaults that the branches below may override: display options shown, system-choice
            // and image-selector panels hidden.
            this.ShowDisplayOptions = true;
            this.ShowSystemChoiceSettings = false;
            this.ShowImageSelectorSettings = false;

            // Questions in the "SystemTypes" group take this branch instead of the type switch, so
            // they get a control type, size and randomization but never display order or columns;
            // Randomization stays null for all other questions.
            if (question.Type.QuestionTypeGroup.Name.Equals("SystemTypes"))
            {
                this.ControlType = question.GetSetting<string>("ControlType");
                this.ShowSystemChoiceSettings = true;
                this.ShowDisplayOptions = false;
                this.Randomization = new QuestionRandomizationModel(question, Labels.ChoiceRandomizationOptions, true);
                this.Size = question.GetSetting<string>("Size");
            }
            else
            {
                // A type name that matches none of the four cases keeps the defaults and leaves
                // the display, width and height fields null.
                switch (question.Type.Name)
                {
                    case "RadioButton":
                        this.DisplayOrder = question.GetSetting<string>("DisplayOrder");
                        this.DisplayNumberOfColumns = question.GetSetting<int?>("NumberOfColumns");
                        this.DisplayResetButton = question.GetSetting<bool>("DisplayResetButton");
                        this.ResetButtonText = question.GetTranslatableSetting<string>(language, "ResetButtonText");
                        this.ShowResetOptions = true;
                        break;
                    case "DropDownList":
                        this.ShowDisplayOptions = false;
                        // WidthProperty records which setting key WidthValue was read from:
                        // "Width" here and "ImageWidth" for image selectors.
                        this.WidthProperty = "Width";
                        this.WidthValue = question.GetSetting<string>("Width");
                        this.Size = question.GetSetting<string>("Size");
                        break;
                    case "CheckBox":
                        this.DisplayOrder = question.GetSetting<string>("DisplayOrder");
                        this.DisplayNumberOfColumns = question.GetSetting<int?>("NumberOfColumns");
                        break;
                    case "ImageSelector":
                        this.WidthProperty = "ImageWidth";
                        this.WidthValue = question.GetSetting<string>("ImageWidth");
                        this.HeightProperty = "ImageHeight";
                        this.HeightValue = question.GetSetting<string>("ImageHeight");
                        this.ShowImageSelectorSettings = true;
                        // A missing zoom setting gives a null int?, whose ToString returns an
                        // empty string rather than throwing.
                        this.ZoomHover = question.GetSetting<int?>("OnHoverZoom").ToString();
                        this.ChoiceTextValue = question.GetSetting<string>("ShowChoiceText").ToString();
                        this.DisplayOrder = question.GetSetting<string>("DisplayOrder");
                        this.DisplayNumberOfColumns = question.GetSetting<int?>("NumberOfColumns");
                        break;
                }
            }

            // Built for every question, whatever branch ran above, from the three elimination
            // settings passed in answered, not-answered, excluded order.
            this.EliminateIf = new EliminateIfModel(
                question.GetSetting<string>("EliminateChoicesIfVariablesAnswered"),
                question.GetSetting<string>("EliminateChoicesIfVariablesNotAnswered"),
                question.GetSetting<string>("EliminationExcludedFields"));

            this.HideBackButton = question.GetSetting<bool>("HideBackButton");
        }

        public string ShortText { get; set; }

        public string CustomErrorMessage { get; set; }

        public string ControlType { get; set; }

        public string DisplayOrder { get; set; }

        public int? DisplayNumberOfColumns { get; set; }

        public bool DisplayResetButton { get; set; }

        public string ResetButtonText { get; set; }

        public string WidthProperty { get; set; }

        public string WidthValue { get; set; }

        public string HeightProperty { get; set; }

        public string HeightValue { get; set; }

        public string Size { get; set; }

        public string ZoomHover { get; set; }

        public string ChoiceTextValue { get; set; }

        public EliminateIfModel EliminateIf { get; set; }

        public QuestionRandomizationModel Randomization { get; set; }

        public bool ShowSystemChoiceSettings { get; set; }

        public bool ShowDisplayOptions { get; set; }

        public bool ShowImageSelectorSettings { get; set; }

        public bool ShowResetOptions { get; set; }

        public bool HideBackButton { get; set; }

        public bool UseS2 { get; set; }

        public string QuestionType { get; set; }
    }
}
