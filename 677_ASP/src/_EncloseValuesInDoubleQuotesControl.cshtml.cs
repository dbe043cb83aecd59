/*
 * Renders a single checkbox for a TaskModel, bound to the AlwaysEncloseFields flag of its
 * ExtractTaskConfiguration and labelled with the EncloseValuesInDoubleQuotes resource text.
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
    using WebMatrix.Data;
    using WebMatrix.WebData;
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncloseValuesInDoubleQuotesControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {


public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncloseValuesInDoubleQuotesControl_cshtml() {
}
/// <summary>
/// The cast throws InvalidCastException if the running application object is not a global_asax;
/// Execute never reads it.
/// </summary>
protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(this.Context.ApplicationInstance));
	}
}
/// <summary>
/// Model must be non-null because Model.ReadOnly is read here, and the helper's HTML attributes are
/// derived from that flag.
/// </summary>
public override void Execute() {


Write(A4Survey.Helpers.SectionHelpers.SectionCheckBoxFor(Html, x => x.ExtractTaskConfiguration.AlwaysEncloseFields, Resources.Labels.EncloseValuesInDoubleQuotes, htmlAttributes: System.Web.Mvc.Html.ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));
}
}
}
