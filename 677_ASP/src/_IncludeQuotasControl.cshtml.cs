/*
 * Renders a checkbox for a TaskModel that is bound to ExtractTaskConfiguration.IncludeTimeQuotas,
 * while its label comes from the IncludeQuotas resource, so the label and field names differ.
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
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {


public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml() {
}
/// <summary>
/// The cast throws InvalidCastException for any application object other than global_asax; it is
/// unused in Execute.
/// </summary>
protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(this.Context.ApplicationInstance));
	}
}
/// <summary>
/// Model must not be null, since Model.ReadOnly feeds GetHtmlAttributes to build the checkbox's
/// attributes.
/// </summary>
public override void Execute() {


Write(A4Survey.Helpers.SectionHelpers.SectionCheckBoxFor(Html, x => x.ExtractTaskConfiguration.IncludeTimeQuotas, Resources.Labels.IncludeQuotas, htmlAttributes: System.Web.Mvc.Html.ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));
}
}
}
