/*
 * Sets the default layout for views in the Portal area. The view-start page's Execute assigns the
 * site's shared _Layout.cshtml as Layout, and MVC runs this page before each view in that folder
 * tree. A factory class in a second namespace holds a static method that builds the page.
 */
namespace ASP
{
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Routing;
    
    #line 1 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using TORTENEX.WebSiteUtilities;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using Recensione.GestioneFondiEmergenza._2024.Entities;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using Recensione.GestioneFondiEmergenza._2024.FormattingHelpers;
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// As a ViewStartPage, this runs ahead of the area's views, so the Layout it sets becomes their
    /// default unless a view assigns its own.
    /// </summary>
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes no output; its only effect is the Layout assignment.
        /// </summary>
        public override void Execute()
        {
            
            #line 1 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
  
                                                                    // The "~" path resolves from the site root, not the
                                                                    // Portal area, so area views share the root shared
                                                                    // layout.
                                                                    Layout = "~/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden

        }
    }
}
namespace __ASP
{
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Routing;

    #line 1 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
using TORTENEX.WebSiteUtilities;

#line default
#line hidden

#line 2 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
using Recensione.GestioneFondiEmergenza._2024.Entities;

#line default
#line hidden

#line 3 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
using Recensione.GestioneFondiEmergenza._2024.FormattingHelpers;

#line default
#line hidden
    
    internal class FastObjectFactory_app_web_4yajypd1
    {
        /// <summary>
        /// A private constructor leaves no way to create instances; the class is used only through
        /// its static member.
        /// </summary>
        private FastObjectFactory_app_web_4yajypd1()
        {
        }

        /// <summary>
        /// Each call returns a new page built with its parameterless constructor.
        /// </summary>
        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
