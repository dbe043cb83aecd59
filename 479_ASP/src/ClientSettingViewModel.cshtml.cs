/*
 * Renders an editor form fragment for one client setting. It writes hidden inputs for Id and Key
 * so both post back unchanged with the form, then a dropdown bound to Value that is built from the
 * model's AllowedValues with Key also passed in. A separate factory class creates page instances.
 * Warning 1591, for missing XML docs, stays disabled until the matching restore at the end.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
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
    using Microsoft.AspNet.Identity;
    using Microsoft.AspNet.Identity.EntityFramework;
    using Microsoft.AspNet.Identity.Owin;
    using Microsoft.Owin.Security;
    using A4Survey;
    
    #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.ViewModels;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    /// <summary>
    /// The virtual path ties this class to its view, and the generic argument gives Model and the x
    /// =&gt; x.* lambdas the ClientSettingViewModel type.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/Notification/EditorTemplates/ClientSettingViewModel.cshtml")]
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
    {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
  
#line 4 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// HiddenFor returns an HTML string, so Write does not encode its markup a second time.
Write(Html.HiddenFor(x => x.Id));

#line default
#line hidden
WriteLiteral("\r\n");

  
#line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

#line default
#line hidden
WriteLiteral("\r\n");

  
#line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Model is dereferenced directly here, so a null model throws NullReferenceException, while the
// earlier HiddenFor calls do not.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

#line default
#line hidden
        }
    }
}

namespace __ASP {
    /// <summary>
    ///FastObjectFactory class.
    ///
    ///This class contains compiled bindings for all strongly-typed views.
    ///</summary>
    internal class FastObjectFactory_app_web_jmau5z1k {
    
        /// <summary>
        /// The private constructor means the class is only used through its static members.
        /// </summary>
        private FastObjectFactory_app_web_jmau5z1k() {
        }
        
        /// <summary>
        ///Object construction compiled binding for simple type.
        ///</summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            // Each call returns a new page instance.
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
