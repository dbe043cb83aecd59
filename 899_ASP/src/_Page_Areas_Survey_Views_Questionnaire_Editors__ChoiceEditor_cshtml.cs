/*
 * Renders the editor panel for a choice question as HTML into the response. The main column is
 * built from partial views for the question's basic fields, its choice list and an advanced
 * section. The options column is built from partials for common options, randomization, min/max
 * settings and common actions. Each partial gets one sub-object of the ChoiceQuestionModel, except
 * the advanced section, which shares this page's view data.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using A4Survey.Areas.Survey.Models;
    using A4Survey;
    using Evsano.API.Settings;

    /// <summary>
    /// Typed view page whose Model is a ChoiceQuestionModel. Execute reads five of its members
    /// (Basic, ChoiceList, CommonOptions, Randomization and MinMaxSettings), and Basic is read
    /// twice.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__ChoiceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ChoiceQuestionModel> {

        public _Page_Areas_Survey_Views_Questionnaire_Editors__ChoiceEditor_cshtml() {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax, which throws InvalidCastException if
        /// the application object is of another type. Execute never reads it.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes markup strictly from top to bottom. WriteLiteral copies text unchanged, while
        /// Write passes the already-encoded HTML returned by Html.Partial through as it is.
        /// </summary>
        public override void Execute() {

            WriteLiteral("<div");

            WriteLiteral(" class=\"editor-content\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"question-main-content\"");

            WriteLiteral(">\r\n");

            WriteLiteral("        ");

            #line 22 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ChoiceEditor.cshtml"
    Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

            #line default
            #line hidden
            WriteLiteral("\r\n");

            WriteLiteral("        ");

            #line 24 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ChoiceEditor.cshtml"
    Write(Html.Partial("Controls/_ChoiceListContainer", Model.ChoiceList));

            #line default
            #line hidden
            WriteLiteral("\r\n");

            WriteLiteral("        ");

            #line 26 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ChoiceEditor.cshtml"
    // No model argument is given, so the partial receives this view's ViewData and with it the
    // whole ChoiceQuestionModel.
    Write(Html.Partial("Controls/_AdvanceSection"));

            #line default
            #line hidden
            // Ends question-main-content and opens the options column with its inner-content
            // wrapper.
            WriteLiteral("\r\n    </div>\r\n    <div");

            WriteLiteral(" class=\"question-main-options\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"inner-content\"");

            WriteLiteral(">\r\n");

            WriteLiteral("            ");

            #line 30 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ChoiceEditor.cshtml"
      Write(Html.Partial("Controls/_CommonOptions", Model.CommonOptions));

            #line default
            #line hidden
            WriteLiteral("\r\n");

            WriteLiteral("            ");

            #line 31 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ChoiceEditor.cshtml"
      Write(Html.Partial("Controls/_RandomizationOptions", Model.Randomization));

            #line default
            #line hidden
            WriteLiteral("\r\n");

            WriteLiteral("            ");

            #line 32 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ChoiceEditor.cshtml"
      // Min/max settings come last in the options column, after randomization; the order of these
      // calls sets the order on the page.
      Write(Html.Partial("Controls/_QuestionMinMaxSettings", Model.MinMaxSettings));

            #line default
            #line hidden
            WriteLiteral("\r\n");

            WriteLiteral("            ");

            #line 33 "..\..\Areas\Survey\Views\Questionnaire\Editors\_ChoiceEditor.cshtml"
      // Model.Basic feeds both the basic-fields partial and this actions partial, so both see the
      // same object.
      Write(Html.Partial("Controls/_CommonActions",Model.Basic));

            #line default
            #line hidden
            // Closes inner-content, question-main-options and editor-content, matching the three
            // wrappers that are still open.
            WriteLiteral("\r\n        </div>       \r\n    </div>    \r\n</div>");

        }
    }
}
#pragma warning restore 1591
