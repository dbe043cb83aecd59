/*
 * Renders the preview markup for a language selector as an outer div holding three spans: a label,
 * a row of language links and a dropdown select. All three spans are always written, and each
 * one's inline display style alone decides whether it shows. The same Model.Languages list fills
 * both the links and the dropdown options. Model.DefaultLanguage marks the current language in
 * each: as plain text among the links, and as the option given extra text in the select. Execute
 * writes everything in document order through WriteLiteral, WriteAttribute and Write.
 */
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    using TelvoTia;
    using A4Survey.Helpers;
    using A4Survey.Models;
    
    
    ///<summary>
    ///_Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__LanguageSelectorControl_cshtml
    ///</summary>
    public class _Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__LanguageSelectorControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.LanguageSeletorControlModel> {
        public _Page_Areas_Home_Views_Shared_ThemeEditor_PreviewControls__LanguageSelectorControl_cshtml() {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, so reading this throws
        /// InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// The calls run in the order of the HTML they produce, so moving a call moves its element
        /// or breaks the nesting of the tags that are opened and closed around it.
        /// </summary>
        public override void Execute() {
            
WriteLiteral("<div");

            
            #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
// The id joins a fixed prefix with Model.Position, so a Position of 1 gives
// id="LanguageSelector1". The false flag marks the value as not literal, so it is HTML-encoded.
WriteAttribute("id", Tuple.Create(" id=\"", 113), Tuple.Create("\"", 154)
            
            #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
, Tuple.Create(Tuple.Create("", 118), Tuple.Create<System.Object, System.Int32>("LanguageSelector" + Model.Position
            
            #line default
            #line hidden
, 118), false)
);

            
            #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
// The class is a fixed "languageSelector" plus a position-specific class, so a Position of 1
// yields class="languageSelector languageSelector1".
WriteAttribute("class", Tuple.Create(" class=\"", 155), Tuple.Create("\"", 216)
            , Tuple.Create(Tuple.Create("", 163), Tuple.Create("languageSelector", 163), true)
            
            #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
, Tuple.Create(Tuple.Create(" ", 179), Tuple.Create<System.Object, System.Int32>("languageSelector" + Model.Position
            
            #line default
            #line hidden
, 180), false)
);

            
            #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
// The style combines display, chosen by LanguageSelectorVisible, with full width and text-align
// taken from HorizontalPosition. A visible selector with "center" gives "display:block;
// width:100%; text-align:center;".
WriteAttribute("style", Tuple.Create(" style=\"", 217), Tuple.Create("\"", 344)
            , Tuple.Create(Tuple.Create("", 225), Tuple.Create<System.Object, System.Int32>(Model.LanguageSelectorVisible ? "display:block;" : "display:none;"
            
            #line default
            #line hidden
, 225), false)
            , Tuple.Create(Tuple.Create(" ", 294), Tuple.Create("width:100%;", 295), true)
            , Tuple.Create(Tuple.Create(" ", 306), Tuple.Create("text-align:", 307), true)
            
            #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
, Tuple.Create(Tuple.Create("", 318), Tuple.Create<System.Object, System.Int32>(Model.HorizontalPosition
            
            #line default
            #line hidden
, 318), false)
            , Tuple.Create(Tuple.Create("", 343), Tuple.Create(";", 343), true)
);

WriteLiteral(">\r\n    <span");

WriteLiteral(" id=\"LanguageSelectorLabel\"");

WriteLiteral(" class=\"v-languageSelectorLabel\"");

            
            #line 5 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
// The label span shows inline only when LanguageSelectorLabelVisible is true. Otherwise it is
// still written but hidden with display:none.
WriteAttribute("style", Tuple.Create(" style=\"", 416), Tuple.Create("\"", 499)
            
            #line 5 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
, Tuple.Create(Tuple.Create("", 424), Tuple.Create<System.Object, System.Int32>(Model.LanguageSelectorLabelVisible ? "display:inline;" : "display:none;"
            
            #line default
            #line hidden
, 424), false)
);

WriteLiteral(">");

            
            #line 5 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
      // The label text goes through Write, which HTML-encodes a plain string before output.
      Write(Model.LanguageSelectorLabel);

#line default
#line hidden
WriteLiteral("</span>\r\n    <span");

WriteLiteral(" id=\"LanguageSelectorHyperlink\"");

WriteLiteral(" class=\"v-languageSelectorType hyperlink\"");

            
            #line 6 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
// The link row has its own visibility flag, separate from the dropdown's. Both can show, or both
// can be hidden, at the same time.
WriteAttribute("style", Tuple.Create(" style=\"", 621), Tuple.Create("\"", 708)
            
            #line 6 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
, Tuple.Create(Tuple.Create("", 629), Tuple.Create<System.Object, System.Int32>(Model.LanguageSelectorHyperlinkVisible ? "display:inline;" : "display:none;"
            
            #line default
            #line hidden
, 629), false)
);

WriteLiteral(">\r\n");

            
            #line 7 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
        // The loop reads Languages by index and calls Count() on every pass, so the list must
        // support an indexer. An empty list leaves the link span with no items.
        for (var i = 0; i < Model.Languages.Count(); i++)
        {
            var language = Model.Languages[i];
            // The label is looked up once per language and reused by whichever branch below writes
            // it.
            var languageLabel = LanguageHelpers.GetLanguageLabel(language);

#line default
#line hidden
WriteLiteral("            <span");

WriteLiteral(" class=\"language-selector-item\"");

WriteLiteral(">\r\n");

            
            #line 12 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
                // Only the entry equal to DefaultLanguage is written as bare text. Every other
                // language becomes an anchor.
                if (language == Model.DefaultLanguage)
                {
                    
            
            #line default
            #line hidden
            
            #line 13 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
               Write(languageLabel);

            
            #line default
            #line hidden
            
            #line 13 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
                                  
                }
                else
                {

#line default
#line hidden
// The anchors point at "#", so a click by itself does not leave the page.
WriteLiteral("                    <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 16 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
                                 Write(languageLabel);

#line default
#line hidden
WriteLiteral("</a>\r\n");

            
            #line 17 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
                }

#line default
#line hidden
WriteLiteral("            </span>\r\n");

            
            #line 19 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
        }

#line default
#line hidden
WriteLiteral("    </span>\r\n    <span");

WriteLiteral(" id=\"LanguageSelectorDropdown\"");

WriteLiteral(" class=\"v-languageSelectorType dropdown\"");

            
            #line 21 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
WriteAttribute("style", Tuple.Create(" style=\"", 1332), Tuple.Create("\"", 1418)
            
            #line 21 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
, Tuple.Create(Tuple.Create("", 1340), Tuple.Create<System.Object, System.Int32>(Model.LanguageSelectorDropdownVisible ? "display:inline;" : "display:none;"
            
            #line default
            #line hidden
, 1340), false)
);

WriteLiteral(">\r\n        <select");

WriteLiteral(" id=\"LanguageSelectorDropdownSelect\"");

WriteLiteral(">\r\n");

            
            #line 23 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
            // The dropdown walks the same Languages list with foreach, so its options come out in
            // the same order as the links.
            foreach (var lang in Model.Languages)
            {

#line default
#line hidden
WriteLiteral("            <option");

// The option value is the raw language value, encoded because its flag is false.
WriteAttribute("value", Tuple.Create(" value=\"", 1569), Tuple.Create("\"", 1586)
            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
                                          , Tuple.Create(Tuple.Create("", 1577), Tuple.Create<System.Object, System.Int32>(lang
            
            #line default
            #line hidden
, 1577), false)
);

WriteLiteral(" ");

            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
                                                    // Only the option equal to DefaultLanguage gets the
                                                    // extra text. Every other option gets an empty
                                                    // string.
                                                    Write(lang == Model.DefaultLanguage ? "selected=\"selected\"" : string.Empty);

#line default
#line hidden
WriteLiteral(">");

            
            #line 25 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
                                                                                                                                        // The option text uses the same helper as the link
                                                                                                                                        // row, so both views show identical labels.
                                                                                                                                        Write(LanguageHelpers.GetLanguageLabel(lang));

#line default
#line hidden
WriteLiteral("</option>\r\n");

            
            #line 26 "..\..\Areas\Home\Views\Shared\ThemeEditor\PreviewControls\_LanguageSelectorControl.cshtml"
            }

#line default
#line hidden
// Closes, in reverse order of opening, the select, the dropdown span and the outer div opened at
// the top of Execute.
WriteLiteral("        </select>\r\n    </span>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
