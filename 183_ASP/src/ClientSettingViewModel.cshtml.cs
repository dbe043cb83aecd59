/*
 * Renders the editor form for one client setting: a hidden input for its Id, a hidden input for
 * its Key, then a drop-down bound to Value whose options come from the model's AllowedValues. A
 * separate factory class builds the page object through its parameterless constructor and returns
 * it as a plain object.
 */
namespace ASP
{
    using System;
    using System.Data.Entity;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Helpers;
    using A4Survey;
    using A4Survey.Models;
    using Microsoft.AspNet.Identity;
    using OpenID;
    using WebGrease;
    
    #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using System.Web.WebPages.Html;
    
    #line default
    #line hidden

    /// <summary>
    /// The page is typed to ClientSettingViewModel, so Model and every lambda passed to the Html
    /// helpers refer to that view model.
    /// </summary>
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
        /// <summary>
        /// Writes the hidden Id, a line break, the hidden Key, a line break, then the drop-down, in
        /// that order. The hidden fields send Id and Key back with the form, so the posted model
        /// still carries them even though only Value is offered for editing.
        /// </summary>
        public override void Execute()
        {
            
            #line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
       Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
       Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 7 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
       // Model is read directly here, so a null model throws NullReferenceException at this line.
       Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key, null, null));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP
{
    using System;
	
	/// <summary>
	/// FastObjectFactory_app_web_iifueqat class.
	/// </summary>
	/// <remarks>
	/// This class provides methods to create new instances of
	/// classes.
	/// </remarks>
	internal class FastObjectFactory_app_web_iifueqat
	{
        /// <summary>
        /// The private constructor stops instances being created, so only the static member is
        /// used.
        /// </summary>
        private FastObjectFactory_app_web_iifueqat()
        {
        }

        /// <summary>
        /// Creates new instance of the _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml class.
        /// </summary>
        /// <returns>New instance of the object.</returns>
        private static System.Object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
            // The page is returned as Object, so the caller must cast it before using it as a
            // page.
            System.Object result = new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
            return result;
        }
	}
}
