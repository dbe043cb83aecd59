/*
 * Carries one flag, CanReadPII, as a public field rather than a property.
 */
namespace A4Survey.Areas.Survey.Analyze.Models {
    public class ExportResponsesModel {
        public bool CanReadPII;
    }
}
