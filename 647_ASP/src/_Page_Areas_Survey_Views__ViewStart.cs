namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    using System;
    using System.Data.Linq;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    
    
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {


#line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
namespace __ASP {
    using System;
    using System.Data.Linq;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    internal class FastObjectFactory_app_web_kwgqjgex
    {

        private FastObjectFactory_app_web_kwgqjgex()
        {
        }

        private static System.Object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }

    }
}
