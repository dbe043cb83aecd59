/*
 * Outputs one checkbox for a TaskModel, tied to ExtractTaskConfiguration.QuantumAxix and labelled
 * with the QuantumAxix resource text.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__QuantumAxixControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {


public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__QuantumAxixControl_cshtml() {
}
/// <summary>
/// The cast throws InvalidCastException when the running application object is not a global_asax;
/// Execute leaves it unused.
/// </summary>
protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(this.Context.ApplicationInstance));
	}
}
/// <summary>
/// A null Model fails at Model.ReadOnly, which is the only input GetHtmlAttributes gets besides
/// Html.
/// </summary>
public override void Execute() {


Write(A4Survey.Helpers.SectionHelpers.SectionCheckBoxFor(Html, x => x.ExtractTaskConfiguration.QuantumAxix, Resources.Labels.QuantumAxix, htmlAttributes: System.Web.Mvc.Html.ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));
}
}
}
