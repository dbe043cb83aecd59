/*
 * Outputs a single checkbox for a TaskModel, bound through a lambda to
 * ExtractTaskConfiguration.IncludeHeader and labelled with the IncludeHeader resource text.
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
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeHeaderControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {


public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeHeaderControl_cshtml() {
}
/// <summary>
/// Throws InvalidCastException if the current application object is not a global_asax; Execute does
/// not touch it.
/// </summary>
protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(this.Context.ApplicationInstance));
	}
}
/// <summary>
/// A null Model fails at Model.ReadOnly; that flag alone decides the HTML attributes handed to the
/// checkbox helper.
/// </summary>
public override void Execute() {


Write(A4Survey.Helpers.SectionHelpers.SectionCheckBoxFor(Html, x => x.ExtractTaskConfiguration.IncludeHeader, Resources.Labels.IncludeHeader, htmlAttributes: System.Web.Mvc.Html.ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));
}
}
}
