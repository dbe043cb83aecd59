#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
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
    
    #line 1 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml")]
    public partial class _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__PaddingControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.PaddingControlModel>
    {
        public _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__PaddingControl_cshtml()
        {
        }
        
        #line hidden

        protected global_asax ApplicationInstance { get => (global_asax)this.Context.ApplicationInstance; }

        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"v-paddingControl\"");

WriteLiteral(">\r\n    ");

WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteAttribute("style", Tuple.Create(" style=\"", 1473), Tuple.Create("\"", 1517)
, Tuple.Create(Tuple.Create("", 1481), Tuple.Create("display:", 1481), true)
, Tuple.Create(Tuple.Create("", 1489), Tuple.Create<System.Object, System.Int32>(Model.PaddingHeaderDisplay
, 1489), false)
, Tuple.Create(Tuple.Create("", 1516), Tuple.Create(";", 1516), true)
);

WriteLiteral("> \r\n        <div");

WriteLiteral(" class=\"left label\"");

WriteLiteral(">\r\n            &nbsp;\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <section>\r\n                <div");

WriteLiteral(" class=\"floatLeft marginRight\"");

WriteLiteral(" style=\"width:100px;\"");

WriteLiteral(">\r\n                    <label");

WriteAttribute("for", Tuple.Create(" for=\"", 1744), Tuple.Create("\"", 1768)
, Tuple.Create(Tuple.Create("", 1750), Tuple.Create<System.Object, System.Int32>(Model.PaddingSide
, 1750), false)
);

WriteLiteral(" class=\"block\"");

WriteLiteral(">");

            
            #line 10 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml"
                                                  Write(Resources.Labels.Top);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"floatLeft marginRight\"");

WriteLiteral(" style=\"width:100px;\"");

WriteLiteral(">\r\n                    <label");

WriteAttribute("for", Tuple.Create(" for=\"", 1939), Tuple.Create("\"", 1963)
, Tuple.Create(Tuple.Create("", 1945), Tuple.Create<System.Object, System.Int32>(Model.PaddingSide
, 1945), false)
);

WriteLiteral(" class=\"block\"");

WriteLiteral(">");

            
            #line 13 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml"
                                                   Write(Resources.Labels.Right);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"floatLeft marginRight\"");

WriteLiteral(" style=\"width:100px;\"");

WriteLiteral(">\r\n                    <label");

WriteAttribute("for", Tuple.Create(" for=\"", 2136), Tuple.Create("\"", 2160)
, Tuple.Create(Tuple.Create("", 2142), Tuple.Create<System.Object, System.Int32>(Model.PaddingSide
, 2142), false)
);

WriteLiteral(" class=\"block\"");

WriteLiteral(">");

            
            #line 16 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml"
                                                    Write(Resources.Labels.Bottom);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"floatLeft\"");

WriteLiteral(" style=\"width:100px;\"");

WriteLiteral(">\r\n                    <label");

WriteAttribute("for", Tuple.Create(" for=\"", 2322), Tuple.Create("\"", 2346)
, Tuple.Create(Tuple.Create("", 2328), Tuple.Create<System.Object, System.Int32>(Model.PaddingSide
, 2328), false)
);

WriteLiteral(" class=\"block\"");

WriteLiteral(">");

            
            #line 19 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml"
                                                  Write(Resources.Labels.Left);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                </div>\r\n            </section>\r\n        </div>\r\n    </" +
"div>\r\n    ");

WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"v-paddingSettingsContainer\"");

WriteAttribute("style", Tuple.Create(" style=\"", 2964), Tuple.Create("\"", 3007)
, Tuple.Create(Tuple.Create("", 2972), Tuple.Create("display:", 2972), true)
, Tuple.Create(Tuple.Create("", 2980), Tuple.Create<System.Object, System.Int32>(Model.PaddingWidthDisplay
, 2980), false)
, Tuple.Create(Tuple.Create("", 3006), Tuple.Create(";", 3006), true)
);

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container v-editPropertyContainer v-paddingContainer v-moduleE" +
"xcluded\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left label\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 32 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml"
           Write(Resources.Labels.PaddingWidth);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <section>\r\n                    <div");

WriteLiteral(" class=\"floatLeft marginRight\"");

WriteLiteral(" style=\"width:100px;\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 36 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml"
                   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_WidthControl.cshtml", new WidthControlModel(Model.PaddingTopWidth, 
                                "padding-top", "", "px")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"floatLeft marginRight\"");

WriteLiteral(" style=\"width:100px;\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 40 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml"
                   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_WidthControl.cshtml", new WidthControlModel(Model.PaddingRightWidth, 
                                "padding-right", "", "px")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"floatLeft marginRight\"");

WriteLiteral(" style=\"width:100px;\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 44 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml"
                   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_WidthControl.cshtml", new WidthControlModel(Model.PaddingBottomWidth, 
                                "padding-bottom", "", "px")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"floatLeft marginRight\"");

WriteLiteral(" style=\"width:100px;\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 48 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml"
                   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_WidthControl.cshtml", new WidthControlModel(Model.PaddingLeftWidth, 
                                "padding-left", "", "px")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"floatLeft\"");

WriteLiteral(" style=\"width:45px;\"");

WriteLiteral(">\r\n                        <label><input");

WriteLiteral(" type=\"checkbox\"");

WriteAttribute("name", Tuple.Create(" name=\"", 4539), Tuple.Create("\"", 4567)
, Tuple.Create(Tuple.Create("", 4546), Tuple.Create<System.Object, System.Int32>(Resources.Labels.All
, 4546), false)
);

WriteLiteral(" class=\"v-paddingWidth-all\"");

WriteAttribute("checked", Tuple.Create(" checked=\"", 4595), Tuple.Create("\"", 4622)
, Tuple.Create(Tuple.Create("", 4605), Tuple.Create<System.Object, System.Int32>(Model.PaddingAll
, 4605), false)
);

WriteLiteral(" />");

            
            #line 52 "~/Areas/Home/Views/Shared/ThemeEditor/Controls/_PaddingControl.cshtml"
                                                                                                                                     Write(Resources.Labels.All);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                    </div>\r\n                </section>\r\n            </div" +
">\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
