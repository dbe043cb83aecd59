/*
 * Numbering starts at 1, so the default value 0 names no member.
 */
namespace A4Survey.Areas.Library.Models
{
    public enum TemplateSource
    {
        Import = 1,
        CopyFromSurvey = 2,
        CopyFromTemplate = 3
    }
}
