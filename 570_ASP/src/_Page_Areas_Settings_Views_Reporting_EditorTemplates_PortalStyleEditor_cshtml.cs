/*
 * Renders the editor form for a portal style model as two fieldsets: a page header section (logo
 * image, logo alignment, background color, background image and its repeat mode) and a page footer
 * section (footer HTML, text alignment, text, link and background colors). Execute writes fixed
 * markup and model-bound inputs strictly in document order. Each image area shows a preview only
 * when a stored image id exists. Either way, it emits a hidden id, a hidden remove flag, a file
 * input and a clear link, so a posted form carries enough to keep, replace or drop the image. A
 * separate factory class returns a new page instance as a plain object.
 */
namespace ASP {
    #line 1 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 6 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 7 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 13 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
    #line default
    #line hidden
    
    /// <summary>
    /// The view is typed to PortalStyleModel, so Model exposes that model's image ids, color,
    /// alignment and repeat properties, and the option lists the dropdowns read.
    /// </summary>
    public class _Page_Areas_Settings_Views_Reporting_EditorTemplates_PortalStyleEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.PortalStyleModel> {
        
        public _Page_Areas_Settings_Views_Reporting_EditorTemplates_PortalStyleEditor_cshtml() {
        }
        /// <summary>
        /// The cast assumes the running application object is a global_asax. If it is any other
        /// type, reading this property throws InvalidCastException instead of returning null.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// WriteLiteral emits its text unchanged, while Write HTML-encodes values unless they are
        /// already IHtmlString. The resource labels therefore go through encoding, and the helper
        /// results, which return HTML strings, are written as-is.
        /// </summary>
        public override void Execute() {
WriteLiteral("<fieldset>\r\n    <legend>");

            
            #line 3 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
          // The header legend text comes from the resource label, so it follows the current UI
          // culture's resources.
          Write(Resources.Labels.PageHeader);

            
            #line default
            #line hidden
WriteLiteral("</legend>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 6 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
         Write(Resources.Labels.Logo);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n        <div");

// The v-imagePanel, v-headerImage, v-removeImage, v-imageFile and h-clearImage classes carry no
// behaviour in this markup. Anything that finds these elements by class depends on these exact
// names.
WriteLiteral(" class=\"field v-imagePanel\"");

WriteLiteral(">\r\n");

            
            #line 8 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
            
            
            #line default
            #line hidden
            
            #line 8 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
             // When HeaderLogoImageId is null, no preview div or img is written at all. The hidden
             // fields and the file input below are still emitted, so the panel always has the same
             // inputs.
             if (Model.HeaderLogoImageId != null) {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"v-headerImage\"");

WriteLiteral(">\r\n                    <img");

// WriteAttribute builds src from its pieces: the prefix ` src="` at source position 387, the
// closing quote at 482, and one value at 393. The false flag marks that value as non-literal, so
// it is written encoded. Url.Action targets the PortalImage action on the Shared controller. For
// an id of 42, it passes section=Home and imageId=42 as route values, which end up in the path or
// query string depending on the route table.
WriteAttribute("src", Tuple.Create(" src=\"", 387), Tuple.Create("\"", 482)
            
            #line 10 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
, Tuple.Create(Tuple.Create("", 393), Tuple.Create<System.Object, System.Int32>(Url.Action("PortalImage", "Shared", new { section = "Home", imageId = Model.HeaderLogoImageId })
            
            #line default
            #line hidden
, 393), false)
);

// The inline style caps the preview at 80 pixels high, whatever the stored image's size.
WriteLiteral(" style=\"max-height: 80px;\"");

WriteLiteral(" />\r\n                </div>\r\n");

            
            #line 12 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("            <div>\r\n");

WriteLiteral("                ");

            
            #line 15 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
           // The current logo id is posted back with the form even when no new file is chosen. A
           // null id renders as an empty value.
           Write(Html.HiddenFor(m => m.HeaderLogoImageId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 16 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
           // The remove flag round-trips through a hidden input tagged v-removeImage. Its posted
           // value is whatever the field holds at submit time.
           Write(Html.HiddenFor(m => m.RemoveHeaderLogoImage, new { @class = "v-removeImage" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 17 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
           // The anonymous object's type = "file" overrides TextBoxFor's default text type. A
           // browser sends the chosen file only if the enclosing form uses multipart/form-data
           // encoding.
           Write(Html.TextBoxFor(m => m.HeaderLogoImage, new { type = "file", @class = "v-imageFile" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <span");

WriteLiteral(" class=\"link-button h-clearImage\"");

WriteLiteral(">");

            
            #line 18 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
                                               // The Clear span has no href or handler in this
                                               // markup. It is only a labelled element with the
                                               // link-button and h-clearImage classes.
                                               Write(Resources.Labels.Clear);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n");

            
            #line 22 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
            
            #line default
            #line hidden
WriteLiteral("    ");

            
            #line 23 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
// The alignment dropdown reads its choices from Model.AlignmentOptions. The footer alignment below
// reuses the same list.
Write(Html.SectionDropDownListFor(m => m.HeaderLogoAlign, Model.AlignmentOptions, 
                                                  Resources.Labels.LogoAlignment));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 26 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
            
            #line default
            #line hidden
WriteLiteral("    ");

            
            #line 27 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
// The header background color is bound through a lambda to HeaderBackgroundColor, with the shared
// BackgroundColor label. The footer background picker uses that label too.
Write(Html.SectionColorPickerFor(x => x.HeaderBackgroundColor, 
                                                Resources.Labels.BackgroundColor));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <div");

// In this panel, v-imagePanel sits on the outer section div, which also holds the title. In the
// logo panel, it sits on the inner field div instead.
WriteLiteral(" class=\"section v-imagePanel\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 30 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
         Write(Resources.Labels.BackgroundImage);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

            
            #line 32 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
            
            
            #line default
            #line hidden
            
            #line 32 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
             // The preview appears only for a non-null HeaderBackgroundImageId, matching the logo
             // rule above.
             if (Model.HeaderBackgroundImageId != null) {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"v-headerImage\"");

WriteLiteral(">\r\n                    <img");

// The same URL pattern as the logo is used, with the background image id as imageId. Here the
// source positions are 1465, 1566 and 1471.
WriteAttribute("src", Tuple.Create(" src=\"", 1465), Tuple.Create("\"", 1566)
            
            #line 34 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1471), Tuple.Create<System.Object, System.Int32>(Url.Action("PortalImage", "Shared", new { section = "Home", imageId = Model.HeaderBackgroundImageId })
            
            #line default
            #line hidden
, 1471), false)
);

WriteLiteral(" style=\"max-height: 80px;\"");

WriteLiteral(" />\r\n                </div>\r\n");

            
            #line 36 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("            ");

            
            #line 37 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
       // The background image inputs are written directly inside the field div. The logo inputs,
       // by contrast, are wrapped in an extra div.
       Write(Html.HiddenFor(m => m.HeaderBackgroundImageId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 38 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
       // This hidden field's value posts back as RemoveHeaderBackgroundImage, separate from the
       // logo's remove flag, so each image can be dropped on its own.
       Write(Html.HiddenFor(m => m.RemoveHeaderBackgroundImage, new { @class = "v-removeImage" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 39 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
       // The background file input is bound to HeaderBackgroundImage and overrides the type the
       // same way as the logo input.
       Write(Html.TextBoxFor(m => m.HeaderBackgroundImage, new { type = "file", @class = "v-imageFile" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <span");

WriteLiteral(" class=\"link-button h-clearImage\"");

WriteLiteral(">");

            
            #line 40 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
                                           Write(Resources.Labels.Clear);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n\r\n");

            
            #line 44 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
            
            #line default
            #line hidden
WriteLiteral("    ");

            
            #line 45 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
// The repeat dropdown takes its choices from BackgroundRepeatOptions, a different list from the
// alignment options.
Write(Html.SectionDropDownListFor(m => m.HeaderBackgroundImageRepeat, 
                                                  Model.BackgroundRepeatOptions, Resources.Labels.BackgroundRepeat));

            
            #line default
            #line hidden
// This one literal closes the header fieldset and opens the footer fieldset with its legend.
WriteLiteral("\r\n</fieldset>\r\n\r\n<fieldset>\r\n    <legend>");

            
            #line 49 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
          Write(Resources.Labels.PageFooter);

            
            #line default
            #line hidden
WriteLiteral("</legend>\r\n\r\n    <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 52 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
         Write(Resources.Labels.Text);

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n        <div");

// The footer-html class marks the field holding the footer text area.
WriteLiteral(" class=\"field footer-html\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 54 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
       // TextAreaFor encodes the current FooterHtml inside the textarea. Markup in it therefore
       // shows as editable source text rather than being rendered.
       Write(Html.TextAreaFor(m => m.FooterHtml));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n");

            
            #line 58 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
            
            #line default
            #line hidden
WriteLiteral("    ");

            
            #line 59 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
// Footer text alignment uses the same AlignmentOptions list as the logo alignment, so both offer
// identical choices.
Write(Html.SectionDropDownListFor(m => m.FooterTextAlignment, 
                                                  Model.AlignmentOptions, Resources.Labels.TextAlignment));

            
            #line default
            #line hidden
WriteLiteral("\r\n    \r\n");

            
            #line 62 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
            
            #line default
            #line hidden
WriteLiteral("    ");

            
            #line 63 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
// The footer text color is bound to FooterTextColor and labelled with the generic Color resource.
Write(Html.SectionColorPickerFor(x => x.FooterTextColor, Resources.Labels.Color));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 66 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
            
            #line default
            #line hidden
WriteLiteral("    ");

            
            #line 67 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
// Link color is kept apart from the text color, so links in the footer HTML can be styled
// differently.
Write(Html.SectionColorPickerFor(x => x.FooterLinkColor, Resources.Labels.LinkColor));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 70 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
    
            
            #line default
            #line hidden
WriteLiteral("    ");

            
            #line 71 "../../Areas/Settings/Views/Reporting/EditorTemplates/PortalStyleEditor.cshtml"
// This picker binds FooterBackgroundColor but reuses the BackgroundColor label from the header
// section.
Write(Html.SectionColorPickerFor(x => x.FooterBackgroundColor, 
                                                 Resources.Labels.BackgroundColor));

            
            #line default
            #line hidden
// Closes the footer fieldset; nothing is written after it.
WriteLiteral("\r\n</fieldset>\r\n");

        }
    }
}
namespace __ASP
{
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    
    /// <summary>
    /// Holds a single creation method for the editor page. The private constructor means this class
    /// itself is never instantiated.
    /// </summary>
    internal class FastObjectFactory_app_web_bdixokvt
    {
        private FastObjectFactory_app_web_bdixokvt() { }
        /// <summary>
        /// Each call builds a new page instance and returns it typed as object. No instance is
        /// cached or shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views_Reporting_EditorTemplates_PortalStyleEditor_cshtml()
        {
            return (object)new ASP._Page_Areas_Settings_Views_Reporting_EditorTemplates_PortalStyleEditor_cshtml();
        }
    }
}
