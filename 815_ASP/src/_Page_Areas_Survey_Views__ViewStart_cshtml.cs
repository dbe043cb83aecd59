/*
 * Points views under the Survey area at their shared layout page; the framework runs this start
 * page's Execute before rendering those views.
 */
namespace ASP
{
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;

    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Exposes the current request's application object, cast to the global_asax type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

        }
    }
}
