/*
 * Renders the template library page for a TemplatesCategoryModel. It registers a "scripts" section
 * that loads the library templates script bundle and defines two global JavaScript objects of
 * localized strings. It then writes the body: hidden fields carrying folder, category and flag
 * values, a toolbar that appears only when the model allows editing, a search bar, an initially
 * hidden empty-state panel, an empty template list and a preview pane with labelled, empty value
 * slots. Buttons and icons call script functions by name (createTemplate, searchTemplates,
 * closePreview, createSurvey). Renaming an element id, a hidden field id or a key in the script
 * objects here breaks any script that looks them up by that name.
 */
namespace ASP
{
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
    using ASP;
    using Torrira.SAT.BLL;
    
    
    #line 2 "..\..\Areas\Library\Views\Templates\Index.cshtml"
    using A4Survey.Areas.Library.Models;
    
    #line default
    #line hidden
    using A4Survey.Controllers;
    
    #line 1 "..\..\Areas\Library\Views\Templates\Index.cshtml"
    using Torrira.Resources;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    #line 42 "..\..\Areas\Library\Views\Templates\Index.cshtml"
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// Typed on TemplatesCategoryModel, so Model and every HiddenFor, CheckBoxFor and TextBoxFor
    /// lambda below read that model's properties.
    /// </summary>
    public class _Page_Areas_Library_Views_Templates_Index_cshtml : System.Web.Mvc.WebViewPage<TemplatesCategoryModel>
    {
        public _Page_Areas_Library_Views_Templates_Index_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HttpContext's application object to global_asax, and throws
        /// InvalidCastException if the application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page strictly top to bottom into the response. The only out-of-order part is
        /// the section body, which is captured rather than written here.
        /// </summary>
        public override void Execute()
        {
            
            #line 52 "..\..\Areas\Library\Views\Templates\Index.cshtml"
    // The lambda is registered, not run. Its output appears wherever the layout renders the
    // "scripts" section, not at this point in the body.
    DefineSection("scripts", () => {
    
            
            #line default
            #line hidden
WriteLiteral("\r\n    ");

            
            #line 54 "..\..\Areas\Library\Views\Templates\Index.cshtml"
// The bundle's script tags come before the inline script below. Bundle code that runs at load time
// therefore cannot yet see resources or validationMessage and can only read them later, for
// example inside event handlers.
Write(Scripts.Render("~/bundles/library/templates"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

// Opens a global object named resources whose property values are filled from the localized Labels
// resources.
WriteLiteral(">\r\n        var resources = {\r\n        \"SearchCategory\": \"");

            
            #line 57 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                     // Html.Raw writes the localized text as is, without HTML encoding, between
                     // the double quotes of the script literal.
                     Write(Html.Raw(Resources.Labels.SearchCategory));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SearchTemplate\": \"");

            
            #line 58 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.SearchTemplate));

            
            #line default
            #line hidden
// Closes resources and opens validationMessage, whose entries come mostly from InlineTexts and
// ErrorMessages.
WriteLiteral("\",\r\n        };\r\n        var validationMessage = {\r\n        \"SurveyNameAlert\": \"");

            
            #line 61 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                       Write(Html.Raw(Resources.InlineTexts.NameYourSurvey));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NoTemplateAlertHeader\": \"");

            
            #line 62 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                            Write(Html.Raw(Resources.InlineTexts.NoTemplateAlertHeader));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NoTemplateAlertDescription\": \"");

            
            #line 63 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                  Write(Html.Raw(Resources.InlineTexts.NoTemplateAlertDescription));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NoTemplateSearchAlertHeader\": \"");

            
            #line 64 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                  Write(Html.Raw(Resources.InlineTexts.NoTemplateSearchAlertHeader));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NoTemplateSearchAlertDescription\": \"");

            
            #line 65 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                        Write(Html.Raw(Resources.InlineTexts.NoTemplateSearchAlertDescription));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SuccessTemplateCreation\": \"");

            
            #line 66 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                               Write(Html.Raw(Resources.InlineTexts.SuccessTemplateCreation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SuccessQuestionnaireImportation\": \"");

            
            #line 67 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                     Write(Html.Raw(Resources.InlineTexts.SuccessQuestionnaireImportation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ErrorNoQuestion\": \"");

            
            #line 68 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                        Write(Html.Raw(Resources.ErrorMessages.NoQuestionToPreview));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"TemplateAvailableForS2\": \"");

            
            #line 69 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                               // Unlike the other entries, this value goes through plain Write, so
                               // it is HTML-encoded. For example, an ampersand in the text reaches
                               // the script string as &amp;.
                               Write(Resources.ErrorMessages.TemplateAvailableForS2);

            
            #line default
            #line hidden
// The last entry has no trailing comma. The closing script tag ends the section's output.
WriteLiteral("\"\r\n        };\r\n</script>\r\n");

            
            #line 72 "..\..\Areas\Library\Views\Templates\Index.cshtml"
});

            
            #line default
            #line hidden
// From here on, output goes into the page body in order.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-mySurveyTemplates\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("    ");

            
            #line 77 "..\..\Areas\Library\Views\Templates\Index.cshtml"
// The htmlAttributes id replaces only the id. The input's name stays "FolderId" for form binding,
// while script finds it as hdnFolderId.
Write(Html.HiddenFor(x => x.FolderId, new { id = "hdnFolderId" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 78 "..\..\Areas\Library\Views\Templates\Index.cshtml"
// Same pattern: name "CategoryId", id hdnCategoryId.
Write(Html.HiddenFor(x => x.CategoryId, new { id = "hdnCategoryId" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 79 "..\..\Areas\Library\Views\Templates\Index.cshtml"
// No model expression or value is given, so the value comes from ModelState or ViewData under
// "hdnTemplateId" if present, and is otherwise empty. Both name and id are hdnTemplateId.
Write(Html.Hidden("hdnTemplateId"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 80 "..\..\Areas\Library\Views\Templates\Index.cshtml"
Write(Html.HiddenFor(x => x.DefaultParentFolderId, new { id = "hdnDefaultParentFolderId" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 81 "..\..\Areas\Library\Views\Templates\Index.cshtml"
// A bool property, so the hidden value is written as True or False. It is written even when the
// toolbar below is left out.
Write(Html.HiddenFor(x => x.IsEditSurveyTemplatesEnabled, new { id = "hdnEditSurveyTemplatesEnabled" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 83 "..\..\Areas\Library\Views\Templates\Index.cshtml"
   // Html.Partial with no model argument passes this view's TemplatesCategoryModel on to
   // _MainHeader.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 84 "..\..\Areas\Library\Views\Templates\Index.cshtml"
        
            
            #line default
            #line hidden
            
            #line 84 "..\..\Areas\Library\Views\Templates\Index.cshtml"
         // Model must not be null here, because reading CanModify would throw. Both flags must be
         // true. For example, CanModify true with IsEditSurveyTemplatesEnabled false omits the
         // whole toolbar and its New button.
         if (Model.CanModify && Model.IsEditSurveyTemplatesEnabled)
        {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button important h-newTemplate button-new\"");

// Clicking the New button calls the script function createTemplate().
WriteLiteral(" onclick=\"createTemplate()\"");

WriteLiteral(" id=\"new-btn-template\"");

WriteLiteral(">");

            
            #line 86 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                                                                                        // Plain Write, so the label is HTML-encoded inside
                                                                                                        // the button.
                                                                                                        Write(Resources.Labels.New);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n");

            
            #line 88 "..\..\Areas\Library\Views\Templates\Index.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"header-info\"");

// header-info is written empty, then main-header is closed and the main content area opens.
WriteLiteral(">\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" id=\"template-container\"");

WriteLiteral(">\r\n            <div");

// The folder panel is written empty, with no folder markup from the server.
WriteLiteral(" class=\"left-panel h-templateFolders\"");

WriteLiteral("></div>\r\n            <div");

WriteLiteral(" class=\"right-panel\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"search\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"useS2\"");

WriteLiteral(">\r\n                        <label>");

            
            #line 98 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                          // CheckBoxFor writes the checkbox plus a hidden input with the same name
                          // and value false, so a posted form always carries UseS2. Its id is
                          // hdnUseS2 even though the box is visible.
                          Write(Html.CheckBoxFor(x => x.UseS2, new { id = "hdnUseS2", }));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 98 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                                                                                          Write(Resources.Labels.UseS2);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                    </div>\r\n                    <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"templateSearchInput\"");

WriteLiteral(" class=\"form-control\"");

// The placeholder value is written with Write, so quotes in the label are encoded and cannot end
// the attribute early.
WriteLiteral(" placeholder=\"");

            
            #line 100 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                                                   Write(Resources.Labels.SearchTemplate);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" keyup=\"searchTemplates()\"");

WriteLiteral(" />\r\n                    <i");

// Clicking the search icon calls searchTemplates().
WriteLiteral(" onclick=\"searchTemplates()\"");

WriteLiteral(" class=\"search-icon fa fa-search\"");

WriteLiteral("></i>\r\n                </div>\r\n                <div");

// The empty-state panel starts hidden through the hidden attribute and also carries the d-none
// class. Showing it depends on how the page's script handles both.
WriteLiteral(" class=\"no-template d-none\"");

WriteLiteral(" id=\"noTemplates\"");

WriteLiteral(" hidden>\r\n                    <h2");

// The header and description elements are written empty, with no text from the server.
WriteLiteral(" id=\"alert-info-header\"");

WriteLiteral("></h2>\r\n                    <p");

WriteLiteral(" id=\"alert-info-descrition\"");

WriteLiteral("></p>\r\n                </div>\r\n                <div");

// The template list container is written empty.
WriteLiteral(" class=\"survey-templates\"");

WriteLiteral(" id=\"survey-templates\"");

WriteLiteral(">\r\n\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div");

// The preview pane is written with empty slots for the template name, description, question count,
// usage count and completion time.
WriteLiteral(" class=\"template-preview-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"preview-template preview-iframe\"");

WriteLiteral("></div>\r\n            <div");

WriteLiteral(" class=\"template-description preview-details\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"template-properties\"");

WriteLiteral(">\r\n                    <h2");

WriteLiteral(" id=\"template-name\"");

WriteLiteral("></h2>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"template-properties\"");

WriteLiteral(">\r\n                    <label");

WriteLiteral(" class=\"property-name\"");

WriteLiteral(" id=\"description\"");

WriteLiteral(">");

            
            #line 118 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                            Write(Resources.Labels.Description);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                    <label");

WriteLiteral(" id=\"template-description\"");

WriteLiteral(" for=\"description\"");

WriteLiteral("></label>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"template-properties\"");

WriteLiteral(">\r\n                    <label");

WriteLiteral(" class=\"property-name\"");

WriteLiteral(" id=\"Questions-count\"");

WriteLiteral(">");

            
            #line 121 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                                 Write(Resources.Labels.Questions);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                    <label");

WriteLiteral(" id=\"template-Questions-count\"");

WriteLiteral(" for=\"Questions-count\"");

WriteLiteral(" class=\"font-32\"");

WriteLiteral("></label>\r\n                </div>\r\n                <div");

// The "number of times used" row is hidden from the start by the d-none class.
WriteLiteral(" class=\"template-properties d-none\"");

WriteLiteral(">\r\n                    <label");

WriteLiteral(" class=\"property-name\"");

WriteLiteral(" id=\"frequency\"");

WriteLiteral(">");

            
            #line 124 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                         Write(Resources.Labels.NumberOfTimesUsed);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                    <label");

WriteLiteral(" id=\"template-frequency\"");

WriteLiteral(" for=\"frequency\"");

WriteLiteral(" class=\"font-32\"");

WriteLiteral("></label>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"template-properties\"");

WriteLiteral(">\r\n                    <label");

WriteLiteral(" class=\"property-name\"");

WriteLiteral(" id=\"completiontime\"");

WriteLiteral(">");

            
            #line 127 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                              Write(Resources.Labels.TimeToComplete);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                    <label");

WriteLiteral(" id=\"template-completiontime\"");

WriteLiteral(" class=\"font-32\"");

WriteLiteral(" for=\"completiontime\"");

WriteLiteral("></label>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"template-properties\"");

WriteLiteral(" id=\"surveyNameDiv\"");

WriteLiteral(">\r\n                    <label");

WriteLiteral(" class=\"property-name\"");

WriteLiteral(" id=\"surveyname\"");

WriteLiteral(">");

            
            #line 130 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                        Write(Resources.Labels.SurveyName);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

WriteLiteral("                    ");

            
            #line 131 "..\..\Areas\Library\Views\Templates\Index.cshtml"
               // The name stays "SurveyName" for binding and the id becomes template-surveyname.
               // class is a C# keyword, so the anonymous object needs @class. The placeholder
               // reuses the SurveyName label shown just above.
               Write(Html.TextBoxFor(x => x.SurveyName, new { id = "template-surveyname", @class = "form-control", placeholder = Resources.Labels.SurveyName }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    <span");

WriteLiteral(" id=\"surveyNameValidation\"");

// The empty-name message is rendered up front but stays hidden by d-none.
WriteLiteral(" class=\"field-validation d-none\"");

WriteLiteral(">");

            
            #line 132 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                                                                                                           Write(Resources.ErrorMessages.EmptyName);

            
            #line default
            #line hidden
WriteLiteral(" </span>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"template-action\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"buttonClose\"");

WriteLiteral(" class=\"button template-close\"");

WriteLiteral(" value=\"");

            
            #line 135 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                                                                                              Write(Resources.Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("\"");

// Clicking the Close button calls closePreview().
WriteLiteral(" onclick=\"closePreview()\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"buttonUseThisTemplate\"");

WriteLiteral(" class=\"button primary\"");

WriteLiteral(" value=\"");

            
            #line 136 "..\..\Areas\Library\Views\Templates\Index.cshtml"
                                                                                                                                 Write(Resources.Labels.UseThisTemplate);

            
            #line default
            #line hidden
WriteLiteral("\"");

// Clicking "use this template" calls createSurvey().
WriteLiteral(" onclick=\"createSurvey()\"");

// The five closing div tags close, in order, template-action, template-description,
// template-preview-container, main-content and the outer v-mySurveyTemplates. main-header was
// already closed earlier.
WriteLiteral(">\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
