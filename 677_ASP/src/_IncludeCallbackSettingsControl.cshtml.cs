/*
 * Renders one checkbox for a TaskModel, tied to ExtractTaskConfiguration.IncludeCallBackSettings
 * and labelled with the IncludeCallBackSettings resource text.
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
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallbackSettingsControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {


public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeCallbackSettingsControl_cshtml() {
}
/// <summary>
/// Casting Context.ApplicationInstance fails with InvalidCastException when the application object
/// is of another type; nothing below uses it.
/// </summary>
protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(this.Context.ApplicationInstance));
	}
}
public override void Execute() {


// Reading Model.ReadOnly needs a non-null model; the helper's attributes depend on that flag, and
// the returned markup is written as the whole output.
Write(A4Survey.Helpers.SectionHelpers.SectionCheckBoxFor(Html, x => x.ExtractTaskConfiguration.IncludeCallBackSettings, Resources.Labels.IncludeCallBackSettings, htmlAttributes: System.Web.Mvc.Html.ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));
}
}
}
