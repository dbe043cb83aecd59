/*
 * Makes the Survey area's views render inside a shared layout: when the view engine runs this
 * start page, Execute sets the layout path those views then use.
 */
namespace ASP
{
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                global::System.Web.HttpApplication appInstance = this.Context.ApplicationInstance;
                // The application object is tried as a TemplateControl first, but both branches
                // cast the same instance to global_asax.
                global::System.Web.UI.TemplateControl tmplControl = appInstance as global::System.Web.UI.TemplateControl;
                if (tmplControl != null)
                {
                    return ((global_asax)(tmplControl));
                }
                else
                {
                    return ((global_asax)(appInstance));
                }
            }
        }
        public override void Execute()
        {
            this.Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
 
        }
    }
}
