/*
 * Option enums for questionnaire import and export. In each, 0 is the default: Append for import
 * and None for the three export options.
 */
namespace A4Survey.Areas.Survey.Models.ImportExport
{
    public enum ImportQuestionnaireOptions
    {
        Append = 0,
        Overwrite = 1
    }

    public enum ExportQuestionnaireOptions
    {
        None = 0,
        All = 1
    }

    public enum ExportTranslationOptions
    {
        None = 0,
        All = 1,
        Selected = 2
    }

    public enum ExportLookAndFeelOptions
    {
        None = 0,
        Current = 1
    }
}
