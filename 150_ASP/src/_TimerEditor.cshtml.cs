/*
 * Renders nothing for a timer: the page is typed on TimerModel, but Execute writes no rows, so
 * including it adds no settings to the listing.
 */
using System.Data.SqlTypes;
using System.Web;
using A4Survey.Areas.Survey.Models;
using System.Web.Mvc;
using System.Web.WebPages;
using Resources;
using System.Web.Mvc.Html;

namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\TimerEditor.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\TimerEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    
    
    
    
    
    /// <summary>
    /// Typed on TimerModel; passing a model of another type fails when the view data is assigned.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__TimerEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.TimerModel> {
        public _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__TimerEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the application object to global_asax; another application type throws
                // InvalidCastException.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Empty body: the model is never read, so a null Model renders with empty output.
        /// </summary>
        public override void Execute() {
        }
    }
}
