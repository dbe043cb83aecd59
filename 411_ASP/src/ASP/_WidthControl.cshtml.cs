/*
 * Renders a theme-editor field for entering a padding or margin width, with Model.Padding choosing
 * padding or margin class names for both the wrapper and the text box. Next to the visible input
 * sit a valueless hidden input marked v-fieldChanged and a hidden input holding Model.CssProperty,
 * so the entered value travels together with the name of the CSS property it belongs to.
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
    
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\Controls\_WidthControl.cshtml"
    
    #line default
    #line hidden
    
    public partial class _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__WidthControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.WidthControlModel>
    {
        public _Page_Areas_Home_Views_Shared_ThemeEditor_Controls__WidthControl_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <div");

// Padding true gives class "control v-paddingWidthContainer", false gives "control
// v-marginWidthContainer"; the separating space is emitted as its own prefix in front of the
// dynamic part.
WriteAttribute("class", Tuple.Create(" class=\"", 117), Tuple.Create("\"", 204)
, Tuple.Create(Tuple.Create("", 125), Tuple.Create("control", 125), true)
, Tuple.Create(Tuple.Create(" ", 132), Tuple.Create<System.Object, System.Int32>(Model.Padding ? "v-paddingWidthContainer" : "v-marginWidthContainer"
, 133), false));

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"text\"");

// The dynamic class comes first and "v-inputText" is appended after a space, e.g. "v-marginWidth
// v-inputText" when Padding is false.
WriteAttribute("class", Tuple.Create(" class=\"", 238), Tuple.Create("\"", 311)
, Tuple.Create(Tuple.Create("", 246), Tuple.Create<System.Object, System.Int32>(Model.Padding ? "v-paddingWidth" : "v-marginWidth"
, 246), false), Tuple.Create(Tuple.Create(" ", 299), Tuple.Create("v-inputText", 300), true));

// Model.Value is written HTML-encoded as the starting text of the box.
WriteAttribute("value", Tuple.Create(" value=\"", 312), Tuple.Create("\"", 332)
, Tuple.Create(Tuple.Create("", 320), Tuple.Create<System.Object, System.Int32>(Model.Value
, 320), false));

WriteLiteral(" />\r\n            <input");

WriteLiteral(" type=\"hidden\"");

// Written with no value attribute, so it starts out empty.
WriteLiteral(" class=\"v-fieldChanged\"");

WriteLiteral(" />\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-cssProperty\"");

// Stores the CSS property name in the page, encoded, alongside the width value it applies to.
WriteAttribute("value", Tuple.Create(" value=\"", 452), Tuple.Create("\"", 478)
, Tuple.Create(Tuple.Create("", 460), Tuple.Create<System.Object, System.Int32>(Model.CssProperty
, 460), false));

WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
