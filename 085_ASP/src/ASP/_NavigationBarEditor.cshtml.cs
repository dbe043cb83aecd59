/*
 * Renders the navigation-bar section of a theme editor as HTML from a NavigationBarEditorModel, in
 * one top-to-bottom pass of Execute. Fixed markup is written as literals, and localized labels and
 * model values go through Write. Most controls are handed to partial views, each given a small
 * control model built from fields of this page's model. Several partials are built from the same
 * Model.Properties reference, while the button-level partials read per-button captions, tooltips
 * and visibility flags. The only branch is the font column, which is written only when
 * ButtonProperties is non-null.
 */
namespace ASP
{
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
    using System;

    #line default
    #line hidden

    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"

    #line default
    #line hidden

    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"

    #line default
    #line hidden

    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"

    #line default
    #line hidden

    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
    using System.Web;

    #line default
    #line hidden

    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
    using System.Web.Helpers;

    #line default
    #line hidden

    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
    using System.Web.Mvc;

    #line default
    #line hidden

    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
    using System.Web.Mvc.Ajax;

    #line default
    #line hidden

    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
    using System.Web.Mvc.Html;

    #line default
    #line hidden

    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
    using System.Web.Routing;

    #line default
    #line hidden

    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
    using System.Web.UI;

    #line default
    #line hidden

    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
    using System.Web.WebPages;

    #line default
    #line hidden

    /// <summary>
    /// This view renders the navigation bar editor over a TelvoTia.Models.NavigationBarEditorModel.
    /// Columns marked v-moduleExcluded and v-moduleSpecific are written in a fixed order.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Home_Views_Shared_ThemeEditor_EditorControls__NavigationBarEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Models.NavigationBarEditorModel>
    {
        public _Page_Areas_Home_Views_Shared_ThemeEditor_EditorControls__NavigationBarEditor_cshtml()
        {
        }

        /// <summary>
        /// Exposes the running application as the site's global_asax type by casting
        /// Context.ApplicationInstance. The explicit cast throws InvalidCastException if the
        /// application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes the whole panel to the page output in document order. The literal fragments are
        /// not well-formed on their own: a tag opened in one WriteLiteral is closed in a later one.
        /// Reordering or removing a call, or wrapping one in a condition, can leave unbalanced div,
        /// h3 or span elements.
        /// </summary>
        public override void Execute()
        {
// First column: the general background color, the size controls and a mobile sub-section, all
// inside one wrapper that the long literal further down closes.
WriteLiteral("<div");

WriteLiteral(" class=\"column flex-section left v-moduleExcluded\"");

WriteLiteral(">\r\n    <h3>");

            
            #line 5 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   // Write HTML-encodes plain strings, so characters such as < or & in a localized label are shown
   // as text rather than parsed as markup; the same holds for every Resources label written below.
   Write(Resources.Labels.EditNavigationBar);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n    <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 7 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   // Model must be set before Execute runs; this is its first dereference and would throw
   // NullReferenceException if it were null. The string backgroundColor is the property key given
   // to the color picker. The same key is used again for the button background further down, but
   // with ButtonBackgroundColor as the value.
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ColorPickerControl.cshtml", new A4Survey.Models.ColorPickerControlModel(this.Model.BackgroundColor, "backgroundColor", Resources.Labels.BackgroundColor)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("        ");

            
            #line 10 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   // Html.Partial returns an already-encoded HTML string, so Write outputs the partial's markup
   // unchanged. The size, border, float-position and specific-border controls are all constructed
   // from the same Model.Properties reference.
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_HeightWidthControl.cshtml", new A4Survey.Models.HeightWidthControlModel(this.Model.Properties)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <h3>");

            
            #line 12 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
       Write(Resources.Labels.Mobile);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n        <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"left label\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 15 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
               Write(Resources.Labels.UseStandardButtons);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"field v-mobileUseStandardButtons\"");

// The checkbox has no name attribute, so it is not included in a normal form post; its state lives
// only in the rendered element inside the v-mobileUseStandardButtons field.
WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" ");

            
            #line 17 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
// The checked attribute is added only when MobileUseStandardButtons is true; otherwise an empty
// string is written and the checkbox renders unchecked.
Write(this.Model.MobileUseStandardButtons ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
// Closes, in order, the checkbox field, the control container, the mobile wrapper, the outer
// wrapper and the first column, then opens the second column's div. The + only splits the text
// across two source lines; the output is one literal.
WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div" +
">\r\n\r\n<div");

