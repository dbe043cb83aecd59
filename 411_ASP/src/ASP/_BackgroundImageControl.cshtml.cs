namespace ASP {
    using System;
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
    
    #line 3 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_BackgroundImageControl.cshtml")]
    public class _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BackgroundImageControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.BackgroundImageControlModel> {
        public _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BackgroundImageControl_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            WriteLiteral("<div");

            WriteLiteral(" class=\"v-paddingControl\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"ui-control-container v-imageContainer\"");

            WriteLiteral(" data-item=\"buttonDefault\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"left label\"");

            WriteLiteral(">");

            
            #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                               Write(Labels.BackgroundImage);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n        <div");

            WriteLiteral(" class=\"field v-imageSelector\"");

            WriteLiteral(">\r\n            <input");

            WriteLiteral(" type=\"text\"");

            WriteLiteral(" data-name=\"ImageUrl\"");

            WriteLiteral(" class=\"imageSelector v-imageSelectorText withUpdate\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 391), Tuple.Create("\"", 411)
            
            #line 6 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
, Tuple.Create(Tuple.Create("", 399), Tuple.Create<System.Object, System.Int32>(Model.Image
            
            #line default
            #line hidden
            , 399), false)
            );

            WriteAttribute("title", Tuple.Create(" title=\"", 412), Tuple.Create("\"", 432)
            
            #line 6 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
, Tuple.Create(Tuple.Create("", 420), Tuple.Create<System.Object, System.Int32>(Model.Image
            
            #line default
            #line hidden
            , 420), false)
            );

            WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n\r\n");

            
            #line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
     if (Model.ShowPositionControls)
    {

            
            #line default
            #line hidden
            WriteLiteral("        <div");

            WriteLiteral(" class=\"v-imageSettings\"");

            WriteAttribute("style", Tuple.Create(" style=\"", 549), Tuple.Create("\"", 615)
            
            #line 11 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
, Tuple.Create(Tuple.Create("", 557), Tuple.Create("display:", 557), true)
            
            #line default
            #line hidden
            , Tuple.Create(Tuple.Create("", 565), Tuple.Create<System.Object, System.Int32>(Model.Image == string.Empty ? "none" : "block"
            
            #line default
            #line hidden
            , 565), false)
            , Tuple.Create(Tuple.Create("", 614), Tuple.Create(";", 614), true)
            );

            WriteLiteral(">\r\n            <div");

            WriteLiteral(" class=\"ui-control-container v-editPropertyContainer\"");

            WriteLiteral(">\r\n                <div");

            WriteLiteral(" class=\"left label\"");

            WriteLiteral(">\r\n");

            WriteLiteral("                    ");

            
            #line 14 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
               Write(Labels.Position);

            
            #line default
            #line hidden
            WriteLiteral("\r\n                </div>\r\n                <div");

            WriteLiteral(" class=\"field\"");

            WriteLiteral(">\r\n                    <select");

            WriteLiteral(" class=\"v-editDropdown v-positionDropdown\"");

            WriteLiteral(">\r\n                        <option");

            WriteLiteral(" value=\"left top\"");

            WriteLiteral(" ");

            
            #line 17 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                           Write(Model.ImagePosition == "left top" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 17 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                             Write(Labels.LeftTop);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"left center\"");

            WriteLiteral(" ");

            
            #line 18 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                             Write(Model.ImagePosition == "left center" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 18 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                                   Write(Labels.LeftCenter);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"left bottom\"");

            WriteLiteral(" ");

            
            #line 19 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                              Write(Model.ImagePosition == "left bottom" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 19 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                                      Write(Labels.LeftBottom);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"right top\"");

            WriteLiteral(" ");

            
            #line 20 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                            Write(Model.ImagePosition == "right top" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 20 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                                Write(Labels.RightTop);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"right center\"");

            WriteLiteral(" ");

            
            #line 21 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                              Write(Model.ImagePosition == "right center" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 21 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                                      Write(Labels.RightCenter);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"right bottom\"");

            WriteLiteral(" ");

            
            #line 22 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                               Write(Model.ImagePosition == "right bottom" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 22 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                                         Write(Labels.RightBottom);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"center top\"");

            WriteLiteral(" ");

            
            #line 23 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                              Write(Model.ImagePosition == "center top" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 23 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                                    Write(Labels.CenterTop);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"center center\"");

            WriteLiteral(" ");

            
            #line 24 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                Write(Model.ImagePosition == "center center" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 24 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                                        Write(Labels.CenterCenter);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"center bottom\"");

            WriteLiteral(" ");

            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                 Write(Model.ImagePosition == "center bottom" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                                           Write(Labels.CenterBottom);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                    </select>\r\n                    <input");

            WriteLiteral(" type=\"hidden\"");

            WriteLiteral(" class=\"v-fieldChanged\"");

            WriteLiteral(" value=\"\"");

            WriteLiteral(" />\r\n                    <input");

            WriteLiteral(" type=\"hidden\"");

            WriteLiteral(" class=\"v-cssProperty\"");

            WriteLiteral(" value=\"position\"");

            WriteLiteral(" />  \r\n                </div>\r\n            </div>\r\n\r\n            <div");

            WriteLiteral(" class=\"ui-control-container v-editPropertyContainer\"");

            WriteLiteral(">\r\n                <div");

            WriteLiteral(" class=\"left label\"");

            WriteLiteral(">\r\n");

            WriteLiteral("                    ");

            
            #line 31 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
               Write(Labels.Repeat);

            
            #line default
            #line hidden
            WriteLiteral("\r\n                </div>\r\n                <div");

            WriteLiteral(" class=\"field\"");

            WriteLiteral(">\r\n                    <select");

            WriteLiteral(" class=\"v-editDropdown v-repeatDropdown\"");

            WriteLiteral(">\r\n                        <option");

            WriteLiteral(" value=\"repeat\"");

            WriteLiteral(" ");

            
            #line 34 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                        Write(Model.ImageRepeat == "repeat" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 34 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                      Write(Labels.Yes);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"repeat-x\"");

            WriteLiteral(" ");

            
            #line 35 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                           Write(Model.ImageRepeat == "repeat-x" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 35 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                         Write(Labels.RepeatX);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"repeat-y\"");

            WriteLiteral(" ");

            
            #line 36 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                           Write(Model.ImageRepeat == "repeat-y" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 36 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                         Write(Labels.RepeatY);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                        <option");

            WriteLiteral(" value=\"no-repeat\"");

            WriteLiteral(" ");

            
            #line 37 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                            Write(Model.ImageRepeat == "no-repeat" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
            WriteLiteral(">");

            
            #line 37 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
                                                                                                          Write(Labels.NoRepeat);

            
            #line default
            #line hidden
            WriteLiteral("</option>\r\n                    </select>\r\n                    <input");

            WriteLiteral(" type=\"hidden\"");

            WriteLiteral(" class=\"v-fieldChanged\"");

            WriteLiteral(" value=\"\"");

            WriteLiteral(" />\r\n                    <input");

            WriteLiteral(" type=\"hidden\"");

            WriteLiteral(" class=\"v-cssProperty\"");

            WriteLiteral(" value=\"backgroundRepeat\"");

            WriteLiteral(" />  \r\n                </div>\r\n            </div>\r\n        </div>\r\n");

            
            #line 44 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BackgroundImageControl.cshtml"
    }

            
            #line default
            #line hidden
            WriteLiteral("</div>");

        }
    }
}
#pragma warning restore 1591
