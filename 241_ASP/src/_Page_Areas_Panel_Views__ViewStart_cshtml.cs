/*
 * MVC runs this view-start page before each view in the Panel area's Views folder, giving them a
 * default layout.
 */
namespace ASP {
    using System.Web.Mvc;
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // A view that sets Layout itself overrides this value, because this page runs before
            // the view.
            Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