// This double-width column holds the general border editor. Like the first column it is tagged
// v-moduleExcluded, while every column written after it is tagged v-moduleSpecific.
WriteLiteral(" class=\"column flex-section-double v-moduleExcluded\"");

WriteLiteral(">\r\n    <h3>");

            
            #line 24 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   Write(Resources.Labels.Border);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n    <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 26 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   // Built from the same BorderControlModel type and the same Properties as the v-altTitle column
   // below. It is rendered through _BorderControl rather than _BorderSpecificControl, so the two
   // columns get their markup from different partial views.
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_BorderControl.cshtml", new A4Survey.Models.BorderControlModel(this.Model.Properties)));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"column flex-section v-moduleSpecific\"");

WriteLiteral(">\r\n    <h3>");

            
            #line 31 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   Write(Resources.Titles.DisplaySettings);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n    <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

// The data-container value is NavigationBar followed by NavigationBarTypeLabel. For a label value
// of Top it reads data-container="NavigationBarTop". The label is encoded by Write, so it stays
// inside the quoted value.
WriteLiteral(" data-container=\"NavigationBar");

            
            #line 33 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
                  Write(Model.NavigationBarTypeLabel);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left middleWidth label\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 35 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
           Write(Resources.Labels.EditNavigationBar);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"v-showNavigationBar\"");

WriteLiteral("><input");

// WriteAttribute assembles the id from three parts: the literals NavigationBar and Show around
// NavigationBarTypeLabel. For a label value of Top this gives NavigationBarTopShow. The matching
// label's for attribute is built the same way, which ties the Show caption to this radio button.
WriteAttribute("id", Tuple.Create(" id=\"", 1834), Tuple.Create("\"", 1887)
, Tuple.Create(Tuple.Create("", 1839), Tuple.Create("NavigationBar", 1839), true)
, Tuple.Create(Tuple.Create("", 1852), Tuple.Create<System.Object, System.Int32>(Model.NavigationBarTypeLabel
, 1852), false)
, Tuple.Create(Tuple.Create("", 1883), Tuple.Create("Show", 1883), true)
);

// Both radios share this name: NavigationBar, then the label, then Visibility. The browser
// therefore treats them as one group, where selecting one clears the other. Changing the suffix on
// only one of them would split the group.
WriteAttribute("name", Tuple.Create(" name=\"", 1888), Tuple.Create("\"", 1949)
, Tuple.Create(Tuple.Create("", 1895), Tuple.Create("NavigationBar", 1895), true)
, Tuple.Create(Tuple.Create("", 1908), Tuple.Create<System.Object, System.Int32>(Model.NavigationBarTypeLabel
, 1908), false)
, Tuple.Create(Tuple.Create("", 1939), Tuple.Create("Visibility", 1939), true)
);

// The prefix here is lowercase navigationBar, while id, name and data-container use uppercase
// NavigationBar. The emitted strings differ by case and are not interchangeable.
WriteLiteral(" data-class=\"navigationBar");

            
            #line 37 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
                                                    Write(Model.NavigationBarTypeLabel);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"show\"");

WriteLiteral(" ");

            
            #line 37 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
                                                                                                                   // Checked when ShowNavigationBar is true. The Hide
                                                                                                                   // radio below uses the negated condition, so exactly
                                                                                                                   // one of the pair starts checked for either value of
                                                                                                                   // the flag.
                                                                                                                   Write(Model.ShowNavigationBar ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteAttribute("for", Tuple.Create(" for=\"", 2109), Tuple.Create("\"", 2163)
, Tuple.Create(Tuple.Create("", 2115), Tuple.Create("NavigationBar", 2115), true)
, Tuple.Create(Tuple.Create("", 2128), Tuple.Create<System.Object, System.Int32>(Model.NavigationBarTypeLabel
, 2128), false)
, Tuple.Create(Tuple.Create("", 2159), Tuple.Create("Show", 2159), true)
);

WriteLiteral(">");

            
            #line 37 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
                                                                                                          Write(Resources.Labels.Show);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n                <span");

WriteLiteral(" class=\"v-showNavigationBar\"");

WriteLiteral("><input");

// Hide radio: same construction as Show with the Hide suffix. For a label value of Top its id is
// NavigationBarTopHide, and its name is the same NavigationBarTopVisibility as the Show radio.
WriteAttribute("id", Tuple.Create(" id=\"", 2260), Tuple.Create("\"", 2313)
, Tuple.Create(Tuple.Create("", 2265), Tuple.Create("NavigationBar", 2265), true)
, Tuple.Create(Tuple.Create("", 2278), Tuple.Create<System.Object, System.Int32>(Model.NavigationBarTypeLabel
, 2278), false)
, Tuple.Create(Tuple.Create("", 2309), Tuple.Create("Hide", 2309), true)
);

WriteAttribute("name", Tuple.Create(" name=\"", 2314), Tuple.Create("\"", 2375)
, Tuple.Create(Tuple.Create("", 2321), Tuple.Create("NavigationBar", 2321), true)
, Tuple.Create(Tuple.Create("", 2334), Tuple.Create<System.Object, System.Int32>(Model.NavigationBarTypeLabel
, 2334), false)
, Tuple.Create(Tuple.Create("", 2365), Tuple.Create("Visibility", 2365), true)
);

WriteLiteral(" data-class=\"navigationBar");

            
            #line 38 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
                                                    Write(Model.NavigationBarTypeLabel);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" value=\"hide\"");

