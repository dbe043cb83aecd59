
/*
 * Survey id is nullable, so it may be absent; also carries a modify flag and a base URL.
 */
namespace A4Survey.Areas.Survey.WordImport.Models
{
    public class WordImportModel
    {
        public int? SurveyId { get; set; }
        public bool CanModify { get; set; }
        public string BaseUrl { get; set; }
    }
}
