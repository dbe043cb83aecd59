/*
 * Shows a text question's length limit as a single label/value row.
 * QuestionnaireStructureHelper.RenderSetValueRow receives the localized MaxLength label and
 * Model.Maxlength. No line breaks are written around the row.
 */
using System.Data.SqlTypes;
using System.Web;
using A4Survey.Areas.Survey.Models;
using System.Web.Mvc;
using System.Web.WebPages;
using Resources;
using System.Web.Mvc.Html;

namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\TextEditor.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\TextEditor.cshtml"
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
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\TextEditor.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    
    
    
    
    
    /// <summary>
    /// Typed on TextQuestionModel, whose length property is spelled Maxlength, unlike the MaxLength
    /// resource label.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__TextEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.TextQuestionModel> {
        public _Page_Areas_Survey_Views_Questionnaire_EditorsStructure__TextEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts Context.ApplicationInstance to global_asax; an application of another type
                // throws InvalidCastException.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {

            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\EditorsStructure\TextEditor.cshtml"
// The only output. A null Model throws NullReferenceException here, and Write HTML-encodes the
// helper's result unless it is an IHtmlString.
Write(QuestionnaireStructureHelper.RenderSetValueRow(Resources.Labels.MaxLength, Model.Maxlength));

            
            #line default
            #line hidden
        }
    }
}
