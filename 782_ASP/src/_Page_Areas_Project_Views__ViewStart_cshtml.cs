/*
 * Gives views in the Project area their default layout page, because MVC runs this view-start page
 * before rendering those views.
 */
namespace ASP
{
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
#line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
  
    // A view that assigns its own Layout afterwards overrides this path.
    Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
