/*
 * Renders the footer of the dashboard filter panel as fixed markup: a bold clear link whose click
 * runs the client-side function clearDashboardFilters(), and a right-aligned primary button with
 * id buttonApplyFilter whose click runs applyDashboardFilters(). Only the two visible captions
 * come from localized resources; everything else is written verbatim. The page's script must
 * therefore define both functions, and any selector on these classes or this id depends on the
 * exact literals here. The second namespace holds a factory class whose static methods each return
 * a new instance of one view class.
 */
namespace ASP
{
    using System;
    using System.IO;
    using System.Security.Authentication;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Xml.XPath;
    using Acuity.BusinessLogic;
    using Evsano.DataAccess;
    using Evsano.DataAccess.Survey;
    using Evsano.DataAccess.Survey.GeologicalHierarchy;
    using Evsano.API.Enums;
    using Evsano.API.Providers.Interfaces;
    using Evsano.BusinessLogic;
    using Evsano.BusinessLogic.Survey;
    using Evsano.BusinessLogic.Survey.GeologicalHierarchy;
    using Evsano.Model;
    using Evsano.Model.Survey;
    using Evsano.Resources;
    using A4Survey;
    using Dundas.Charting.WebControl;
    
    public class _Page_Areas_Survey_Views_Shared_Controls__DashboardFilterFooter_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        /// <summary>
        /// Casts the request's application object to global_asax; the cast throws if the running
        /// application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the markup in one pass, in source order; a tag split across several literal
        /// writes is harmless because every piece goes to the same output in sequence.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"filterButtonDiv\"");

WriteLiteral(">\r\n    <a");

WriteLiteral(" class=\"link-button h-resetFilter clearBtnPadding\"");

WriteLiteral(" onclick=\"clearDashboardFilters()\"");

WriteLiteral("><b>");

            
            #line 4 "..\..\Areas\Survey\Views\Shared\Controls\_DashboardFilterFooter.cshtml"
      // Write HTML-encodes the localized caption, so characters such as < or & in a translation
      // appear as text rather than as markup.
      Write(Resources.Labels.Clear);

            
            #line default
            #line hidden
WriteLiteral("</b></a>\r\n    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"buttonApplyFilter\"");

WriteLiteral(" class=\"button primary h-applyFilter pull-right\"");

// Emits value="..." holding the localized apply caption; the false flag marks the value as
// non-literal, so it is HTML-encoded and a quote inside a translation cannot end the attribute
// early.
WriteAttribute("value", Tuple.Create(" value=\"", 253), Tuple.Create("\"", 290)
, Tuple.Create(Tuple.Create("", 261), Tuple.Create<System.Object, System.Int32>(Resources.Labels.ApplyFilter
, 261), false)
);

WriteLiteral(" onclick=\"applyDashboardFilters()\"");

WriteLiteral(">\r\n</div>");

        }
    }
}
namespace __ASP {
    using System;
    using System.Web.UI;
    using System.Web;
    using System.Web.Security;
    using System.Web.Profile;
    
    /// <summary>
    /// Holds one creator method per view; the private constructor keeps the class from being
    /// instantiated, so its methods are reached only statically.
    /// </summary>
    internal class FastObjectFactory_app_web_1wndvbet
    {
        private FastObjectFactory_app_web_1wndvbet() { }
        private static object Create_ASP__Page_Areas_Survey_Views_Shared_Controls__DashboardSurveyData_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Shared_Controls__DashboardSurveyData_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views_Shared_Controls__CustomFieldConditionEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Shared_Controls__CustomFieldConditionEditor_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views_Shared_Controls__DashboardLastActivity_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Shared_Controls__DashboardLastActivity_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views_Shared_Controls__SurveyStatusWarning_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Shared_Controls__SurveyStatusWarning_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views_Shared_Controls__DashboardFilterChoser_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Shared_Controls__DashboardFilterChoser_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views_Shared_Controls__DashboardFilterFooter_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Shared_Controls__DashboardFilterFooter_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views_Shared_Controls__LoadingAnimation_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Shared_Controls__LoadingAnimation_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views_Shared_Controls__DashboardFilterSentimentType_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Shared_Controls__DashboardFilterSentimentType_cshtml();
        }
    }
}
#pragma warning restore 1591
