/*
 * Reads a text-type question's advanced settings and marks which of four kinds it is from the
 * question type name; the extra settings read depend on that kind. Free-text and open-end
 * questions get height and lines. Open-end adds coded-answer settings, free-text adds a validation
 * mask and multi-line flag, and email and system questions get the validation flag.
 */
namespace A4Survey.Areas.Survey.Models
{
    using Evsano.API.Entities;
    using Evsano.API.SAT;

    public class TextQuestionAdvanceModel
    {
        public TextQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, IVariable variable, string language)
        {
            this.ShortText = question.GetShortText(language);
            this.CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            this.Width = question.GetSetting<string>("Width");
            this.Size = question.GetSetting<string>("Size");
            this.LetterCase = question.GetSetting<string>("CaseMode");
            // Only a present case mode is trimmed; a missing one stays null.
            if (this.LetterCase != null)
            {
                this.LetterCase = this.LetterCase.Trim();
            }
            var questionType = question.Type.Name;
            // Each flag compares against a different name, so at most one is true; any other type
            // name leaves all four false, and only the shared settings are read.
            IsFreeText = questionType == "TextAnswer";
            IsEmail = questionType == "EmailAddressAnswer";
            IsSystem = questionType == "RespondentEmail" || questionType == "RespondentPhone";
            IsOpenEnd = questionType == "OpenEndAnswer";

            // The two system types read neither display order nor a choice list, so both stay null
            // for them.
            if (!IsSystem)
            {
                this.DisplayOrder = question.GetSetting<string>("DisplayOrder");
                if (variable != null)
                {
                    this.ChoiceList = new ChoiceListModel(context, variable, question.Type, language, false);
                }
            }

            if (IsOpenEnd || IsFreeText)
            {
                this.Height = question.GetSetting<string>("Height");
                // When Lines is not set, it defaults to 2.
                this.Lines = question.GetSetting<int?>("Lines") ?? 2;
            }

            if (IsOpenEnd)
            {
                this.MaxCodedAnswers = question.GetSetting<string>("MaxCodedAnswers");
                this.AnswerCode = question.GetSetting<string>("AnswerCode");
            }
            else if (IsFreeText)
            {
                this.ValidationMask = question.GetSetting<string>("ValidationMask");
                this.MultiLine = question.GetSetting<bool?>("MultiLine") ?? false;

            }
            else if (IsEmail || IsSystem)
            {
                // Defaults to true when the setting is absent, whereas MultiLine above defaults to
                // false.
                EnforceValidation = question.GetSetting<bool?>("EnforceValidation") ?? true;
            }

            this.HideBackButton = question.GetSetting<bool>("HideBackButton");

            this.UseS2 = context.UseS2;
        }
        public bool IsFreeText { get; set; }

        public bool IsEmail { get; set; }

        public bool IsSystem { get; set; }

        public bool IsOpenEnd { get; set; }

        public string ShortText { get; set; }

        public string CustomErrorMessage { get; set; }

        public string Width { get; set; }

        public string Height { get; set; }

        public string Size { get; set; }

        public int Lines { get; set; }

        public string LetterCase { get; set; }

        public string DisplayOrder { get; set; }

        public string MaxCodedAnswers { get; set; }

        public string AnswerCode { get; set; }

        public string ValidationMask { get; set; }

        public bool EnforceValidation { get; set; }

        public bool MultiLine { get; set; }

        public ChoiceListModel ChoiceList { get; set; }

        public bool HideBackButton { get; set; }

        public bool UseS2 { get; set; }


    }
}
