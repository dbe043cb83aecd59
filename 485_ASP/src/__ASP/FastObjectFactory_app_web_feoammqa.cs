/*
 * Holds a factory that builds a new instance of the ClientSettingViewModel editor page on each
 * call and returns it as a plain object.
 */
namespace __ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey.Models;
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Authorization;
    using A4Survey.Areas.Admin.Models;
    using A4Survey.Controllers;
    using A4Survey.Helpers;
    using A4Survey.Infrastructure;
    using A4Survey.RazorGenerator;
    using A4Survey.Localization;
    using A4Survey.Essentials;
    using A4Survey;
    using A4Survey.Areas.Admin.Support;

    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.10.0.0")]
    internal class FastObjectFactory_app_web_feoammqa
    {
        /// <summary>
        /// With a private constructor, no instance can be created from outside, and the static
        /// factory method needs none.
        /// </summary>
        private FastObjectFactory_app_web_feoammqa()
        {
        }

        /// <summary>
        /// Uses the page's public parameterless constructor, so callers must cast the object result
        /// back to the page type.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
