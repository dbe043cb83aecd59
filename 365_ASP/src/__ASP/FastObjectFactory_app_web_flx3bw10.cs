/*
 * Holds a static factory method that builds the Quit page through its parameterless constructor.
 * The private constructor keeps outside code from creating instances of the holder class itself.
 */
namespace __ASP
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    internal class FastObjectFactory_app_web_flx3bw10
    {
        
        private FastObjectFactory_app_web_flx3bw10()
        {
        }
        
        private static object Create_ASP__Page_Views_Respondent_Quit_cshtml()
        {
            // Each call returns a new page object, so no page state is shared between requests.
            return new ASP._Page_Views_Respondent_Quit_cshtml();
        }
    }
}
