/*
 * Renders one theme-editor row that lets the user show or hide a single navigation button. Execute
 * first derives a position word from the navigation bar type and joins it with the button name
 * into klass, which then prefixes the id, name and label target of two radio inputs. Both radios
 * share one name, so they form a single group, and Model.Visible decides which of the two starts
 * checked. The outer div's data-container and each radio's data-class attribute carry position and
 * button name for use in the page's markup and scripts.
 */
#pragma warning disable 1591

namespace ASP
{
    using A4Survey.Models;
    using Evsano.API;
    using Evsano.Resources;
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.UI;
    
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_ButtonDisplayControl.cshtml"
    
    #line default
    #line hidden
    
    public partial class _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ButtonDisplayControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.ButtonDisplayControlModel>
    {
        public _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__ButtonDisplayControl_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax; a direct cast like this throws
        /// InvalidCastException if the running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_ButtonDisplayControl.cshtml"
  
    // Only NavigationBarTop gives "Top"; every other element type, not just a bottom bar, falls
    // through to "Bottom".
    string position = Model.NavigationBarType == Evsano.API.Enums.ThemeElementType.NavigationBarTop ? "Top" : "Bottom";
    // Example: a top bar with ButtonName "Next" gives klass "TopNext", and so ids "TopNextShow"
    // and "TopNextHide" and the shared name "TopNextVisibility"; the position prefix keeps the
    // same button's controls distinct when it appears on both bars.
    string klass = position + Model.ButtonName;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"ui-control-container navigationContainer\"");

WriteLiteral(" data-container=\"");


            
            #line 7 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_ButtonDisplayControl.cshtml"
           Write(position);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"left middleWidth label\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");


            
            #line 9 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_ButtonDisplayControl.cshtml"
   Write(Model.ControlLabel);

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"v-showNavigationButton\"");

WriteLiteral("><input");

// WriteAttribute assembles the attribute from parts: klass is flagged false and so written
// HTML-encoded, while the literal suffix "Show" is flagged true and written as is.
WriteAttribute("id", Tuple.Create(" id=\"", 487), Tuple.Create("\"", 509)
, Tuple.Create(Tuple.Create("", 492), Tuple.Create<System.Object, System.Int32>(klass
, 492), false), Tuple.Create(Tuple.Create("", 505), Tuple.Create("Show", 505), true));

// The same name is given to the Hide radio below, which is what makes the two inputs mutually
// exclusive.
WriteAttribute("name", Tuple.Create(" name=\"", 510), Tuple.Create("\"", 540)
, Tuple.Create(Tuple.Create("", 517), Tuple.Create<System.Object, System.Int32>(klass
, 517), false), Tuple.Create(Tuple.Create("", 530), Tuple.Create("Visibility", 530), true));

WriteLiteral(" data-class=\"navigation");


            
            #line 12 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_ButtonDisplayControl.cshtml"
                                                           Write(Model.ButtonName);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"show\"");

WriteLiteral(" ");


            
            #line 12 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_ButtonDisplayControl.cshtml"
                                                                                                      // A true Visible pre-selects this Show radio; the
                                                                                                      // Hide radio uses the negated test, so exactly one
                                                                                                      // of the pair starts checked.
                                                                                                      Write(Model.Visible ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

// The for value repeats the radio's id, so clicking the label text selects that radio.
WriteAttribute("for", Tuple.Create(" for=\"", 675), Tuple.Create("\"", 698)
, Tuple.Create(Tuple.Create("", 681), Tuple.Create<System.Object, System.Int32>(klass
, 681), false), Tuple.Create(Tuple.Create("", 694), Tuple.Create("Show", 694), true));

WriteLiteral(">");


            
            #line 12 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_ButtonDisplayControl.cshtml"
                                                                                                                                                                      // The label text comes from the resource strings
                                                                                                                                                                      // rather than a fixed word.
                                                                                                                                                                      Write(Resources.Labels.Show);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n        <span");

WriteLiteral(" class=\"v-showNavigationButton\"");

WriteLiteral("><input");

WriteAttribute("id", Tuple.Create(" id=\"", 790), Tuple.Create("\"", 812)
, Tuple.Create(Tuple.Create("", 795), Tuple.Create<System.Object, System.Int32>(klass
, 795), false), Tuple.Create(Tuple.Create("", 808), Tuple.Create("Hide", 808), true));

WriteAttribute("name", Tuple.Create(" name=\"", 813), Tuple.Create("\"", 843)
, Tuple.Create(Tuple.Create("", 820), Tuple.Create<System.Object, System.Int32>(klass
, 820), false), Tuple.Create(Tuple.Create("", 833), Tuple.Create("Visibility", 833), true));

WriteLiteral(" data-class=\"navigation");


            
            #line 13 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_ButtonDisplayControl.cshtml"
                                                           Write(Model.ButtonName);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"hide\"");

WriteLiteral(" ");


            
            #line 13 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_ButtonDisplayControl.cshtml"
                                                                                                      // Negation of the Show radio's test: with Visible
                                                                                                      // false only this Hide radio is pre-selected.
                                                                                                      Write(!Model.Visible ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteAttribute("for", Tuple.Create(" for=\"", 979), Tuple.Create("\"", 1002)
, Tuple.Create(Tuple.Create("", 985), Tuple.Create<System.Object, System.Int32>(klass
, 985), false), Tuple.Create(Tuple.Create("", 998), Tuple.Create("Hide", 998), true));

WriteLiteral(">");


            
            #line 13 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_ButtonDisplayControl.cshtml"
                                                                                                                                                                      Write(Resources.Labels.Hide);

            
            #line default
            #line hidden
// Closes the field div and the outer container opened at the top of Execute.
WriteLiteral("</label></span>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
