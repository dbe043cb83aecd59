namespace ASP {
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_3crliwt2 {
        
        private FastObjectFactory_app_web_3crliwt2() {
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
