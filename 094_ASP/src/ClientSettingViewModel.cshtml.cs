/*
 * Renders an editor form for one client setting: hidden fields carry the setting's Id and Key,
 * then a drop-down bound to Value offers the setting's allowed values. The page class writes these
 * three pieces in order inside Execute, with line breaks between them. A small factory class
 * builds instances of the page through its parameterless constructor.
 */
namespace ASP
{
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

    using A4Survey;

    using A4Survey.Areas.Admin.ViewModels;

    using A4Survey.Helpers;

    using A4Survey.TurnDown;

    using Kendo.Mvc.UI;



    using WebGrease;

    using A4Survey.Areas.Admin.ViewModels.Setting;

    using A4Survey.Extensions;

    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
    {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax; an application of another
        /// type would make this cast throw.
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
            
            
            #line 10 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Id and Key go back as hidden inputs, so a posted Value can be matched to its setting.
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 11 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 12 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// AllowedValues supplies the options, Key is passed as a further argument, and the last two
// arguments are null.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key, null, null));

            
            #line default
            #line hidden
        }
    }
}

namespace __ASP
{
#line hidden
    internal class FastObjectFactory_app_web_klog1xp5
    {
        private FastObjectFactory_app_web_klog1xp5()
        {
        }
        /// <summary>
        /// Each call returns a new page instance, so renders share no page state.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
