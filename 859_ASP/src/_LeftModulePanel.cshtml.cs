/*
 * Renders the left panel of a theme editor for a TemplateEditorModel. It emits a title holding a
 * localized caption and the model's theme name, then four headed lists of selectable items, then
 * an editor zone. Each list entry is an li with class v-selectItem and a fixed data-value key, and
 * its visible text comes from Resources.Labels. The editor zone is filled by rendering
 * _EditorBasicPanel.cshtml with the same model. Everything happens in one pass of Execute, and the
 * output order matches the order of the calls.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using A4Survey.Models;

    #line 1 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
    /// <summary>
    /// A strongly typed MVC view: Model is a TemplateEditorModel, and Html, Context and the Write
    /// helpers come from WebViewPage.
    /// </summary>
    public class _Page_Areas_Home_Views_Shared_ThemeEditor__LeftModulePanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.TemplateEditorModel>
    {
        /// <summary>
        /// Gives the running HttpApplication typed as global_asax. The cast is a plain reference
        /// cast, so it throws InvalidCastException if the application instance is of any other
        /// type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Builds the whole panel by calling WriteLiteral for fixed markup and Write for dynamic
        /// values, in document order. Each tag opened in one literal is closed in a later one, so
        /// the calls cannot be reordered or dropped one at a time without breaking the HTML
        /// nesting.
        /// </summary>
        public override void Execute()
        {

// The outer div opened here stays open until the final literal. Its id LeftPane and the class
// names are the only hooks this markup exposes to styling or script.
WriteLiteral("<div id=\"LeftPane\" class=\"left-panel leftPanel v-leftPanel\">\r\n    <div class=\"title\">");

#line 5 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                  // Write HTML-encodes its argument, so the localized caption is emitted as text
                  // and not as markup.
                  Write(Resources.Labels.CustomizeModuleAppearance);

#line default
#line hidden

WriteLiteral(" <label>");

#line 5 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                  // Reads ThemeName from the model, so a null Model
                                                                  // throws NullReferenceException here, before any
                                                                  // item list is written. The value is encoded like
                                                                  // the caption, so a theme name containing angle
                                                                  // brackets shows as literal text.
                                                                  Write(Model.ThemeName);

#line default
#line hidden

// Closes the title and opens the content area, the items-list container and its inner div. It also
// opens the first h3 heading, which the next Write fills in.
WriteLiteral("</label></div>\r\n    <div class=\"left-content leftContent \">\r\n        <div id=\"items-list\"" +
" class=\"items-list\">\r\n            <div class=\"inner\">\r\n                <h3>");

#line 8 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
               Write(Resources.Labels.EditPageSetup);

#line default
#line hidden

// The first entry also carries the class inEdit, and no other entry does. That marks the layout
// item as the starting selection when the panel is first rendered.
WriteLiteral("</h3>\r\n                <ul>\r\n                    <li class=\"v-selectItem" +
" inEdit\"");

// The class and the data-value attribute are written as two separate literals, so an edit to one
// attribute leaves the other untouched. The data-value key is what tells entries apart in the
// markup, while the visible text is localized and can differ between cultures.
WriteLiteral(" data-value=\"layout\">");

#line 10 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                               Write(Resources.Labels.Layout);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"pageBackground\">");

#line 11 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                          Write(Resources.Labels.Background);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"questionBackground\">");

#line 12 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                                  Write(Resources.Labels.Question);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"frameLeft\">");

#line 13 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                        Write(Resources.Labels.LeftFrame);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"frameTop\">");

#line 14 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                       Write(Resources.Labels.TopFrame);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"frameRight\">");

#line 15 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                         Write(Resources.Labels.RightFrame);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"frameBottom\">");

#line 16 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                           Write(Resources.Labels.BottomFrame);

#line default
#line hidden

// Closes the page-setup list and starts the navigation group, which follows the same pattern: a
// heading, then entries with a fixed data-value key and a localized label.
WriteLiteral("</li>\r\n                </ul>\r\n\r\n                <h3>");

#line 19 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
               Write(Resources.Labels.NavigationItems);

#line default
#line hidden

WriteLiteral("</h3>\r\n                <ul>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"navigationBarTop\">");

#line 21 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                              Write(Resources.Labels.NavigationBarTop);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"navigationBarBottom\">");

#line 22 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                                 Write(Resources.Labels.NavigationBarBottom);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"progressBar\">");

#line 23 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                       Write(Resources.Labels.EditProgressBar);

#line default
#line hidden

// Starts the control-items group, which lists input, text box, drop-down, radio and check box,
// grid and separator entries.
WriteLiteral("</li>\r\n                </ul>\r\n\r\n                <h3>");

#line 26 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
               Write(Resources.Labels.ControlItems);

#line default
#line hidden

WriteLiteral("</h3>\r\n                <ul>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"editBox\">");

#line 28 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                               Write(Resources.Labels.Input);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"textArea\">");

#line 29 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                               Write(Resources.Labels.TextBox);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"dropDown\">");

#line 30 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                 Write(Resources.Labels.EditDropDown);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"radioCheckBox\">");

#line 31 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                     // This entry is the only one built from two labels.
                                                                                     // The radio-button label, a literal slash and the
                                                                                     // check-box label make up one item that shares the
                                                                                     // single key radioCheckBox.
                                                                                     Write(Resources.Labels.EditRadioButton);

#line default
#line hidden

WriteLiteral(" / ");

#line 31 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                                                              Write(Resources.Labels.EditCheckBox);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"grid\">");

#line 32 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                            Write(Resources.Labels.EditGrid);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"separator\">");

#line 33 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                   Write(Resources.Labels.Separator);

#line default
#line hidden

// Starts the text-format group, which is the longest list, with eight entries running from
// errorMessage to allTextFont.
WriteLiteral("</li>\r\n                </ul>\r\n\r\n                <h3>");

#line 36 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
               Write(Resources.Labels.TextFormat);

#line default
#line hidden

WriteLiteral("</h3>\r\n                <ul>\r\n                    <li class=\"v-selectItem" +
"\"");

WriteLiteral(" data-value=\"errorMessage\">");

#line 38 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                      Write(Resources.Labels.EditErrorMessage);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"messageText\">");

#line 39 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                 Write(Resources.Labels.Message);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

// The key questionName is paired with the Alias label and questionText with LongLabel. The keys
// and the captions therefore do not share names, so a search by one will not find the other.
WriteLiteral(" data-value=\"questionName\">");

#line 40 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                    Write(Resources.Labels.Alias);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"questionText\">");

#line 41 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                    Write(Resources.Labels.LongLabel);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"recallText\">");

#line 42 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                  Write(Resources.Labels.RecalledText);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"shortLabel\">");

#line 43 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                   Write(Resources.Labels.ShortLabel);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"choiceText\">");

#line 44 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                   Write(Resources.Labels.EditChoiceText);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

WriteLiteral(" data-value=\"screenText\">");

#line 45 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                   Write(Resources.Labels.ScreenText);

#line default
#line hidden

WriteLiteral("</li>\r\n                    <li class=\"v-selectItem\"");

// Last entry of the last list. The literal after it closes this list and the item lists, then
// opens the editors wrapper and the editorZone div.
WriteLiteral(" data-value=\"allTextFont\">");

#line 46 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
                                                                                  Write(Resources.Labels.AllText);

#line default
#line hidden

// The editorZone div is created empty here and gets its content only from the partial rendered
// next. Its id and its settings-form class are fixed strings in this literal.
WriteLiteral("</li>\r\n                </ul>\r\n            </div>\r\n        </div>\r\n        <div cl" +
"ass=\"editors-wrapper \">\r\n            <div id=\"editorZone\" class=\"editor-zone set" +
"tings-form\">\r\n");

WriteLiteral("                ");

#line 51 "Areas/Home/Views/Shared/ThemeEditor/_LeftModulePanel.cshtml"
           // Html.Partial renders the named view to a string and passes it the same
           // TemplateEditorModel instance, so both views read one model. The path is absolute from
           // the application root, so moving either file means updating this string.
           Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/_EditorBasicPanel.cshtml", Model));

#line default
#line hidden

// Closes editorZone, the editors wrapper, the content div and LeftPane in that order. This
// balances the divs still left open by the earlier literals.
WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
