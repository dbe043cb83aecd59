/*
 * Holds the project and the strata generation limit for the strata definition wizard.
 */
using System.Web;

namespace A4Survey.Areas.Project.Models
{
    public class StrataDefinitionWizardModel
    {
        public int ProjectId { get; set; }
        public string ProjectName { get; set; }
        public int StrataGenerationLimit { get; set; }
    }
}
