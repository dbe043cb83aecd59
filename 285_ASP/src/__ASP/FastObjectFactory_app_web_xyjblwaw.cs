/*
 * Builds view-start page objects through a static factory method.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.WebPages;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.Profile;
using System.Web.Caching;
using System.Web.Mvc;

namespace __ASP { 
using ASP;

internal class FastObjectFactory_app_web_xyjblwaw { 
    /// <summary>
    /// Private, so the factory class itself is never instantiated.
    /// </summary>
    private FastObjectFactory_app_web_xyjblwaw() {
    }

    /// <summary>
    /// Each call returns a fresh page object made by its parameterless constructor.
    /// </summary>
    private static object Create_ASP__Page_Views__ViewStart_cshtml() {
        return new ASP._Page_Views__ViewStart_cshtml();
    }
}
}
