#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Drawing.Drawing2D;
    using System.IO.Compression;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Helpers;
    using System.Web.WebPages;
    using A4Survey;
    using A4Survey.Models;
    using Evsano;
    
    #line 1 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_VerticalAlignControl.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_VerticalAlignControl.cshtml")]
    public partial class _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__VerticalAlignControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.VerticalAlignControlModel>
    {
        public _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__VerticalAlignControl_cshtml()
        {
        }
        
        #line hidden

        protected global_asax ApplicationInstance { get => (global_asax)this.Context.ApplicationInstance; }

        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"ui-control-container v-editPropertyContainer\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"left label\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 6 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_VerticalAlignControl.cshtml"
   Write(Resources.Labels.Vertical);

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" class=\"v-editDropdown v-verticalAlignDropdown\"");

WriteLiteral(">\r\n            <option");

WriteLiteral(" value=\"top\"");

WriteLiteral(" ");

            
            #line 9 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_VerticalAlignControl.cshtml"
                          Write(Model.Value == "top" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 9 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_VerticalAlignControl.cshtml"
                                                                                                       Write(Resources.Labels.Top);

            
            #line default
            #line hidden
WriteLiteral("</option>            \r\n            <option");

WriteLiteral(" value=\"middle\"");

WriteLiteral(" ");

            
            #line 10 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_VerticalAlignControl.cshtml"
                              Write(Model.Value == "middle" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 10 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_VerticalAlignControl.cshtml"
                                                                                                            Write(Resources.Labels.Center);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n            <option");

WriteLiteral(" value=\"bottom\"");

WriteLiteral(" ");

            
            #line 11 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_VerticalAlignControl.cshtml"
                               Write(Model.Value == "bottom" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 11 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_VerticalAlignControl.cshtml"
                                                                                                          Write(Resources.Labels.Bottom);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n        </select>\r\n        <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-fieldChanged\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />    \r\n        <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-cssProperty\"");

WriteLiteral(" value=\"verticalAlign\"");

WriteLiteral(" />  \r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
