/*
 * Holds a factory that builds the Portal area's view-start page with a direct constructor call and
 * hands it back typed as object.
 */
namespace __ASP {
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.HtmlControls;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.WebPages;
using System.Web.WebPages.Html;


/// <summary>
/// FastObjectFactory_app_web_4eajy4ie class.
/// This class provides methods to create objects quickly without using Reflection.
/// </summary>
internal class FastObjectFactory_app_web_4eajy4ie
{
    /// <summary>
    /// Each call yields a fresh page instance; when executed, that page points Layout at the shared
    /// layout file.
    /// </summary>
    private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml() { return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml(); }

    /// <summary>
    /// The private constructor blocks instantiation, leaving the static creation method as the
    /// class's only use.
    /// </summary>
    private FastObjectFactory_app_web_4eajy4ie() { }
}
}
