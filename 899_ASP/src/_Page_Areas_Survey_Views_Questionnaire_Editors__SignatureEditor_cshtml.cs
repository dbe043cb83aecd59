/*
 * Renders the editor panel for a signature question. The main column holds the basic-fields
 * partial and the advanced section, and the options column holds the common options and common
 * actions partials. There are no question-specific controls, so all dynamic content comes from
 * shared partials, fed with the Basic and CommonOptions members of SignatureQuestionModel or with
 * the page's own view data.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 14 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"
using A4Survey.Areas.Survey.Models;

#line default
#line hidden
    
    #line 15 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"

#line default
#line hidden
    
    #line 16 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"

#line default
#line hidden
    
    #line 17 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"

#line default
#line hidden
    
    #line 18 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"

#line default
#line hidden
    
    #line 19 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"
using A4Survey;

#line default
#line hidden
    
    #line 20 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"

#line default
#line hidden
    
    #line 21 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"

#line default
#line hidden
    
    #line 22 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"
using Evsano.API.Settings;

#line default
#line hidden

    /// <summary>
    /// Typed view page whose Model is a SignatureQuestionModel; Execute reads only its Basic and
    /// CommonOptions members.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__SignatureEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.SignatureQuestionModel> {

        public _Page_Areas_Survey_Views_Questionnaire_Editors__SignatureEditor_cshtml() {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax, which throws InvalidCastException for
        /// another type; Execute never reads it.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes fixed wrapper markup around four partial renders. The order of the calls is the
        /// order on the page.
        /// </summary>
        public override void Execute() {
            
WriteLiteral("<div");

            WriteLiteral(" class=\"editor-content\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"question-main-content\"");

            WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 40 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"
   Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 41 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"
   // No model argument is given, so the advanced-section partial receives this view's ViewData and
   // the whole SignatureQuestionModel.
   Write(Html.Partial("Controls/_AdvanceSection"));

#line default
#line hidden
// Ends question-main-content and opens the options column with its inner-content wrapper.
WriteLiteral("\r\n    </div>\r\n    <div");

            WriteLiteral(" class=\"question-main-options\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"inner-content\"");

            WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 45 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"
      Write(Html.Partial("Controls/_CommonOptions", Model.CommonOptions));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\Editors\_SignatureEditor.cshtml"
      // Model.Basic is passed here as well as to the basic-fields partial, so both see the same
      // object.
      Write(Html.Partial("Controls/_CommonActions",Model.Basic));

#line default
#line hidden
// Closes inner-content, question-main-options and editor-content, matching the wrappers still
// open.
WriteLiteral("\r\n        </div>       \r\n    </div>    \r\n</div>");

        }
    }
}
#pragma warning restore 1591
