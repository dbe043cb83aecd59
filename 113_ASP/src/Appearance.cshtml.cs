/*
 * Renders a dialog for editing the look of a survey module and picking saved colour schemes. It is
 * a view page typed to TemplateEditorModel. Execute sets a layout, then registers a "styles"
 * section and a "scripts" section for that layout to render. Next it writes the dialog body:
 * hidden id fields, a scheme toolbar, the shared theme editor partial and a footer. The inline
 * script fills in localized dialog texts, and the hidden fields carry the model's ids into the
 * page, both for client-side code to read. Save and Select are marked disabled when the model says
 * the theme cannot be modified.
 */
namespace ASP
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Web;
    using global::System.Web.Helpers;
    using global::System.Web.Mvc;
    using global::System.Web.Mvc.Ajax;
    using global::System.Web.Mvc.Html;
    using global::System.Web.Optimization;
    using global::System.Web.Routing;
    using global::System.Web.Security;
    using global::System.Web.UI;
    using global::System.Web.WebPages;
    
    #line 1 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Theme/Appearance.cshtml")]
    public class _Page_Areas_Project_Views_Modules_Appearance_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.TemplateEditorModel>
    {
#line hidden

        public _Page_Areas_Project_Views_Modules_Appearance_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, so the cast throws
        /// InvalidCastException if the running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page top to bottom into the output. Section bodies are stored as delegates
        /// and only run when the layout asks for them.
        /// </summary>
        public override void Execute()
        {
#line 5 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
           
	// The dialog layout wraps this page's body. WebPages raises an error if a section defined
	// below is never rendered by the layout, so the layout must render both "styles" and
	// "scripts".
	Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";

#line default
#line hidden
WriteLiteral("\r\n\r\n");

            
            #line 8 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
// Emits the link tags for the two style bundles. Styles.Render decides whether each bundle is one
// combined file or its separate files.
DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Styles.Render("~/Content/Style/Fancybox/css"));

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Styles.Render("~/Content/Style/Theme/css"));

WriteLiteral("\r\n");

});

            #line default
            #line hidden
WriteLiteral("\r\n");

// The bundles are written above the inline script in this section. Any object they define
// therefore exists when the script below assigns into themeEditor.resources.
DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Scripts.Render("~/bundles/themeEditor"));

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Scripts.Render("~/bundles/project/modules/schemes"));

WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

// Html.Partial with no model argument hands this view's TemplateEditorModel to the partial.
Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/_TemplateResources.cshtml"));

WriteLiteral("\r\n\r\n");

ViewHelpers.GetSurveyEngineSafeSchemeUrl();

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Write HTML-encodes this resource string before it is placed inside the JavaScript string
// literal.
WriteLiteral(">\r\n        themeEditor.resources.SchemeLoadingComplete = \"");

Write(Resources.InlineTexts.SchemeLoadingComplete);

WriteLiteral("\";\r\n\r\n        var confirmOverwriteSchemeResources = {\r\n            \"Title\": \"");

// Html.Raw returns an IHtmlString, so Write emits these resource texts as they are, without HTML
// encoding. This holds for every Title, Message, ConfirmButton and CheckBoxText value in the three
// confirm objects.
Write(Html.Raw(Resources.Titles.OverwriteScheme));

WriteLiteral("\",\r\n            \"Message\": \"");

Write(Html.Raw(Resources.BlockTexts.OverwriteScheme));

WriteLiteral("\",\r\n        };\r\n\r\n        var confirmDeleteSchemeResources = {\r\n            \"Title\": \"");

Write(Html.Raw(Resources.Titles.DeleteScheme));

WriteLiteral("\",\r\n            \"Message\": \"");

Write(Html.Raw(Resources.BlockTexts.DeleteScheme));

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

Write(Html.Raw(Resources.Labels.Delete));

WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

Write(Html.Raw(Resources.InlineTexts.DeleteScheme));

WriteLiteral("\"\r\n        };\r\n\r\n        var confirmResetAppearanceResources = {\r\n            \"Title\": \"");

Write(Html.Raw(Resources.Titles.ResetAppearance));

WriteLiteral("\",\r\n            \"Message\": \"");

Write(Html.Raw(Resources.BlockTexts.ResetAppearance));

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

Write(Html.Raw(Resources.Labels.Reset));

WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

Write(Html.Raw(Resources.InlineTexts.ResetAppearance));

WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

// Root element of the dialog. The hidden inputs inside it expose the module flag and the model's
// ProjectId, ModuleId and QuestionnaireId under fixed element ids.
WriteLiteral("\r\n<div");

WriteLiteral(" id=\"themeEditor\"");

WriteLiteral(" class=\"lookAndFeelDialogEditor modernEditor compact\"");

