/*
 * Pairs a project id with a case filter, held both as a CaseFilterModel object and as a string in
 * CaseFilter.
 */
using System.Web;
using Newtonsoft.Json;

namespace A4Survey.Areas.Project.Models
{
    public class ExtractionCaseFilterModel
    {
        public int ProjectId { get; set; }
        public CaseFilterModel CaseFilterModel { get; set; }
        public string CaseFilter { get; set; }

        public ExtractionCaseFilterModel()
        {

            // Gives the parameterless path a non-null filter object for binding to fill.
            CaseFilterModel = new CaseFilterModel();
        }

        public ExtractionCaseFilterModel(int projectId)
        {
            ProjectId = projectId;
        }

    }
}
