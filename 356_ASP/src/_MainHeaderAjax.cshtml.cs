namespace ASP
{
    using TelvoTia.StateManagement;
    using TelvoTia.Areas.Survey.Models;
    using System;
    using System.Net.Http;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using TelvoTia;
    using TelvoTia.Configuration;
    using TelvoTia.BadgerBaseControllerNS;
    using TelvoTia.EventArgObjects;
    using TelvoTia.Common;
    using Evsano.Resources;
    using System.Net.Mail;
    using System.Web.Security.AntiXss;
    using TelvoTia.Util;
    using TelvoTia.StateManagement;
    using static TelvoTia.Helpers;
    using TelvoTia.A4SQuestionDefinition;
    using TelvoTia.Questions;
    using System;
    using System.Web.WebPages.Html;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    
    #line 1 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages.Compilation", "15.9.20.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Shared/_MainHeaderAjax.cshtml")]
    public class _Page_Areas_Survey_Views_Shared__MainHeaderAjax_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.MainHeaderModel>
    {
        public _Page_Areas_Survey_Views_Shared__MainHeaderAjax_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
   
    string controller = Model.Controller;
    string action = Model.Action;
    int surveyId = Model.SurveyId;

            
            #line default
            #line hidden
            
            #line 10 "..\..\Areas\Survey\Views\Shared\_MainHeaderAjax.cshtml"
Write(PageHeaderHelper.RenderSurveyPageHeader(Html, TelvoTia.StateManagement.Context.Current.Session, controller, action, surveyId));

            
            #line default
            #line hidden
        }
    }
}
