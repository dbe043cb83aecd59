/*
 * Renders a dialog page that lists files uploaded for a survey, either for one respondent or for
 * the whole survey. It picks the dialog layout, adds a stylesheet bundle and a script bundle
 * through named sections, and writes a header whose title depends on the respondent id, followed
 * by the total upload size. The body holds hidden fields for RespondentId and DisplayRowColumn and
 * an empty table container, which the markup never fills with rows. It ends with inline JavaScript
 * objects holding localized strings for table columns and two delete-confirmation dialogs.
 */
#pragma warning disable 1591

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
    using A4Survey;
    using A4Survey.Areas.Survey.Analyze.Models;
    
    #line 2 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    
    #line default
    #line hidden
    
    
    #line 4 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    
    #line 5 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    using Torrira.Business.DataProcessing;
    
    #line default
    #line hidden
    
    
    #line 6 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    using Evsano.Data;
    
    #line default
    #line hidden
    
    
    #line 7 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    
    #line default
    #line hidden
    
    
    #line 8 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    
    #line default
    #line hidden
    
    
    #line 9 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    
    #line default
    #line hidden
    
    
    #line 15 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    
    #line 16 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
    
    #line default
    #line hidden
    
    /// <summary>
    /// A view page typed to RespondentFilesModel; Execute reads Model directly, so a null model
    /// throws at the first Model access in the header.
    /// </summary>
    public class _Page_Areas_Survey_Views_Analyze_RespondentFiles_cshtml : System.Web.Mvc.WebViewPage<RespondentFilesModel>
    {
        public _Page_Areas_Survey_Views_Analyze_RespondentFiles_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax; an application instance of any
        /// other type causes an InvalidCastException here.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Writes the page in document order, so reordering these calls reorders the HTML. Section
        /// bodies are not written at this point; they go where the layout renders them.
        /// </summary>
        public override void Execute()
        {
            
            #line 1 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
  
    // Set before any output so the body is wrapped in the dialog layout rather than the default
    // one.
    Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

// Registers the styles section as a lambda that runs when the layout renders the section, so the
// Fancybox CSS link lands in the layout's section slot.
DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 7 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
Write(Styles.Render("~/Content/Style/Fancybox/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

// Same pattern for scripts: the responses bundle is emitted wherever the layout renders the
// scripts section, not inside the dialog body.
DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 10 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
Write(Scripts.Render("~/bundles/survey/responses"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"modernEditor\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 16 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
       // A positive RespondentId selects the per-case title; for example, 42 is formatted into
       // Titles.FilesForCaseId. Zero or a negative id falls back to the survey-wide title with
       // SurveyName. Write HTML-encodes the resulting text.
       Write(Model.RespondentId > 0 ? String.Format(Titles.FilesForCaseId, Model.RespondentId) : String.Format(Titles.FilesFor, Model.SurveyName));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            (");

            
            #line 18 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
         // The "N" format applies the current culture's group separators and default decimal
         // digits; in en-US, 1234.5 renders as "1,234.50". A null FileUploadStatistics throws
         // here.
         Write(Model.FileUploadStatistics.TotalSizeKB.ToString("N"));

            
            #line default
            #line hidden
WriteLiteral(" KB)\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"content v-respondentFiles\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 21 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
   // Emits a hidden input named RespondentId that carries the model value, so script on the page
   // can read it by that name.
   Write(Html.HiddenFor(x => x.RespondentId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 22 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
   // Same for DisplayRowColumn, which is also exposed only as a hidden input value.
   Write(Html.HiddenFor(x => x.DisplayRowColumn));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

// This div is left empty in the markup; no rows are written server-side.
WriteLiteral(" class=\"h-respondentFilesTable\"");

WriteLiteral("></div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"link-button button-close\"");

// The handler returns whatever modalDialog.close() returns. modalDialog is not defined in this
// markup and must already exist in the page's scripts.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 25 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                                                                      // The close label goes through Write, so it is
                                                                      // HTML-encoded as text content.
                                                                      Write(Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n    </div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

// Opens a global resources object whose keys are fixed names. Only the label values come from the
// Labels resources.
WriteLiteral(">\r\n    var resources = {\r\n        \"CaseId\": \"");

            
            #line 30 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
              // Html.Raw inserts the label unencoded, so the text appears inside the JavaScript
              // string literal exactly as stored in the resource.
              Write(Html.Raw(Labels.CaseId));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Position\": \"");

            
            #line 31 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                 Write(Html.Raw(Labels.Position));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Block\": \"");

            
            #line 32 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
               Write(Html.Raw(Labels.Block));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Question\": \"");

            
            #line 33 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                 Write(Html.Raw(Labels.Question));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Variable\": \"");

            
            #line 34 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                 Write(Html.Raw(Labels.Variable));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Row\": \"");

            
            #line 35 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
             Write(Html.Raw(Labels.Row));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"FileName\": \"");

            
            #line 36 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                 // The FileName key is filled from Labels.Filename, so the object key and the
                 // resource name differ in casing.
                 Write(Html.Raw(Labels.Filename));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"FileSize\": \"");

            
            #line 37 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                 // The value is the size-column label from FileSizeKB, not an actual file size.
                 Write(Html.Raw(Labels.FileSizeKB));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Download\": \"");

            
            #line 38 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                 Write(Html.Raw(Labels.Download));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Delete\": \"");

            
            #line 39 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
               Write(Html.Raw(Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DownloadAll\": \"");

            
            #line 40 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                   Write(Html.Raw(Labels.DownloadAll));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DeleteAll\": \"");

            
            #line 41 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                  Write(Html.Raw(Labels.DeleteAll));

            
            #line default
            #line hidden
// Closes resources and starts a second object holding the title, message and button text for the
// single-file delete confirmation.
WriteLiteral("\"\r\n    };\r\n\r\n    var confirmDeleteFileResources = {\r\n        \"Title\": \"");

            
            #line 45 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
              Write(Html.Raw(Titles.DeleteFile));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Message\": \"");

            
            #line 46 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                 // The message is written raw like the title, so any markup in the resource text
                 // is passed through to the script unchanged.
                 Write(Html.Raw(InlineTexts.DeleteFileConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ConfirmButton\": \"");

            
            #line 47 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                      // Unlike Title and Message, this uses Write without Html.Raw, so the button
                      // text is HTML-encoded; an ampersand would appear as &amp; inside the
                      // string.
                      Write(Labels.Delete);

            
            #line default
            #line hidden
// A third object with the same three keys, for confirming deletion of all files.
WriteLiteral("\"\r\n    };\r\n\r\n    var confirmDeleteAllFilesResources = {\r\n        \"Title\": \"");

            
            #line 51 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
              Write(Html.Raw(Titles.DeleteAllFiles));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Message\": \"");

            
            #line 52 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                 Write(Html.Raw(InlineTexts.DeleteAllFilesConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ConfirmButton\": \"");

            
            #line 53 "..\..\Areas\Survey\Views\Analyze\RespondentFiles.cshtml"
                      // The same Labels.Delete text, encoded again, is reused as the confirm
                      // button for the delete-all dialog.
                      Write(Labels.Delete);

            
            #line default
            #line hidden
// Closes the last object and the script block; the three objects are global variables on the page.
WriteLiteral("\"\r\n    };\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
