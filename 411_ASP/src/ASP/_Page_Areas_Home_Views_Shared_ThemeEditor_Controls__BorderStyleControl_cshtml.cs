/*
 * Renders a labeled dropdown for choosing a border style, followed by two hidden inputs, all
 * driven by a BorderStyleControlModel. The select lists a Default entry with an empty value and
 * then nine named styles. It marks as selected whichever option's value string equals Model.Value.
 * One hidden input carries Model.CssProperty in its value attribute, and the other, with class
 * v-fieldChanged, is emitted without a value, so both act as data slots that client-side code
 * finds by class. Execute writes everything in document order and keeps nothing between calls.
 */
namespace ASP {
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
    using System;
    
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
    
    #line 8 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
    
    #line default
    #line hidden
    using Evsano.API;
    using A4Survey.Models;
    using Evsano.Resources;
    
    #line 2 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    using A4Survey.Models;
    
    #line 3 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
    
    #line default
    #line hidden
    
    public class _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderStyleControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.BorderStyleControlModel> {
        
        public _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__BorderStyleControl_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax; the explicit cast throws
        /// InvalidCastException under any other application type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Model must be non-null, because Label, Value and CssProperty are read directly. A null
        /// model throws at Model.Label after the opening container markup has already been written.
        /// </summary>
        public override void Execute() {
WriteLiteral("<div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"left label\"");

WriteLiteral("><span>");

            
            #line 7 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
               // Write HTML-encodes Label, so it appears as plain text inside the span even if it
               // contains markup characters.
               Write(Model.Label);

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"control v-borderStyleContainer v-editPropertyContainer\"");

WriteLiteral(">\r\n            <select");

// The select has only a class and no name or id, and neither hidden input below has a name. Under
// HTML form rules, controls without a name are not submitted, so these values reach the server
// only through script that reads them by class.
WriteLiteral(" class=\"v-editDropdown\"");

WriteLiteral(">\r\n                <option");

// The Default option's value is the empty string, so reading the select while it is chosen yields
// "" and not a style name.
WriteLiteral(" value=\"\"");

WriteLiteral(" ");

            
            #line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                              // String == is an ordinal, case-sensitive comparison, so only an
                              // exact "" selects this option. A null Value does not match here.
                              Write(Model.Value == "" ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                                                                                                                  // The visible option text comes from resource labels
                                                                                                                                  // while the value attribute stays a fixed literal,
                                                                                                                                  // so localizing the labels does not change the
                                                                                                                                  // values read back from the select.
                                                                                                                                  Write(Resources.Labels.Default);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"None\"");

WriteLiteral(" ");

            
            #line 10 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                               // Each option repeats the same test against its own literal. For
                               // example, a Value of "Dashed" marks only the third option, while
                               // "dashed" or " Dashed" marks none.
                               Write(Model.Value == "None" ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 10 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                                                                                                               Write(Resources.Labels.None);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"Dashed\"");

WriteLiteral(" ");

            
            #line 11 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                 Write(Model.Value == "Dashed" ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 11 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                                                                                                                         Write(Resources.Labels.Dashed);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"Dotted\"");

WriteLiteral(" ");

            
            #line 12 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                 Write(Model.Value == "Dotted" ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 12 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                                                                                                                         Write(Resources.Labels.Dotted);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"Double\"");

WriteLiteral(" ");

            
            #line 13 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                 Write(Model.Value == "Double" ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 13 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                                                                                                                         Write(Resources.Labels.Double);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"Groove\"");

WriteLiteral(" ");

            
            #line 14 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                 Write(Model.Value == "Groove" ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 14 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                                                                                                                         Write(Resources.Labels.Groove);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"Inset\"");

WriteLiteral(" ");

            
            #line 15 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                Write(Model.Value == "Inset" ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 15 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                                                                                                                       Write(Resources.Labels.Inset);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"Outset\"");

WriteLiteral(" ");

            
            #line 16 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                 Write(Model.Value == "Outset" ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 16 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                                                                                                                        Write(Resources.Labels.Outset);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"Ridge\"");

WriteLiteral(" ");

            
            #line 17 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                Write(Model.Value == "Ridge" ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 17 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                                                                                                                       Write(Resources.Labels.Ridge);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                <option");

WriteLiteral(" value=\"Solid\"");

WriteLiteral(" ");

            
            #line 18 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                // Solid is the last of the ten tests, and the literals are
                                // distinct, so at most one option is marked. When none matches,
                                // for instance with a null Value or "solid", no option carries the
                                // attribute, and the browser shows the first option, Default, as
                                // selected.
                                Write(Model.Value == "Solid" ? "selected=\"selected\"" : String.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 18 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
                                                                                                                                       Write(Resources.Labels.Solid);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n            </select>\r\n            <input");

WriteLiteral(" type=\"hidden\"");

// This hidden input has no value attribute, so it starts empty until something else sets it.
WriteLiteral(" class=\"v-fieldChanged\"");

WriteLiteral(" />\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-cssProperty\"");

// WriteAttribute writes value="…" with CssProperty attribute-encoded. When CssProperty is null,
// the whole value attribute is left out instead of being written empty, so script reading the
// input gets an empty value either way.
WriteAttribute("value", Tuple.Create(" value=\"", 1826), Tuple.Create("\"", 1852)
            
            #line 20 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_BorderStyleControl.cshtml"
, Tuple.Create(Tuple.Create("", 1834), Tuple.Create<System.Object, System.Int32>(Model.CssProperty
            
            #line default
            #line hidden
, 1834), false)
);

// Closes the control wrapper, the field div and the outer container opened at the start of
// Execute.
WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
