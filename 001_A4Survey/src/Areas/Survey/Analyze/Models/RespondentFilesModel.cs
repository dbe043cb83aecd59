/*
 * Carries survey name, respondent id, a display flag and file-upload statistics, referenced by
 * full type name.
 */
namespace A4Survey.Areas.Survey.Analyze.Models
{
    public class RespondentFilesModel
    {
        public string SurveyName { get; set; }
        public int RespondentId { get; set; }
        public bool DisplayRowColumn { get; set; }
        public Evsano.API.Analyze.ResultsFileUploadStatistics FileUploadStatistics { get; set; }
    }
}
