/*
 * Carries the values a project browse view needs: project and stratum ids, permission and mode
 * flags, a criterion string, interviewer state and location options. It holds data only.
 */
namespace A4Survey.Areas.Project.Models {
    public class BrowseModel {
        public int ProjectId { get; set; }

        public bool CanModify { get; set; }

        public bool CanFindAndReplace { get; set; }

        public bool CanUseDataProcessing { get; set; }
        public bool HasCAPI { get; set; }
        public bool HasCATI { get; set; }
        public bool HasA4S { get; set; }
        public bool HasA4SActive { get; set; }

        public int StratumId { get; set; }

        public string Criterion { get; set; }
        
        public bool IsInterviewerActive { get; set; }

        public string LocationOptions { get; set; }
    }
}
