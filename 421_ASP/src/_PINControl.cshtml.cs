/*
 * Renders the PIN section: a GeneratePIN check box, and below it a mask block with a label, a help
 * pop-up, a PinMask text box and its validation message. Two nested divs get display styles
 * decided at render time: the outer one from Model.ImportationType and the inner one from
 * Model.GeneratePIN. Because the inner block sits inside the outer one, the mask is visible only
 * when both tests pass. All markup is written in order through WriteLiteral and Write, and the
 * final literal closes the tags opened earlier.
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

#line 2 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
using A4Survey.Areas.Survey.Distribute.Models;

#line default
#line hidden


#line 3 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
using Evsano.API.Enums;

#line default
#line hidden
namespace ASP {
    #line 4 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using System.Linq.Expressions;
    using System.Web.Compilation;
    using System.Web.Configuration;
    using System.Web.Routing;
    
    #line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    using System.Web.WebPages.Html;
    
    /// <summary>
    /// Typed to ImportSampleModel; it reads ImportationType, GeneratePIN and PinMask from it.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__PINControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel> {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__PINControl_cshtml() {
        }
        /// <summary>
        /// Explicit cast of the application object to global_asax, which throws
        /// InvalidCastException on any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Output starts before the model is touched, so a null Model fails partway through the
        /// opening div.
        /// </summary>
        public override void Execute() {
WriteLiteral("<div");

WriteLiteral(" class=\"v-pinControl\"");

WriteLiteral(" style=\"display:");

#line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
                    // Same rule as the inactive-import partial: only ImportationType.Insert yields
                    // block. This outer div also carries the v-pinControl class, which the
                    // inactive-import div lacks.
                    Write(Model.ImportationType == ImportationType.Insert ? "block" : "none");

#line default
#line hidden

WriteLiteral(";\">\r\n");

WriteLiteral("    ");

#line 7 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
// The v-generatePIN marker goes into the attributes. The same GeneratePIN value is read again
// below to set the mask block's display.
Write(Html.SectionCheckBoxFor(x => x.GeneratePIN, Resources.Labels.GeneratePIN, null, ViewHelpers.GetHtmlAttributes(Html, "v-generatePIN", Model.ReadOnly)));

#line default
#line hidden

WriteLiteral("\r\n\r\n    <div");

WriteLiteral(" class=\"pin-mask section v-pinMask\"");

WriteLiteral(" style=\"display:");

#line 10 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
                             // Worked cases: Insert with GeneratePIN true gives block and block,
                             // so the mask shows. Insert with GeneratePIN false gives block and
                             // none. Any other type with GeneratePIN true gives none and block,
                             // and the mask stays hidden because its parent is not displayed.
                             Write(Model.GeneratePIN ? "block" : "none");

#line default
#line hidden

WriteLiteral(";\">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

#line 12 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
       Write(Html.LabelFor(x => x.PinMask, Resources.Labels.Mask));

#line default
#line hidden

WriteLiteral("\r\n            <span");

WriteLiteral(" class=\"help v-PINMaskHelp\"");

WriteLiteral(" title=\"Help\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"fa fa-question-circle fa-lg\"");

WriteLiteral("></span>\r\n                <span");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

#line 14 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
                               // Html.Raw writes the resource text without HTML encoding, so any
                               // markup in Titles.Help and BlockTexts.PINMaskHelp reaches the page
                               // as is.
                               Write(Html.Raw(Resources.Titles.Help));

#line default
#line hidden

WriteLiteral("</span>\r\n                <span");

WriteLiteral(" class=\"text v-text\"");

WriteLiteral(">");

#line 15 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
                                   Write(Html.Raw(Resources.BlockTexts.PINMaskHelp));

#line default
#line hidden

WriteLiteral("</span>\r\n            </span>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

#line 18 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
       // PinMask carries v-requiredField, the same marker as the file delimiter drop-down, even
       // while its block is hidden by display:none.
       Write(Html.TextBoxFor(x => x.PinMask, ViewHelpers.GetHtmlAttributes(Html, "v-requiredField", Model.ReadOnly)));

#line default
#line hidden

WriteLiteral("\r\n            <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

#line 19 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_PINControl.cshtml"
                              // Shows any model-state message recorded for PinMask. The
                              // surrounding error div is written whether or not a message exists.
                              Write(Html.ValidationMessageFor(x => x.PinMask));

#line default
#line hidden

// Closes the field div, the mask block and the outer v-pinControl div, in that order. This nesting
// is what lets the outer display rule hide the mask too.
WriteLiteral("</div>\r\n        </div>\r\n    </div>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
