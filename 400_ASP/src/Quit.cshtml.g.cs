namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Views_Respondent_Quit_cshtml()
        {
        }
        
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)Context.ApplicationInstance;
            }
        }
        
        public override void Execute()
        {
            Layout = null;
            WriteLiteral("\r\n\r\n");
        }
    }
}
