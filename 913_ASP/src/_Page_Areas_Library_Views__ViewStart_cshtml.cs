/*
 * Sets the shared layout for Razor views in the Library area. As a view-start page, its Execute
 * runs before each view in that folder tree, so those views render inside this layout unless they
 * set their own.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Linq.Expressions;
    using DrataZa;
    using System.Diagnostics.CodeAnalysis;
    using DrataZa.App_Code;
    using DrataZa.Models;
    
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        /// <summary>
        /// Casts the running HTTP application to global_asax, so the cast throws if the application
        /// is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {
             Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
