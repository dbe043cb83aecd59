/*
 * Holds a questionnaire id, three language codes and three flags as plain settable properties; the
 * constructor does nothing, so every value starts at its type default.
 */
using Evsano.Framework.Extensions;
using Evsano.Resources;

namespace A4Survey.Models
{
    public class BaseTranslateModel
    {
        public BaseTranslateModel()
        {
        }

        public int QuestionnaireId { get; set; }
        public string ReferenceLanguageCode { get; set; }
        public string TranslateLanguageCode { get; set; }
        public string DefaultLanguageCode { get; set; }
        public bool CanModifyTranslations { get; set; }
        public bool UseS2 { get; set; }
        public bool EnableLookUpTableUpgrades { get; set; }
    }
}
