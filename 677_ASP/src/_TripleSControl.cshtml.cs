/*
 * Renders one checkbox for a TaskModel, bound to ExtractTaskConfiguration.TripleS and labelled
 * with the TripleS resource text.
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
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {


public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml() {
}
/// <summary>
/// Throws InvalidCastException if the application object has another type; nothing in Execute reads
/// this property.
/// </summary>
protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(this.Context.ApplicationInstance));
	}
}
/// <summary>
/// The model must be non-null for Model.ReadOnly, and that flag determines the checkbox's HTML
/// attributes through GetHtmlAttributes.
/// </summary>
public override void Execute() {


Write(A4Survey.Helpers.SectionHelpers.SectionCheckBoxFor(Html, x => x.ExtractTaskConfiguration.TripleS, Resources.Labels.TripleS, htmlAttributes: System.Web.Mvc.Html.ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));
}
}
}
