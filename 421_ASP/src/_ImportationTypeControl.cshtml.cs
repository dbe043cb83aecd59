/*
 * Writes one drop-down for ImportationType, taking its options from Model.ImportationTypes and its
 * label from Resources.Labels.ImportationType. The v-importationType marker and Model.ReadOnly
 * both go through ViewHelpers.GetHtmlAttributes. Nothing is wrapped around the control and no
 * visibility rule applies to it, so it is shown whatever value it holds.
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

#line 3 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportationTypeControl.cshtml"
using A4Survey.Areas.Survey.Distribute.Models;

#line default
#line hidden

#line 4 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportationTypeControl.cshtml"
using Evsano.API.Enums;

#line default
#line hidden

#line 5 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportationTypeControl.cshtml"

#line default
#line hidden
namespace ASP {
    #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportationTypeControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using System.Linq.Expressions;
    using System.Web.Compilation;
    using System.Web.Configuration;
    using System.Web.Routing;
    
    #line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportationTypeControl.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    using System.Web.WebPages.Html;
    
    /// <summary>
    /// Renders the import-type drop-down. Its value decides whether the inactive and PIN sections
    /// start visible, because those partials compare it with ImportationType.Insert.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportationTypeControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel> {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportationTypeControl_cshtml() {
        }
        /// <summary>
        /// Casts the current application object to global_asax; the explicit cast throws
        /// InvalidCastException if it is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Model.ImportationTypes is passed as it is, without the AsEnumerable call used by the
        /// delimiter and duplicate-email drop-downs. Its declared type therefore already fits the
        /// helper's option parameter.
        /// </summary>
        public override void Execute() {
            
            #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportationTypeControl.cshtml"
// The marker goes into the attributes and the fourth helper argument stays null. The inactive
// check box does the opposite and passes its v- marker as that argument.
Write(Html.SectionDropDownListFor(x => x.ImportationType, Model.ImportationTypes, Resources.Labels.ImportationType, null, ViewHelpers.GetHtmlAttributes(Html, "v-importationType", Model.ReadOnly)));

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
