/*
 * Renders the border section of a theme editor as three labeled rows, one each for width, color
 * and style, inside nested containers whose class names are the hooks that client-side code can
 * select on. The page keeps no state of its own. Each row reads one property from the
 * BorderControlModel, wraps it in a new small model, and hands it to a separate partial view that
 * draws the actual input. Static markup goes out unchanged through WriteLiteral, while model and
 * resource values go through Write, so the order of calls in Execute is exactly the order of the
 * emitted HTML.
 */
namespace ASP {
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 8 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
    
    #line default
    #line hidden
    using Evsano.API;
    using A4Survey.Models;
    using Evsano.Resources;
    
    #line 2 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    using A4Survey.Models;
    
    #line 3 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
    
    #line default
    #line hidden
    
    public class _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderSpecificControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.BorderControlModel> {
        
        public _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderSpecificControl_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax; an explicit cast throws
        /// InvalidCastException if the application is any other type, so this property works only
        /// under that application class.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Emits the whole fragment in one pass. Every call appends to the same output, so moving a
        /// call moves its markup. A null Model fails with a NullReferenceException at the first
        /// Model.BorderWidth access, after the opening containers and the width label have already
        /// been written.
        /// </summary>
        public override void Execute() {
WriteLiteral("<div");

WriteLiteral(" class=\"v-borderControl\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"v-borderSettingsContainer\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container v-editPropertyContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left label\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 6 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
           // Write HTML-encodes the resource text, unlike the WriteLiteral calls around it, so
           // label text containing characters such as < or & shows as text and not as markup.
           Write(Resources.Labels.BorderWidth);

            
            #line default
            #line hidden
WriteLiteral(" (");

            
            #line 6 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
                                                                 // The maximum-size label goes in parentheses right
                                                                 // after the width label, so the heading reads as the
                                                                 // two resource strings joined, for example "Width
                                                                 // (Max)".
                                                                 Write(Resources.Labels.MaxBorderSize);

            
            #line default
            #line hidden
WriteLiteral(")\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 8 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
           // Html.Partial renders the width partial into an HTML string that Write does not encode
           // again. Its model gets the current width, the literal "border-width", an empty string
           // and the literal "px".
           Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_BorderWidthControl.cshtml", new BorderWidthControlModel(Model.BorderWidth, "border-width", "", "px"))); 

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container v-editPropertyContainer v-borderColorContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left label\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 13 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
           Write(Resources.Labels.BorderColor);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 16 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
           // Follows the width row's pattern with three arguments: the current color, the literal
           // "border-color" and an empty string. The partial, not this page, decides how the color
           // input is drawn.
           Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ColorPickerControl.cshtml", new ColorPickerControlModel(Model.BorderColor, "border-color", ""))); 

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container v-editPropertyContainer v-borderStyleContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left label\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 21 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
           Write(Resources.Labels.BorderStyle);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 24 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderSpecificControl.cshtml"
           // The style row passes the current BorderStyle, the literal "border-style" and an empty
           // string to the style partial, which builds the dropdown itself.
           Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_BorderStyleControl.cshtml", new BorderStyleControlModel(Model.BorderStyle, "border-style", ""))); 

            
            #line default
            #line hidden
// Closes the three row containers and both outer divs opened at the top. The tags balance only
// across the whole method, so any edit to an opening literal needs a matching edit here.
WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
