/*
 * Declares enums and an interface for the project area with no logic of their own. DataLogTypes
 * labels view, edit, export and other data actions with Description text. IAdvanced pairs an
 * advanced-settings model with a method returning a DTO, and RespondentTab numbers the respondent
 * tabs.
 */
using Evsano.API.Enums;
using Evsano.API.Projects.DTO;
using A4Survey.App_Start.Converters;
using A4Survey.StateManagement;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// Explicit numbers from 0 to 19 keep each member's value fixed if members are reordered or
    /// inserted, so a new member needs an unused number such as 20. Each Description attribute
    /// holds text that can be read through reflection.
    /// </summary>
    public enum DataLogTypes
    {
        [System.ComponentModel.Description("View project browse respondents")]
        DataBrowse = 0,
        [System.ComponentModel.Description("View project respondent responses")]
        ViewRespondentResponses = 1,
        [System.ComponentModel.Description("View project respondent history")]
        ViewRespondentHistory = 2,
        [System.ComponentModel.Description("View project respondent details")]
        ViewRespondentDetails = 3,
        [System.ComponentModel.Description("View project respondent notes")]
        ViewRespondentNotes = 4,
        [System.ComponentModel.Description("View project open-end coding")]
        ViewOpenEndCoding = 5,
        [System.ComponentModel.Description("View project respondent modification logs")]
        ViewRespondentLogs = 6,
        [System.ComponentModel.Description("View project respondent find and replace")]
        ViewFindAndReplace = 7,
        [System.ComponentModel.Description("View project importation preview")]
        ViewImportationPreview = 8,
        [System.ComponentModel.Description("Edit project respondent responses")]
        EditRespondentResponses = 9,
        [System.ComponentModel.Description("Edit project respondent details")]
        EditRespondentDetails = 10,
        [System.ComponentModel.Description("Edit project respondent notes")]
        EditRespondentNotes = 11,
        [System.ComponentModel.Description("Edit project respondent use find and replace")]
        EditRespondentValueWithReplace = 12,
        [System.ComponentModel.Description("Delete project data respondent")]
        DeleteRespondent = 13,
        [System.ComponentModel.Description("Export project data browse to excel file")]
        ExcelExportBrowse = 14,
        [System.ComponentModel.Description("Export case responses to excel file")]
        ExcelExportResponses = 15,
        [System.ComponentModel.Description("View project callback assignment")]
        ViewCallBackAssignment = 16,
        [System.ComponentModel.Description("Export project callback assignment")]
        ExportCallBackAssignment = 17,
        [System.ComponentModel.Description("Generate case listings")]
        GenerateCaseListing = 18,
        [System.ComponentModel.Description("Anonymize project responses")]
        AnonymizeResponses = 19
    }


    /// <summary>
    /// Implementers expose an Advanced model and a method returning a ProntoModuleAdvancedDTO. The
    /// method name is spelled as declared, and implementations must use that exact name.
    /// </summary>
    public interface IAdvanced
    {
        ProntoModuleAdvancedModel Advanced { get; set; }
        ProntoModuleAdvancedDTO GetAvancedPropertiesDTO();
    }

    /// <summary>
    /// Tabs are numbered from 1, so default(RespondentTab), which is 0, matches no tab.
    /// </summary>
    public enum RespondentTab
    {
        Responses = 1,
        History = 2,
        Details = 3,
        Notes = 4,
        Log = 5
    }
}