WriteLiteral(">\r\n    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"IsModule\"");

WriteLiteral(" value=\"true\"");

WriteLiteral(" />\r\n    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"ProjectId\"");

// WriteAttribute HTML-encodes the model value because its literal flag is false. If the value is
// null or false, the whole value attribute is left out.
WriteAttribute("value", Tuple.Create(" value=\"", 1825), Tuple.Create("\"", 1849)
            
            #line 76 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
, Tuple.Create(Tuple.Create("", 1833), Tuple.Create<System.Object, System.Int32>(Model.ProjectId
            
            #line default
            #line hidden
, 1833), false));

WriteLiteral(" />\r\n    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"ModuleId\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1893), Tuple.Create("\"", 1916)
            
            #line 77 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
, Tuple.Create(Tuple.Create("", 1901), Tuple.Create<System.Object, System.Int32>(Model.ModuleId
            
            #line default
            #line hidden
, 1901), false));

WriteLiteral(" />\r\n    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"QuestionnaireId\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1967), Tuple.Create("\"", 1997)
            
            #line 78 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
, Tuple.Create(Tuple.Create("", 1975), Tuple.Create<System.Object, System.Int32>(Model.QuestionnaireId
            
            #line default
            #line hidden
, 1975), false));

WriteLiteral(" />\r\n\r\n    <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"selector\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 81 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                     Write(Resources.Labels.Schemes);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <input");

// The scheme name box starts with an empty value and shows a localized placeholder until text is
// entered.
WriteLiteral(" class=\"h-schemeName-autocomplete\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" value=\"\"");

WriteAttribute("placeholder", Tuple.Create(" placeholder=\"", 2202), Tuple.Create("\"", 2254)
            
            #line 82 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                                                                                        , Tuple.Create(Tuple.Create("", 2216), Tuple.Create<System.Object, System.Int32>(Resources.Labels.SelectEnterNewScheme
            
            #line default
            #line hidden
, 2216), false));

WriteLiteral(" />\r\n\r\n            <div");

// Load, Save, Delete, Import and Export are all written with the hidden class. No branch here ever
// writes them without it.
WriteLiteral(" class=\"buttons link-button h-loadScheme hidden\"");

WriteLiteral(">");

            
            #line 84 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                                                            Write(Resources.Labels.Load);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"buttons link-button h-saveScheme hidden\"");

WriteLiteral(">");

            
            #line 85 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                                                            Write(Resources.Labels.Save);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"buttons link-button h-deleteScheme hidden\"");

WriteLiteral(">");

            
            #line 86 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                                                              Write(Resources.Labels.Delete);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"buttons link-button h-importScheme hidden\"");

WriteLiteral(">");

            
            #line 87 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                                                              Write(Resources.Labels.Import);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"buttons link-button h-exportScheme hidden\"");

WriteLiteral(">");

            
            #line 88 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                                                              Write(Resources.Labels.Export);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n");

WriteLiteral("        ");

            
            #line 90 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
   // Whatever SectionHelpers.SectionHelp returns for this Html helper is written into the header
   // after the scheme selector.
   Write(SectionHelpers.SectionHelp(Html));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" id=\"ThemeEditorContent\"");

WriteLiteral(" class=\"content h-themeEditorContent\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 94 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
   // The main editor body comes from the shared partial, which gets this page's model explicitly.
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/_ThemeEditor.cshtml", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"button primary h-saveTheme\"");

WriteLiteral(" ");

            
            #line 97 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                                          // Puts a disabled attribute inside the open tag when
                                          // CanModify is false. For example, CanModify false gives
                                          // <div class="button primary h-saveTheme"
                                          // disabled='disabled'>, while true writes an empty
                                          // string and leaves the button enabled.
                                          Write(Model.CanModify ? "" : "disabled='disabled'");

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 97 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                                                                                            Write(Resources.Labels.Save);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"button primary h-saveTemplateSelection\"");

WriteLiteral(" ");

            
            #line 98 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                                                                 // Same CanModify check as the Save button, so Save
                                                                 // and Select are always enabled or disabled
                                                                 // together.
                                                                 Write(Model.CanModify ? "" : "disabled='disabled'");

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 98 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                                                                                                                 Write(Resources.Labels.Select);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <span");

WriteLiteral(" class=\"link-button button-cancel\"");

// The click handler returns whatever modalDialog.close() returns. A false result stops the
// browser's default click action.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 99 "..\..\Areas\Survey\Views\Theme\Appearance.cshtml"
                                                                           Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
// Closes the footer and the root element that opened the dialog.
WriteLiteral("</span>        \r\n    </div>\r\n</div>");

        }
    }
}
