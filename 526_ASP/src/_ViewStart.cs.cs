/*
 * Points views of the Panel area at one shared layout page, and Execute only assigns that Layout
 * path.
 */
namespace ASP
{
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application to global_asax, so any other application type throws an
        /// invalid cast exception.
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
            Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
