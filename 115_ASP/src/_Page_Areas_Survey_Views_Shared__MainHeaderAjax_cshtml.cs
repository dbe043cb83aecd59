/*
 * Renders only the survey page header. It passes the current state-management session and the
 * model's controller, action and survey id to the RenderSurveyPageHeader helper and writes
 * whatever the helper returns, with no layout or sections of its own.
 */
namespace ASP
{
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
using A4Survey.StateManagement;

    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
using System;

    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"

    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"

    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"

    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"

    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
using System.Web;

    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
using System.Web.Helpers;

    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
using System.Web.Mvc;

    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
using System.Web.Mvc.Ajax;

    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
using System.Web.Mvc.Html;

    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
using System.Web.Routing;

    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
using System.Web.Security;

    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
using System.Web.UI;

    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
using System.Web.WebPages;

    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;

    #line hidden

    /// <summary>
    /// Model is a MainHeaderModel, of which only Controller, Action and SurveyId are read. A null
    /// Model throws a NullReferenceException before anything is written.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Shared__MainHeaderAjax_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.MainHeaderModel>
    {
        #line hidden

        public _Page_Areas_Survey_Views_Shared__MainHeaderAjax_cshtml()
        {
        }

        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax, which throws if the running
        /// application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
// The fully qualified A4Survey.StateManagement.Context is needed because, inside this page, the
// bare name Context resolves to the page's own HttpContext property, which has no Current member.
// Write HTML-encodes the helper's result unless that result is an IHtmlString, so a helper
// returning a plain string would show its markup as text.
Write(Html.RenderSurveyPageHeader(A4Survey.StateManagement.Context.Current.Session, Model.Controller, Model.Action, Model.SurveyId));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