WriteLiteral(" ");

            
            #line 38 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
                                                                                                                  // Complement of the Show condition above. Keep the
                                                                                                                  // two expressions in step so the group never renders
                                                                                                                  // with both or neither selected.
                                                                                                                  Write(!Model.ShowNavigationBar ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteAttribute("for", Tuple.Create(" for=\"", 2536), Tuple.Create("\"", 2590)
, Tuple.Create(Tuple.Create("", 2542), Tuple.Create("NavigationBar", 2542), true)
, Tuple.Create(Tuple.Create("", 2555), Tuple.Create<System.Object, System.Int32>(Model.NavigationBarTypeLabel
, 2555), false)
, Tuple.Create(Tuple.Create("", 2586), Tuple.Create("Hide", 2586), true)
);

WriteLiteral(">");

            
            #line 38 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
                                                                                                         Write(Resources.Labels.Hide);

            
            #line default
            #line hidden
WriteLiteral("</label></span>\r\n            </div>\r\n        </div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 42 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   // The float position control reads Properties under the key floatAlign. It is the third partial
   // here to receive Model.Properties.
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_FloatPositionControl.cshtml", new TelvoTia.Models.FloatPositionControlModel(this.Model.Properties, "floatAlign")));

            
            #line default
            #line hidden
// An empty h3 is written between the float control and the button display rows.
WriteLiteral("\r\n\r\n        <h3></h3>\r\n");

WriteLiteral("        ");

            
            #line 45 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   // One ButtonDisplayControl per navigation button, five in all. Each gets a PascalCase key such
   // as BackButton, its Show flag from the model, a localized label and the shared
   // NavigationBarType. The caption controls at the end use lowercase keys such as back for the
   // same buttons.
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonDisplayControl.cshtml", new A4Survey.Models.ButtonDisplayControlModel("BackButton", this.Model.ShowBackButton, Resources.Labels.BackButton, this.Model.NavigationBarType)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 46 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonDisplayControl.cshtml", new A4Survey.Models.ButtonDisplayControlModel("NextButton", this.Model.ShowNextButton, Resources.Labels.NextButton, this.Model.NavigationBarType)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 47 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonDisplayControl.cshtml", new A4Survey.Models.ButtonDisplayControlModel("QuitButton", this.Model.ShowQuitButton, Resources.Labels.QuitButton, this.Model.NavigationBarType)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 48 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   // Clear and Terminate take the Edit-prefixed labels EditClearButton and EditTerminateButton,
   // unlike Back, Next and Quit, which use BackButton, NextButton and QuitButton.
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonDisplayControl.cshtml", new A4Survey.Models.ButtonDisplayControlModel("ClearButton", this.Model.ShowClearButton, Resources.Labels.EditClearButton, this.Model.NavigationBarType)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 49 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonDisplayControl.cshtml", new A4Survey.Models.ButtonDisplayControlModel("TerminateButton", this.Model.ShowTerminateButton, Resources.Labels.EditTerminateButton, this.Model.NavigationBarType)));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"column flex-section v-moduleSpecific\"");

WriteLiteral(">\r\n    <h3");

WriteLiteral(" class=\"v-altTitle\"");

// The heading's visible text is the Border label, while data-alt-label carries the Background
// label. Both strings are encoded and present in the markup at once.
WriteLiteral(" data-alt-label=\"");

            
            #line 52 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
                                                Write(Resources.Labels.Background);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">");

            
            #line 52 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
                                                                                           Write(Resources.Labels.Border);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n    <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 54 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   // This module-specific column's border settings come from the same Properties as the
   // double-width border column, rendered through _BorderSpecificControl.
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_BorderSpecificControl.cshtml", new A4Survey.Models.BorderControlModel(this.Model.Properties)));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"column flex-section v-moduleSpecific\"");

