namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {
            Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
