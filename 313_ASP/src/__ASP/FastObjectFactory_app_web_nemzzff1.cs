/*
 * Holds static methods that each build one Diagnostics shared view page, the header or the layout,
 * and return it typed as object; the private constructor means the class is used only through
 * these methods.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.SessionState;
using System.Security.Principal;

namespace __ASP
{
    internal class FastObjectFactory_app_web_nemzzff1
    {
        private FastObjectFactory_app_web_nemzzff1()
        {
        }
        /// <summary>
        /// Returns a new page object on each call with nothing cached, so every caller gets its own
        /// instance.
        /// </summary>
        static object Create_ASP__Page_Areas_Diagnostics_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_Diagnostics_Views_Shared__MainHeader_cshtml();
        }
        static object Create_ASP__Page_Areas_Diagnostics_Views_Shared__Layout_cshtml()
        {
            return new ASP._Page_Areas_Diagnostics_Views_Shared__Layout_cshtml();
        }
    }
}
