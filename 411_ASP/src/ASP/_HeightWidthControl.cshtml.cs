namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey.Models;
    
    #line 3 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_HeightWidthControl.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_HeightWidthControl.cshtml")]
    public class _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__HeightWidthControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.HeightWidthControlModel> {
        public _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__HeightWidthControl_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_HeightWidthControl.cshtml"
Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_DimensionControl.cshtml", new DimensionControlModel(Model.Width, "width", Labels.Width, Model.WidthInPrc ? "%" : "px"))); 

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 6 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_HeightWidthControl.cshtml"
Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_DimensionControl.cshtml", new DimensionControlModel(Model.Height, "height", Labels.Height, Model.HeightInPrc ? "%" : "px"))); 

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
