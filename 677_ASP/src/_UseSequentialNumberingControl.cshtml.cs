/*
 * Renders a checkbox for a TaskModel, bound to ExtractTaskConfiguration.UseSEQSequentialNumbering
 * and labelled with the matching UseSEQSequentialNumbering resource text.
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
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {


public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml() {
}
/// <summary>
/// The cast to global_asax throws InvalidCastException for any other application type; Execute does
/// not use this property.
/// </summary>
protected global_asax ApplicationInstance {
	get {
		return ((global_asax)(this.Context.ApplicationInstance));
	}
}
/// <summary>
/// Model must be non-null because Model.ReadOnly is read here, and the attributes passed to
/// SectionCheckBoxFor are derived from that flag, so the checkbox's markup depends on it.
/// </summary>
public override void Execute() {


Write(A4Survey.Helpers.SectionHelpers.SectionCheckBoxFor(Html, x => x.ExtractTaskConfiguration.UseSEQSequentialNumbering, Resources.Labels.UseSEQSequentialNumbering, htmlAttributes: System.Web.Mvc.Html.ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));
}
}
}
