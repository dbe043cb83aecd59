/*
 * Renders the dialog for adding or editing one multimedia library item from an ItemEditorModel,
 * inside the dialog layout. Execute first registers two sections for that layout: a styles section
 * with a stylesheet bundle, and a scripts section. The scripts section connects the client-side
 * mediaUpload object to this dialog's container and footer buttons. It also writes model data and
 * localized texts into the page as JavaScript globals. The body then writes a header title and a
 * set of footer buttons, both chosen by whether Model.File.Id is nonzero, and places the upload
 * form through a shared partial.
 */
namespace ASP
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using TelvoTia;
    using A4Survey.Areas.Library.Models;
    using A4Survey.Controllers;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Evsano.API.Library;
    using Evsano.API.Multimedia;
    using Resources;
    using Page = System.Web.UI.Page;
    
    
    /// <summary>
    ///Areas_Library_Views_MultimediaGallery_ItemEditor_cshtml
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Web.Compilation.WebCodeGenerator", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Library/Views/MultimediaGallery/ItemEditor.cshtml")]
    public class _Page_Areas_Library_Views_MultimediaGallery_ItemEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Library.Models.ItemEditorModel>
    {
        #line hidden
        
/// <summary>
/// Casts the current request's HttpApplication to global_asax; the cast throws InvalidCastException
/// if the running application instance is of another type.
/// </summary>
protected global_asax ApplicationInstance
{
    get
    {
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}


        /// <summary>
        /// Called by the Razor view engine to render the page. Output is written in statement
        /// order, but each DefineSection only stores its delegate, which runs later when the layout
        /// renders that section.
        /// </summary>
        public override void Execute()
        {
            
            #line 6 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
   
    // Puts this page's output inside the dialog layout; the styles and scripts sections below
    // appear only where that layout renders them.
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 9 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
// The delegate writes the link tags for the gallery stylesheet bundle when the layout renders the
// "styles" section.
DefineSection("styles", () => {
WriteLiteral("\r\n");
WriteLiteral("    ");


            
            #line 10 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
// Styles.Render emits one link tag for the bundled URL when bundling optimizations are on, or one
// per file in the bundle when they are off.
Write(Styles.Render("~/Content/Style/Fancybox/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 11 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
});

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 13 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
// The "scripts" section carries the upload bundle, the dialog wiring and every value the client
// script reads from the model or the resource files.
DefineSection("scripts", () => {
WriteLiteral("\r\n");
WriteLiteral("    ");


            
            #line 14 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
// The bundle is written before the inline script because that script reads and calls members of
// the mediaUpload object.
Write(Scripts.Render("~/bundles/home/mediaUpload"));

            
            #line default
            #line hidden
// On document ready, the upload container and the footer confirm and cancel buttons are assigned
// to mediaUpload before initMediaUploadControls is called; areaName and controllerName are set
// after that call. The cancel button's handler closes the modal dialog.
WriteLiteral(@"

    <script>
        $(document).ready(function () {
            mediaUpload.uploaderContainer = $("".v-uploadContainer"");
            mediaUpload.submitButton = $("".v-footer .v-confirmButton"");
            mediaUpload.cancelButton = $("".v-footer .v-cancelButton"");

            mediaUpload.initMediaUploadControls();
            mediaUpload.areaName = ""Library"";
            mediaUpload.controllerName = ""MultimediaGallery"";
            mediaUpload.cancelButton.on(""click"", function () { modalDialog.close(); });

");


            
            #line 30 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
              
                // A non-empty confirmationMessage means the model reports a completed save, so the
                // script shows that message for 2000 and refreshes the parent page's multimedia
                // datatable. IsEmpty is true for both null and "", and in either case no success
                // script is written.
                if (!Model.confirmationMessage.IsEmpty())
                {
                    // With AddNew set, the dialog stays open for another item. Otherwise, at the
                    // else branch, the dialog is closed before the same message and refresh.
                    if (Model.AddNew)
                    {
            
            #line default
            #line hidden
WriteLiteral("                    ");
WriteLiteral("\r\n                    a4.showSuccessMessage(\"");


            
            #line 35 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                      // Write HTML-encodes the message before placing it between
                                      // the quotes of the JavaScript string argument.
                                      Write(Model.confirmationMessage);

            
            #line default
            #line hidden
WriteLiteral("\", 2000);\r\n                    a4.parent().multimediaLibrary.datatable.a4datat" +
"able(\"refresh\", true);\r\n                    ");
WriteLiteral("\r\n");


            
            #line 37 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                    }
                    else
                    {
            
            #line default
            #line hidden
WriteLiteral("                    ");
// Closing the dialog comes first here; the success message and the refresh then run against the
// parent page.
WriteLiteral("\r\n                    modalDialog.close();\r\n                    a4.showSuccessMessage(" +
"\"");


            
            #line 40 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                      Write(Model.confirmationMessage);

            
            #line default
            #line hidden
WriteLiteral("\", 2000);\r\n                    a4.parent().multimediaLibrary.datatable.a4datat" +
"able(\"refresh\", true);\r\n                    ");
WriteLiteral("\r\n");


            
            #line 41 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
               

                    }

                }
            

            
            #line default
            #line hidden
// Each confirm button inside the editor container sets the #AddNew element to "True" only when it
// has the addNew class, and to "False" otherwise. This runs on click, before the form is posted.
WriteLiteral("\r\n            $(\".v-confirmButton\", \".v-itemEditorContainer\").on(\"click\", function() {\r" +
"\n                $(\"#AddNew\").val($(this).hasClass(\"addNew\") ? \"True\" : \"False" +
"\");\r\n            });\r\n        });\r\n    </script>\r\n\r\n    <script>\r\n        var MaxR" +
"equestLength = ");


            
            #line 53 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                   // Written without quotes, so the value becomes a JavaScript number; for
                   // example, 4096 yields var MaxRequestLength = 4096;.
                   Write(Model.MaxRequestLength);

            
            #line default
            #line hidden
// imageCategories starts empty and gets one entry per model category from the loop below.
WriteLiteral(";\r\n        var mediaSelector = { imageCategories: [] };\r\n        \r\n");


            
            #line 56 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
            // Each category becomes one push statement; an empty Categories collection leaves the
            // array empty.
            foreach (var category in Model.Categories)
            {
            
            #line default
            #line hidden
WriteLiteral("            ");
WriteLiteral("mediaSelector.imageCategories.push({ \"Id\": \"");


            
            #line 57 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                                                                                    // Id is written inside quotes, so the client sees it
                                                                                                    // as a string even if it is numeric on the server.
                                                                                                    Write(category.Id);

            
            #line default
            #line hidden
WriteLiteral("\", \"Name\": \"");


            
            #line 57 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                                                                                              // JavaScriptStringEncode escapes quotes, backslashes
                                                                                                              // and control characters for a JavaScript string
                                                                                                              // literal, and Html.Raw stops Write from
                                                                                                              // HTML-encoding the result a second time. For
                                                                                                              // example, a name with a double quote in it gets
                                                                                                              // that quote written as \" so the string literal
                                                                                                              // stays closed at the right place.
                                                                                                              Write(Html.Raw(HttpUtility.JavaScriptStringEncode(category.Name)));

            
            #line default
            #line hidden
WriteLiteral("\" });");
WriteLiteral("\r\n");


            
            #line 57 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                                                                                                                                      
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n        var MediaTypes = [\r\n");


            
            #line 60 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
            // Enum.GetValues returns every MediaType member, ordered by underlying value. Each
            // member becomes one object literal followed by a comma, including the last.
            foreach (MediaType type in Enum.GetValues(typeof(MediaType)))
            {
            
            #line default
            #line hidden
WriteLiteral("                ");
WriteLiteral("{ \"Value\": ");


            
            #line 61 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                 // Written unquoted, so whatever ToValueString returns is inserted
                                 // as a literal JavaScript expression.
                                 Write(type.ToValueString());

            
            #line default
            #line hidden
WriteLiteral(", \"Label\": \"");


            
            #line 61 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                                         // Label is the member's name from ToString, written
                                                         // without HTML encoding.
                                                         Write(Html.Raw(type.ToString()));

            
            #line default
            #line hidden
WriteLiteral("\" },");
WriteLiteral("\r\n");


            
            #line 61 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                                                                                         
            }

            
            #line default
            #line hidden
// languageResources holds the localized client-side validation messages, keyed by name, plus the
// localized "All" label. Each value is HTML-encoded by Write and placed inside a JavaScript
// string.
WriteLiteral(@"        ]

        var languageResources = {
            ""NameRequired"": """);


            
            #line 65 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                         Write(ErrorMessages.NameRequired);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DescriptionRequired\": \"");


            
            #line 66 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                Write(ErrorMessages.DescriptionRequired);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FileRequired\": \"");


            
            #line 67 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                         Write(ErrorMessages.FileRequired);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"UrlRequired\": \"");


            
            #line 68 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                        Write(ErrorMessages.UrlRequired);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CategoryRequired\": \"");


            
            #line 69 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                             Write(ErrorMessages.CategoryRequired);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MediaTypeRequired\": \"");


            
            #line 70 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                              Write(ErrorMessages.MediaTypeRequired);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"All\": \"");


            
            #line 71 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                Write(Labels.All);

            
            #line default
            #line hidden
// resources carries the file-too-large and required-field messages as a separate object from
// languageResources.
WriteLiteral("\"\r\n        }\r\n\r\n        var resources = {\r\n            \"FileTooLarge\": \"");


            
            #line 75 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                        Write(ErrorMessages.SelectedFileTooLarge);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"RequiredField\": \"");


            
            #line 76 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                          Write(ErrorMessages.RequiredField);

            
            #line default
            #line hidden
// confirmOverwriteResources and itemExistsResources, at the next object, carry the same four texts
// (title, message, checkbox text and confirm label) with the keys in a different order.
WriteLiteral("\"\r\n        }\r\n\r\n        var confirmOverwriteResources = {\r\n            \"Title\"" +
": \"");


            
            #line 80 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
             Write(Titles.OverwriteExistingFile);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");


            
            #line 81 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                Write(InlineTexts.ConfirmOverwriteFile);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");


            
            #line 82 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                      Write(InlineTexts.OverwriteFile);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");


            
            #line 83 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                       Write(Labels.Confirm);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var itemExistsResources = {\r\n            \"Title\": " +
"\"");


            
            #line 87 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
             Write(Titles.OverwriteExistingFile);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");


            
            #line 88 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                Write(InlineTexts.ConfirmOverwriteFile);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");


            
            #line 89 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                       Write(Labels.Confirm);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");


            
            #line 90 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                      Write(InlineTexts.OverwriteFile);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");


            
            #line 92 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
});

            
            #line default
            #line hidden
// The v-itemEditorContainer class is the scope the confirm-button click handler in the scripts
// section uses to find its buttons.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"modernEditor compact v-itemEditorContainer\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header v-header fixed\"");

WriteLiteral(">\r\n");


            
            #line 94 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
         // A nonzero File.Id marks an existing item being edited; zero means a new item, which
         // gets the generic new-file title.
         if (Model.File.Id != 0)
        {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");


            
            #line 96 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                // String.Format puts the file name into the EditFile pattern. For
                                // example, if the pattern were "Edit {0}" and the name "logo.png",
                                // the title would read "Edit logo.png". Write then HTML-encodes
                                // the result.
                                Write(String.Format(Titles.EditFile, Model.File.Name));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");


            
            #line 97 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
        }
        else
        {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");


            
            #line 100 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                Write(Titles.NewFile);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");


            
            #line 101 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n\r\n    <div");

// The v-uploadContainer class is the element the scripts section assigns to
// mediaUpload.uploaderContainer.
WriteLiteral(" class=\"content v-uploadContainer\"");

WriteLiteral(">\r\n\r\n");


            
            #line 105 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
         // With a file in the model, the shared upload partial gets a MediaUploadModel built from
         // that file and WebPath; otherwise it gets an empty MediaUploadModel. The page's ViewData
         // is passed through in both cases.
         if (Model.File != null)
        {

            
            #line default
            #line hidden
            
            #line 107 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
       Write(Html.Partial("~/Areas/Home/Views/Shared/_MediaUpload.cshtml", new MediaUploadModel(Model.File, Model.WebPath), ViewData));

            
            #line default
            #line hidden
            
            #line 107 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                                                                                                                 
        }
        else
        {

            
            #line default
            #line hidden
            
            #line 110 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
       Write(Html.Partial("~/Areas/Home/Views/Shared/_MediaUpload.cshtml", new MediaUploadModel(), ViewData));

            
            #line default
            #line hidden
            
            #line 110 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                                                                             
        }

            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n    <div");

// The v-footer class is part of the selectors the scripts section uses to find the confirm and
// cancel buttons.
WriteLiteral(" class=\"footer fixed v-footer\"");

WriteLiteral(">\r\n");


            
            #line 112 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
         // An existing item gets only a Save submit button. A new item gets Add, Add-and-new and a
         // hidden addNew field, so the add-another choice is offered only when creating.
         if (Model.File.Id != 0)
        {

            
            #line default
            #line hidden
WriteLiteral("            <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit\"");

WriteLiteral(" class=\"button primary v-confirmButton button-save\"");

// WriteAttribute writes the value attribute with Labels.Save HTML-encoded.
WriteAttribute("value", Tuple.Create(" value=\"", 4763), Tuple.Create("\"", 4793)
            
            #line 113 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4771), Tuple.Create<System.Object, System.Int32>(Labels.Save
            
            #line default
            #line hidden
, 4771), false)
);

WriteLiteral(" />\r\n");


            
            #line 114 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
        }
        else
        {

            
            #line default
            #line hidden
WriteLiteral("            <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit\"");

// The button-add input has no addNew class, so the click handler sets the flag to "False" when it
// is pressed.
WriteLiteral(" class=\"button primary v-confirmButton button-add\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4931), Tuple.Create("\"", 4960)
            
            #line 117 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4939), Tuple.Create<System.Object, System.Int32>(Labels.Add
            
            #line default
            #line hidden
, 4939), false)
);

WriteLiteral(" />\r\n");

// This span carries both v-confirmButton and addNew, so a click on it sets the flag to "True".
WriteLiteral("            <span");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit\"");

WriteLiteral(" class=\"button v-confirmButton addNew button-addandnew\"");

WriteLiteral(">");


            
            #line 120 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                                                                                          Write(Labels.AddAndNew);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

// The hidden field is posted under the name addNew and starts as "False", so a submission with no
// flag-setting click posts "False".
WriteLiteral("            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" name=\"addNew\"");

WriteLiteral(" id=\"addNew\"");

WriteLiteral(" value=\"False\"");

WriteLiteral(" />\r\n");


            
            #line 123 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
        }

            
            #line default
            #line hidden
// Cancel is written for both new and existing items; mediaUpload.cancelButton selects it through
// ".v-footer .v-cancelButton", and its click closes the dialog.
WriteLiteral("        <span");

WriteLiteral(" class=\"link-button v-cancelButton button-cancel\"");

WriteLiteral(">");


            
            #line 124 "..\..\Areas\Library\Views\MultimediaGallery\ItemEditor.cshtml"
                                                                     Write(Labels.Cancel);

            
            #line default
            #line hidden
// Closes the footer and the outer editor container opened at the start of the body.
WriteLiteral("</span>\r\n    </div>\r\n</div>");


        }
    }
}
#pragma warning restore 1591
