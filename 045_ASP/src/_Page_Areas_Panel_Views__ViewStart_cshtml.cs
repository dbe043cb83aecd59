/*
 * Runs before the Razor views in the Panel area and sets the shared layout they render inside,
 * unless a view sets its own Layout.
 */
namespace ASP
{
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

    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax, which throws InvalidCastException
        /// if it is another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
	Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}

#pragma warning restore 1591
