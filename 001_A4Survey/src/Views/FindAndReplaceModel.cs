namespace A4Survey.Areas.Survey.Translate.Models
{
    /// <summary>
    /// The survey translation find-and-replace page, as the translate controller gives it to the
    /// Translate/FindAndReplace view: the survey's default language (the language picker's first value)
    /// and whether the user may change the translations.
    /// </summary>
    public class FindAndReplaceModel
    {
        public string DefaultLanguage { get; set; }

        public bool CanMofifyTranslations { get; set; }
    }
}
