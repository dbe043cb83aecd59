/*
 * Renders the editor form for a single ClientSettingViewModel. It writes hidden inputs for Id and
 * Key, followed by a dropdown bound to Value whose options come from AllowedValues. Execute is the
 * only rendering path, and it writes its pieces strictly in source order, so the markup order
 * matches the order of the calls. A separate factory class in the __ASP namespace builds new page
 * instances through a private static method.
 */
#pragma warning disable 1591
namespace ASP
{
    #line hidden
    
    #line 1 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.ViewModels;
    
    #line default
    #line hidden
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

#line 2 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 3 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Resources;
    
    #line default
    #line hidden
    
    #line 4 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Resources.Admin;
    
    #line default
    #line hidden
    
    #line 5 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Service;
    
    #line default
    #line hidden
    
    #line 6 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 7 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using Microsoft.AspNet.Identity;
    
    #line default
    #line hidden
    
    #line 8 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using Microsoft.AspNet.Identity.Owin;

    #line default
    #line hidden
    using System.Web.UI;
    
    /// <summary>
    /// Typed against ClientSettingViewModel, so Model and the lambdas in Execute see that type's
    /// members directly.
    /// </summary>
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
    {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
        }
        /// <summary>
        /// Casts the current context's application object to global_asax, so a different
        /// application type would make this getter throw InvalidCastException.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Hidden Id and Key are written first so they go back with the posted form alongside
        /// Value, letting the bound model keep its identity and key even though neither is shown to
        /// the user.
        /// </summary>
        public override void Execute()
        {
            
            #line 22 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
            
            #line 22 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
                                ;

            
            #line default
            #line hidden
// A newline literal between inputs only separates the markup; removing it changes the HTML text,
// not the fields.
WriteLiteral("\r\n");
            
            #line 23 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
            
            #line 23 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
                               
            
            #line default
            #line hidden
WriteLiteral("\r\n");
            
            #line 24 "E:\Users\devuser\source\repos\SurveyForge\SurveyForge\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Value is the bound expression, AllowedValues supplies the choices and Key is passed as the third
// argument. Model is read directly here, so a null Model throws NullReferenceException at this
// call.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP
{
    /// <summary>
    /// Holds no state; its private constructor means it cannot be instantiated from outside, so its
    /// single member is used only as a static method.
    /// </summary>
    internal class FastObjectFactory_app_web_5eehuc55
    {
        private FastObjectFactory_app_web_5eehuc55()
        {
        }
        /// <summary>
        /// Each call returns a fresh page instance, so pages are never shared between calls through
        /// this factory.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
