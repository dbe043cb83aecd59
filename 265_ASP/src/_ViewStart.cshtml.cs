/*
 * Sets the default layout for views in the Project area before they render, and exposes the
 * running application object as the site's application class.
 */
namespace ASP
{
    /// <summary>
    /// _Page_Areas_Project_Views__ViewStart_cshtml
    /// </summary>
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        /// <summary>
        /// _Page_Areas_Project_Views__ViewStart_cshtml constructor
        /// </summary>
        public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }
        
        /// <summary>
        /// Gets the ApplicationInstance property.
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws InvalidCastException if the context's application
                // instance is not an ASP.global_asax.
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Executes the page.
        /// </summary>
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Project\Views\_ViewStart.cshtml"
 
    // The path begins with ~, so it resolves from the application root; views in the Project area
    // use this layout unless they set their own.
    Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
