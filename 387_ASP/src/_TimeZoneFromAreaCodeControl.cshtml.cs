/*
 * Renders one checkbox section bound to the task model's ExtractTimeZoneFromAreaCode import
 * setting, with a resource label and HTML attributes chosen from the model's ReadOnly flag.
 */
namespace ASP {
    using A4Survey.Areas.Project.Models;
    using A4Survey.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    
    
    public class _Page_Areas_Project_Views_Importation_ImportationEditors_Controls__TimeZoneFromAreaCodeControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {
        
        public _Page_Areas_Project_Views_Importation_ImportationEditors_Controls__TimeZoneFromAreaCodeControl_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The explicit cast throws InvalidCastException if the running application object
                // is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 6 "..\..\_Project\Views\Importation\ImportationEditors\Controls\_TimeZoneFromAreaCodeControl.cshtml"
             // Model must be non-null here, because Model.ReadOnly is read directly to build the
             // attributes.
             Write(Html.SectionCheckBoxFor(x => x.ImportTaskConfiguration.ExtractTimeZoneFromAreaCode, Resources.Labels.ExtractTimeZoneFromAreaCode, "v-importAsInactive", Html.GetHtmlAttributes(Model.ReadOnly)));
            
            #line default
            #line hidden
            
        }
    }
}
