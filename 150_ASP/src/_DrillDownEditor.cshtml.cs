/*
 * Shows a drill-down question's display order as a single label/value row. The value is built by
 * QuestionnaireStructureHelper.RenderSetValueRow from a localized label and Model.DisplayOrder.
 */
using System.Data.SqlTypes;
using System.Web;
using A4Survey.Areas.Survey.Models;
using System.Web.Mvc;
using System.Web.WebPages;
using Resources;
using System.Web.Mvc.Html;

namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\DrillDownEditor.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\DrillDownEditor.cshtml"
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
    /// Typed on DrillDownQuestionModel, so DisplayOrder is read directly from the model.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__DrillDownEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.DrillDownQuestionModel> {
        public _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__DrillDownEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the running HttpApplication to global_asax; any other application type
                // throws InvalidCastException.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
// The only output. No line break is written before or after it, so the surrounding layout decides
// the spacing. A null Model throws NullReferenceException here.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.DisplayOrder, Model.DisplayOrder));
        }
    }
}
