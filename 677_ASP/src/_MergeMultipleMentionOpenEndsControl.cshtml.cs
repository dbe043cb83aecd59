/*
 * Renders a checkbox for a TaskModel, bound to ExtractTaskConfiguration.MergeMultipleOpenEnd and
 * labelled with the MergeMultipleMentionOpenEnds resource, whose name differs from the field name.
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
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MergeMultipleMentionOpenEndsControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {


public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__MergeMultipleMentionOpenEndsControl_cshtml() {
}
/// <summary>
/// If the application object is not a global_asax, this cast throws InvalidCastException; Execute
/// never calls it.
/// </summary>
protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(this.Context.ApplicationInstance));
	}
}
/// <summary>
/// Reading Model.ReadOnly requires a non-null model, and the attributes passed to the helper are
/// computed from that flag.
/// </summary>
public override void Execute() {


Write(A4Survey.Helpers.SectionHelpers.SectionCheckBoxFor(Html, x => x.ExtractTaskConfiguration.MergeMultipleOpenEnd, Resources.Labels.MergeMultipleMentionOpenEnds, htmlAttributes: System.Web.Mvc.Html.ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));
}
}
}
