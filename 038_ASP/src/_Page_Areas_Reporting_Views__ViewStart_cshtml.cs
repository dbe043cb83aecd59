/*
 * Sets the shared layout for the Reporting views by assigning a layout path in Execute, which MVC
 * runs before each view under this view-start page renders.
 */
namespace ASP {
    using System.Data.Common;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Net.Mail;
    using System.Security.Cryptography;
    using System.Web.Routing;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;

using System.Net.Http;
using System.Web.Optimization;
using AutoMailer;
using AutoMailer.Areas.Reporting.Models;
using AutoMailer.Models;
using System.Data.SqlClient;

public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax; a direct cast like this throws
        /// InvalidCastException if the instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The "~" makes the path app-relative; a view can still replace this value by setting
            // its own Layout.
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
