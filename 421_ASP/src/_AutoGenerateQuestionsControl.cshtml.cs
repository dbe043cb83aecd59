/*
 * Renders one check box bound to the AutoGenerateQuestions flag of an ImportSampleModel, labelled
 * with Resources.Labels.AutoGenerateQuestions. The page writes nothing else, so any markup around
 * it comes from the view that includes it. The bound property supplies the checked state.
 * Model.ReadOnly is passed to ViewHelpers.GetHtmlAttributes to build the attributes that the
 * helper puts on the control.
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

#line 2 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
using A4Survey.Areas.Survey.Distribute.Models;

#line default
#line hidden


#line 3 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
using Evsano.API.Enums;

#line default
#line hidden


#line 4 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"

#line default
#line hidden
namespace ASP {
    #line 5 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using System.Linq.Expressions;
    using System.Web.Compilation;
    using System.Web.Configuration;
    using System.Web.Routing;
    
    #line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    using System.Web.WebPages.Html;
    
    /// <summary>
    /// The page is typed to ImportSampleModel, like the other import-sample controls here, so a
    /// view holding that model can render each of them with the same object.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__AutoGenerateQuestionsControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel> {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__AutoGenerateQuestionsControl_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax. Because this is an explicit cast,
        /// it throws InvalidCastException if the object is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Model is read directly for ReadOnly while the arguments are built, so a null model
        /// throws NullReferenceException before anything is written.
        /// </summary>
        public override void Execute() {
            
            #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
// The null argument leaves the helper's extra marker empty. The inactive-import check box passes a
// v- prefixed name in this position instead.
Write(Html.SectionCheckBoxFor(x => x.AutoGenerateQuestions, Resources.Labels.AutoGenerateQuestions, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
