/*
 * Renders the settings rows for a heat-map question model. The class, bound to the
 * _HeatMapAdvanceEditor.cshtml path, writes a ShortText row and a CustomErrorMessage row through
 * QuestionnaireStructureHelper.RenderSetValueRow and then a run of blank lines. It uses no
 * partials and no conditions. It reads Model directly, so it needs a non-null
 * HeatMapQuestionAdvanceModel.
 */
namespace ASP {
    using A4Survey.Areas.Survey.Controllers;
    using A4Survey.Areas.Survey.Controllers.FilterOptions;
    using A4Survey.Common;
    using A4Survey.Controllers;
    using A4Survey.Controllers.App_Code.Logic._QualityChecks;
    using A4Survey.Controllers.Dashboard;
    using A4Survey.Controllers.Missing;
    using A4Survey.Controllers.Parsers;
    using A4Survey.Controllers.StudyEditorServices;
    using A4Survey.Models;
    using A4Survey.Resources;
    using A4Survey.Services;
    using A4Survey.Services.Extractors;
    using Acuity.Common;
    using Acuity.Survey.Common;
    using Acuity.Survey.Me;
    using Acuity.Survey.Me.ClientScript;
    using Acuity.Survey.Me.SurveyEngine;
    using Acuity.Survey.Me.SurveyEngine.ExtendedClasses;
    using Acuity.Survey.Me.SurveyEngine.Managers;
    using Acuity.Survey.Me.SurveyEngine.Sections;
    using Acuity.Survey.Me.SurveyEngine.StudyTree;
    using Acuity.Survey.Resources;
    using Evsano.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using Telerik.Web.UI;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// Binds this class to the heat-map .cshtml path. A model that cannot be assigned to
    /// HeatMapQuestionAdvanceModel is refused before Execute runs.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditorsStructure/_HeatMapAdvanceEditor.c" +
        "shtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__HeatMapAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.HeatMapQuestionAdvanceModel> {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditorsStructure__HeatMapAdvanceEditor_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax. The cast throws
        /// InvalidCastException for any other application type.
        /// </summary>
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes exactly two rows in fixed order, ShortText then CustomErrorMessage.
        /// </summary>
        public override void Execute() {
            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.ShortText, Model.ShortText));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditorsStructure\_HeatMapAdvanceEditor.cshtml"
Write(System.Web.Mvc.Html.QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.CustomErrorMessage, Model.CustomErrorMessage));

            
            #line default
            #line hidden
// Nine line breaks are written verbatim after the last row. They add only whitespace to the page.
WriteLiteral("\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n");

        }
    }
}
