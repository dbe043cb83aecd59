/*
 * Renders one editable client setting as an MVC editor template bound to ClientSettingViewModel.
 * Execute writes the setting's Id and Key as hidden inputs, then a dropdown for Value whose
 * options come from the model's AllowedValues, with the Key passed to the dropdown helper as well.
 * The factory's Create method supplies a fresh page instance, which the MVC runtime then executes
 * against the model. Warning 1591, about missing XML comments on public members, is switched off
 * for the whole file.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Dynamic;
    using System.Runtime.CompilerServices;
    using System.Security.Authentication;
    using System.ServiceModel.Security;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin;
    
    #line 3 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Authentication;
    
    #line 4 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Context;
    
    #line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Exceptions;
    
    #line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.HtmlElements;
    
    #line 7 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Identity;
    
    #line 8 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Mvc;
    
    #line 9 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Storage;
    
    #line 10 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Validation;
    
    #line 11 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Helpers;
    
    #line 12 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using Elmah;
    
    #line 13 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using Microsoft.AspNet.Identity;
    
    #line 14 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using Microsoft.AspNet.Identity.Owin;
    
    #line 15 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using Microsoft.Owin.Security;
    
    #line 16 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using Newtonsoft.Json;
    
    #line 17 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using log4net;
    
    #line 18 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using System.Resources;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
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
    using System.Web.WebPages.Html;
    using WebGrease;
    
    
    #line hidden
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
    {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
        }
        /// <summary>
        /// Exposes the running HttpApplication as global_asax; the cast throws InvalidCastException
        /// if the application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes three fields separated by CRLF literals. The hidden Id and Key inputs are
        /// submitted with the form, so the model bound on post-back still identifies which setting
        /// the chosen Value belongs to. Input names follow the lambda expressions and are prefixed
        /// by the parent field name when this template is rendered through EditorFor.
        /// </summary>
        public override void Execute()
        {
            
            #line 23 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 24 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 25 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Model must be non-null here, because AllowedValues and Key are read from it directly. The
// explicit cast throws InvalidCastException at render time if AllowedValues holds something that
// is not a sequence of SelectListItem, while a null AllowedValues passes through the cast as null.
Write(Html.SectionDropDownListFor(x => x.Value, (IEnumerable<SelectListItem>)Model.AllowedValues, Model.Key));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP
{
    // registered to handle instantiation of compiled views:
    internal class FastObjectFactory_app_web_52kv5m2l
    {
        /// <summary>
        /// The private constructor stops outside code from creating the factory itself, leaving the
        /// static method as its entry point.
        /// </summary>
        private FastObjectFactory_app_web_52kv5m2l()
        {
        }
        /// <summary>
        /// Returns a new page object on every call, so each render gets its own Model and output
        /// state rather than sharing one instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
