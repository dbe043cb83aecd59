/*
 * Sets the default layout for views under the Project area's Views folder. MVC runs this start
 * page before each view in that folder, and the layout assigned here applies to any of those views
 * that does not set its own.
 */
namespace ASP {
    using System.Web.Routing;
    using System.Web.WebPages;
    using System.Web.SessionState;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;

    #line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden

    #line 4 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden

    #line 5 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden

    #line 2 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.WebPages.Html;
    
    #line default
    #line hidden

    using System.Web;

    /// <summary>
    /// Derives from ViewStartPage, so its Layout value becomes the default for the views that
    /// follow it.
    /// </summary>
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
#line hidden

        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes no output and only assigns the layout.
        /// </summary>
        public override void Execute() {

        
        #line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
  
    // The "~" prefix resolves against the application root, and rendering a view that uses this
    // layout fails if the file is not at that path.
    Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

        
        #line default
        #line hidden
        }
    }
}
