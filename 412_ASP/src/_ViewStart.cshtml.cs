/*
 * Sets the shared layout for Project-area views; as a view-start page, Execute runs before those
 * views render and assigns the layout path.
 */
namespace ASP;

using System.Dynamic;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.WebPages;
using System.Web.WebPages.Html;


public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

    /// <summary>
    /// Casts the current context's application object to global_asax, throwing InvalidCastException
    /// if it is another type.
    /// </summary>
    protected global_asax ApplicationInstance => ((global_asax)(((global::System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance));

    public override void Execute() {
        this.Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
    }
}