WriteLiteral(">\r\n    <h3>");

            
            #line 58 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   Write(Resources.Labels.Button);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n\r\n    <div");

WriteLiteral(" class=\"v-editPropertyContainer wrapper\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"left label\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 62 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
           Write(Resources.Labels.ButtonType);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <select");

WriteLiteral(" class=\"v-editDropdown\"");

WriteLiteral(">\r\n                    <option");

WriteLiteral(" value=\"Button\"");

WriteLiteral(" ");

            
            #line 65 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
// The option value is the string Button, yet it is selected when ButtonType equals
// ThemeButtonType.Text, so the posted string and the enum member name differ in this case. If
// ButtonType is neither Text nor Image, no option is marked selected and the browser shows the
// first one.
Write(this.Model.ButtonType == Evsano.API.Enums.ThemeButtonType.Text ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 65 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
                                                                                                                          Write(Resources.Labels.Button);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    <option");

WriteLiteral(" value=\"Image\"");

WriteLiteral(" ");

            
            #line 66 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
// The Image option's value does match its enum member, ThemeButtonType.Image, unlike the
// Button/Text pair above.
Write(this.Model.ButtonType == Evsano.API.Enums.ThemeButtonType.Image ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 66 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
                                                                                                                           Write(Resources.Labels.Image);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                </select>\r\n                <input");

// This hidden input carries the property key buttonType next to the dropdown, inside the same
// v-editPropertyContainer wrapper. It has no name, so it is not posted with a form.
WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-cssProperty\"");

WriteLiteral(" value=\"buttonType\"");

WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 70 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
   // Button background color: same backgroundColor key as the first column, but the value comes
   // from ButtonBackgroundColor.
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ColorPickerControl.cshtml", new A4Survey.Models.ColorPickerControlModel(this.Model.ButtonBackgroundColor, "backgroundColor", Resources.Labels.BackgroundColor)));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n");

            
            #line 74 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
 // The font column is written only when ButtonProperties is non-null, so FontControlModel is never
 // built from a null reference. When it is null, nothing is written in its place and the final
 // column follows directly.
 if (this.Model.ButtonProperties != null)
{

            
            #line default
            #line hidden
WriteLiteral("    <div");

// The only column that also carries the hidden class alongside v-moduleSpecific.
WriteLiteral(" class=\"column flex-section hidden v-moduleSpecific\"");

WriteLiteral(">\r\n        <h3>");

            
            #line 76 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
       Write(Resources.Labels.Font);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n        <div");

WriteLiteral(" class=\"wrapper\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 78 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
       Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_FontControl.cshtml", new TelvoTia.Models.FontControlModel(this.Model.ButtonProperties)));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n");

            
            #line 81 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"column flex-section v-moduleSpecific\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 83 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
// The last column holds five caption controls, one per button, in the same order as the display
// controls above: back, next, quit, clear, terminate. Each gets its caption and tooltip text from
// the model plus the shared IsTextMode flag.
Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonControl.cshtml", new A4Survey.Models.ButtonControlModel("back", this.Model.BackCaptionText, this.Model.BackTooltipText, this.Model.IsTextMode, Resources.Labels.BackButton)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 84 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonControl.cshtml", new A4Survey.Models.ButtonControlModel("next", this.Model.NextCaptionText, this.Model.NextTooltipText, this.Model.IsTextMode, Resources.Labels.NextButton)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 85 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonControl.cshtml", new A4Survey.Models.ButtonControlModel("quit", this.Model.QuitCaptionText, this.Model.QuitTooltipText, this.Model.IsTextMode, Resources.Labels.QuitButton)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 86 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonControl.cshtml", new A4Survey.Models.ButtonControlModel("clear", this.Model.ClearCaptionText, this.Model.ClearTooltipText, this.Model.IsTextMode, Resources.Labels.EditClearButton)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 87 "..\..\Areas\Home\Views\Shared\ThemeEditor\EditorControls\_NavigationBarEditor.cshtml"
Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/Controls/_ButtonControl.cshtml", new A4Survey.Models.ButtonControlModel("terminate", this.Model.TerminateCaptionText, this.Model.TerminateTooltipText, this.Model.IsTextMode, Resources.Labels.EditTerminateButton)));

            
            #line default
            #line hidden
// Closes the final column. Unlike the earlier sections, no trailing line break follows, so the
// output ends directly after this div.
WriteLiteral("\r\n</div>");

        }
    }
}
#pragma warning restore 1591
