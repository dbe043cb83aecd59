/*
 * Sets the shared layout path in Execute, so views run after this start page render inside that
 * layout.
 */
using ASP;
using System.Web;
using System.Web.WebPages;

namespace ASP
{
public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
{
    protected global_asax ApplicationInstance
    {
        get
        {
            // The cast throws InvalidCastException unless the running application object is a
            // global_asax.
            return (global_asax)Context.ApplicationInstance;
        }
    }
    public override void Execute()
    {

    Layout = "~/Views/Shared/_Layout.cshtml";

    }
}
}
