/*
 * Renders an advanced-settings block for a questionnaire: a header with plus and minus icons and a
 * localized title, followed by an empty settings container that starts hidden.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views_Questionnaire_Controls__AdvanceSection_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_Survey_Views_Questionnaire_Controls__AdvanceSection_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

// The minus icon starts with display none, so only the plus icon shows at first.
WriteLiteral("<div class=\"advance-header h-advanceQuestionOptions\"> \r\n    <div class=\"section-title event-item v-sectionTitle\">         \r\n        <span class=\"fa fa-plus-circle\"></span>\r\n        <span class=\"fa fa-minus-circle\" style=\"display: none;\"></span>\r\n        <h2>");

            
            #line 5 "Source\MelviVio\Areas\Survey\Views\Questionnaire\Controls\_AdvanceSection.cshtml"
       // Write HTML-encodes the localized label.
       Write(Resources.Labels.AdvancedSettings);

            
            #line default
            #line hidden
WriteLiteral("</h2>\r\n    </div> \r\n</div>\r\n\r\n<div class=\"advance-settings v-advanceSettings hidden\"></div>");

        }
    }
}
#pragma warning restore 1591
