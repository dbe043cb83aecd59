/*
 * Renders a single check-box section bound to the model's ImportCaseHistory property, labelled
 * from Labels.ImportCaseHistory. Execute writes only the helper's output, with no wrapper and no
 * leading line break. Besides the bound property, it reads only ReadOnly from the model.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Linq.Expressions;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Routing;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey;
    using A4Survey.Areas.Survey.Distribute;
    using A4Survey.Helpers;
    using A4Survey.Areas.Survey.Distribute.Models;
    using Evsano.API;
    using Evsano.API.Survey;
    using Evsano.API.Enums;

    #line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportCaseHistoryControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportCaseHistoryControl.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportCaseHistoryControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportCaseHistoryControl.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Typed to ImportSampleModel, the same model type as the other import controls, so x in the
    /// lambda refers to that model.
    /// </summary>
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportCaseHistoryControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel>
    {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__ImportCaseHistoryControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_ImportCaseHistoryControl.cshtml"
   // ReadOnly is the only value given to GetHtmlAttributes. The strata and confirm-email check
   // boxes use the same call shape.
   Write(Html.SectionCheckBoxFor(x => x.ImportCaseHistory, Labels.ImportCaseHistory, htmlAttributes: Html.GetHtmlAttributes(Model.ReadOnly)));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
