/*
 * Renders the ImportAsInactive check box inside a div whose display style is fixed from
 * Model.ImportationType at render time. The opening tag is written in pieces: the literal style
 * prefix, the computed block or none value, then the end of the attribute and the tag. The check
 * box and the closing div follow. The check box gets its v-importAsInactive marker through the
 * helper's fourth argument rather than through the attributes.
 */
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using A4Survey;
using A4Survey.Areas;
using A4Survey.Areas.Survey;
using A4Survey.Areas.Survey.Distribute;
using A4Survey.Areas.Survey.Distribute.Models;
using A4Survey.Areas.Survey.Models;
using Evsano.Resources;
using A4Survey.Helpers;
using Evsano.API;
using Evsano.API.Enums;

#line 2 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportAsInactiveControl.cshtml"
using A4Survey.Areas.Survey.Distribute.Models;

#line default
#line hidden


#line 3 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportAsInactiveControl.cshtml"
using Evsano.API.Enums;

#line default
#line hidden
namespace ASP {
    #line 4 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportAsInactiveControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using System.Linq.Expressions;
    using System.Web.Compilation;
    using System.Web.Configuration;
    using System.Web.Routing;
    
    #line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportAsInactiveControl.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    using System.Web.WebPages.Html;
    
    /// <summary>
    /// Typed to ImportSampleModel; it reads ImportationType for visibility and ImportAsInactive for
    /// the check box.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportAsInactiveControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel> {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportAsInactiveControl_cshtml() {
        }
        /// <summary>
        /// Explicit cast of the application object, which throws InvalidCastException if it is not
        /// a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// A null Model throws at the ImportationType comparison, after the opening div and style
        /// prefix have already been written.
        /// </summary>
        public override void Execute() {
WriteLiteral("<div");

// Worked case: for any ImportationType other than Insert, the tag comes out as <div
// style="display:none;">.
WriteLiteral(" style=\"display:");

#line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportAsInactiveControl.cshtml"
                   // The visibility is fixed when the page is rendered, so only
                   // ImportationType.Insert starts visible. Any later change of type has to
                   // toggle this div on the client side.
                   Write(Model.ImportationType == ImportationType.Insert ? "block" : "none");

#line default
#line hidden

WriteLiteral(";\">\r\n");

WriteLiteral("    ");

#line 9 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportAsInactiveControl.cshtml"
// If the helper emits form inputs, display:none does not keep them out of a form post. Hiding the
// div only changes what is shown.
Write(Html.SectionCheckBoxFor(x => x.ImportAsInactive, Resources.Labels.ImportAsInactiveSample, "v-importAsInactive", ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

// Closes the div opened before the style value. The whole fragment is one element, so it is shown
// or hidden as a unit.
WriteLiteral("\r\n</div>");
        }
    }
}
#pragma warning restore 1591
