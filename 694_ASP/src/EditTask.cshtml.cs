/*
 * Renders the dialog form for editing a panelist export task, bound to a
 * PanelistExportTaskViewModel and placed inside the dialog layout. Execute writes markup in page
 * order. It first registers a styles section and a scripts section for the layout to place. It
 * then opens a form that carries the task's identity and filter state in hidden fields, collects
 * the task name, the file name, the FTP delivery settings and a group of extra export columns, and
 * embeds a panelist filter editor produced by another controller action. Every field is written
 * regardless of model values, so showing or hiding parts of the form is left to styles and client
 * script.
 */
namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;

    #line 1 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
    using A4Survey;

    #line default
    #line hidden

    #line 1 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
    using A4Survey.Areas.Panel.ViewModels;

    #line default
    #line hidden

    #line 2 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
    using A4Survey.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
    using Evsano.API.Enums;

    #line default
    #line hidden

    #line 4 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
    using Resources;

    #line default
    #line hidden

    /// <summary>
    /// Deriving from WebViewPage with the view model as type argument gives Model that type. This
    /// lets the lambda-based Html helpers below take field names and metadata from the property
    /// expressions.
    /// </summary>
    public class _Page_Areas_Panel_Views_PanelistExportations_EditTask_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Panel.ViewModels.PanelistExportTaskViewModel> {

        public _Page_Areas_Panel_Views_PanelistExportations_EditTask_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax on every read, and throws
        /// InvalidCastException if the application is of another type. Execute never reads it.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Runs once per request and writes the page body in document order. The two section
        /// delegates run only when the layout asks for them, so the layout, not this method,
        /// decides where their output lands.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

// The layout renders this block where it asks for its styles section. If the layout never requests
// it, the bundles below are not emitted at all.
DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 7 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
// Styles.Render emits link tags for the named bundle. With optimizations on this is one combined
// file; with them off it is one tag per file in the bundle.
Write(Styles.Render("~/Content/Style/Fancybox/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 8 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
Write(Styles.Render("~/Content/Style/Panel/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

// Script order inside this section matters: the three bundles are written first and the inline
// block after them, so all of them load before the globals below are declared.
DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 11 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
// Like the other bundles here, this one is resolved by its virtual path, and a path with no
// registered bundle renders nothing useful. Renaming a bundle therefore means changing this string
// too.
Write(Scripts.Render("~/bundles/panel/panelistExport"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 12 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
// Rendered between the export bundle and the edit-export bundle. Browsers run classic script tags
// in document order, so code in a later bundle can use what an earlier one defined at load time.
Write(Scripts.Render("~/bundles/panel/SampleEditor"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 13 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
Write(Scripts.Render("~/bundles/panel/panelistEditExport"));

            
            #line default
            #line hidden
// Declares page-level globals after the bundle tags. Bundle code that reads isSampleEditor,
// isExpandedPanelistFilter or localizableTexts as soon as it loads runs before these lines. Only
// code that runs later, such as handlers or deferred callbacks, sees the values set here.
WriteLiteral(@"
    

<script type=""text/javascript"">
        var isSampleEditor = true;
        var isExpandedPanelistFilter = false;   
        var localizableTexts = {
            ""Variable"": """);

            
            #line 20 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                     // Variable and Value are written with Html.Raw, so the label text goes into
                     // the script untouched, unlike the Date and NumberOfDays entries below. The
                     // text still ends up between double quotes, so each translation has to be
                     // something that can sit inside a JavaScript string literal.
                     Write(Html.Raw(Labels.Variable));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Value\": \"");

            
            #line 21 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                    Write(Html.Raw(Labels.Value));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Date\": \"");

            
            #line 22 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                  // These two labels go through Write, so they are HTML-encoded inside a
                  // JavaScript string. A translation with an apostrophe or ampersand reaches the
                  // script as an entity such as &#39; rather than the character itself.
                  Write(Labels.Date);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NumberOfDays\": \"");

            
            #line 23 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                         // The resource property is spelled NumberofDays while the script key is
                         // NumberOfDays. Client code looks the entry up by the key string, so
                         // renaming one does not rename the other.
                         Write(Labels.NumberofDays);

            
            #line default
            #line hidden
// Closes the localizableTexts object, the script block and the section. Any further label needed
// by the client has to be added before this closing brace, as another "key": "value" pair.
WriteLiteral("\"\r\n        }\r\n</script>\r\n");

});

WriteLiteral("\r\n");

            
            #line 26 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
  
    // Setting Layout inside Execute still works after the sections are defined, because the
    // framework renders the layout only once this page body is done. The layout then pulls in the
    // body and the styles and scripts sections.
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 31 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
 // BeginForm with no arguments posts to the current URL with method post. The using block writes
 // the closing form tag when it is disposed at the end of Execute. Everything rendered in between,
 // including the embedded filter editor, therefore belongs to this one form.
 using (Html.BeginForm())
{

            
            #line default
            #line hidden
// The SampleEditor id and the modernEditor compact classes are the outer hooks for styling and
// script. They match the isSampleEditor flag set in the scripts section.
WriteLiteral("    <div");

WriteLiteral(" id=\"SampleEditor\"");

WriteLiteral(" class=\"modernEditor compact\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 34 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        // Titles.ExportPanelists goes through Write, so it is HTML-encoded before
                        // it reaches the dialog header.
                        Write(Titles.ExportPanelists);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 36 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
            
            
            #line default
            #line hidden
            
            #line 36 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
       // HiddenFor takes its value from ModelState when the same field was posted and the form is
       // shown again, and from the model otherwise. Because of this, Copy survives a failed
       // validation round trip unchanged.
       Write(Html.HiddenFor(x => x.Copy));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("            ");

            
            #line 38 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
            
            
            #line default
            #line hidden
            
            #line 38 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
       // FilterDefinition is both written here and passed to the filter editor action further
       // down. The hidden input holds the value as it was at render time, and nothing on the
       // server side of this page changes it before posting.
       Write(Html.HiddenFor(x => x.FilterDefinition));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("            ");

            
            #line 40 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
            
            
            #line default
            #line hidden
            
            #line 40 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
       // TaskId travels only through this hidden field, so it is the one piece of the posted form
       // that says which task is being edited.
       Write(Html.HiddenFor(x => x.TaskId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <div");

WriteLiteral(" class=\"taskField\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 43 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                
            
            #line default
            #line hidden
            
            #line 43 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
           // Passing Labels.Name as the label text replaces the display name taken from metadata.
           // The label's for attribute still comes from the TaskName expression, so clicking the
           // label focuses the textbox below.
           Write(Html.LabelFor(x => x.TaskName, Labels.Name));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 44 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                
            
            #line default
            #line hidden
            
            #line 44 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
           // The textbox gets its name and id from the TaskName expression, which is what model
           // binding matches on post. Its extra attributes come from the project helper called
           // with the "input-name" key.
           Write(Html.TextBoxFor(x => x.TaskName, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n");

WriteLiteral("            ");

            
            #line 46 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
            
            
            #line default
            #line hidden
            
            #line 46 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
       // Renders an empty placeholder unless ModelState holds errors for TaskName, for example
       // after a post that failed validation. It sits outside the taskField div, so the message
       // shows below the name row rather than inside it.
       Write(Html.ValidationMessageFor(x => x.TaskName));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <div");

WriteLiteral(" class=\"taskField\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 49 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                
            
            #line default
            #line hidden
            
            #line 49 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
           // The label text comes from the resource file, and its for attribute points at the
           // textbox generated just below from the same expression.
           Write(Html.LabelFor(x => x.DestinationFileName, Labels.DestinationFileName));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 50 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                
            
            #line default
            #line hidden
            
            #line 50 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
           // DestinationFileName is bound the same way as TaskName, through its expression name
           // and the same attribute helper.
           Write(Html.TextBoxFor(x => x.DestinationFileName, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"checkbox-parent-section\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"taskField checkbox-section\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 57 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 57 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
               // CheckBoxFor writes the checkbox plus a hidden input with value false under the
               // same name. Browsers leave unchecked boxes out of a post, so the hidden input is
               // what lets the binder see false instead of no value.
               Write(Html.CheckBoxFor(x => Model.PublishToFTP, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                    ");

            
            #line 58 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 58 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
               // The label comes after the checkbox in the markup, so the text renders to the
               // right of the box. Clicking it toggles the box through the shared for/id pair.
               Write(Html.LabelFor(x => Model.PublishToFTP, InlineTexts.PublishToFTP));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n                <div");

// The ftpSettings block is written whether PublishToFTP is true or false. The checkbox above only
// changes what is posted, and any hiding of these fields has to happen on the client.
WriteLiteral(" id=\"ftpSettings\"");

WriteLiteral(" class=\"checkbox-subsection\"");

WriteLiteral(">\r\n\r\n                    <hr />\r\n\r\n                    <div");

WriteLiteral(" class=\"taskField\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 64 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 64 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // These FTP fields bind through lambdas written as x => Model.Member rather
                   // than x => x.Member. They still post under plain member names such as
                   // FTPAddress, the same as the other fields.
                   Write(Html.LabelFor(x => Model.FTPAddress, Labels.ServerAddress));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 65 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 65 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.TextBoxFor(x => Model.FTPAddress, Model.FTPAddress));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"taskField\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 69 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 69 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // FTPUsername is labelled with the general UserName resource, so changing that
                   // text also changes this label.
                   Write(Html.LabelFor(x => Model.FTPUsername, Labels.UserName));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 70 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 70 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.TextBoxFor(x => Model.FTPUsername, Model.FTPUsername));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"taskField\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 74 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 74 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.FTPPassword, Labels.Password));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 75 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 75 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // PasswordFor does not write the model's current value into the input. When an
                   // existing task is opened, this box starts empty, and the post carries whatever
                   // the user types, including nothing.
                   Write(Html.PasswordFor(x => Model.FTPPassword));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"taskField\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 79 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 79 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // The folder value is shown in a plain textbox, the same way as the address and
                   // user name above.
                   Write(Html.LabelFor(x => Model.FTPFolder, Labels.Folder));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 80 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 80 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.TextBoxFor(x => Model.FTPFolder, Model.FTPFolder));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"taskField\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 84 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 84 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // Unlike its neighbours, this label uses the x => x.FTPSecurity form, but the
                   // field name it produces is the same FTPSecurity used by the dropdown below.
                   Write(Html.LabelFor(x => x.FTPSecurity, Labels.Security));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 85 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 85 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // The dropdown comes from a project helper over the FTPSecurity enum, and the
                   // currently saved value is the one it has to show as selected.
                   Write(Html.EnumDropDownListCustomFor(x => Model.FTPSecurity));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n                    <div");

// The sftpPrivateKey row is always written, whatever the FTPSecurity value. Its id is a stable
// handle for client code that deals with this row on its own.
WriteLiteral(" id=\"sftpPrivateKey\"");

WriteLiteral(" class=\"taskField\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 89 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 89 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.OpenSSHPrivateKey, Labels.OpenSSHPrivateKey));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 90 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 90 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // TextAreaFor writes the stored key as the element's content, HTML-encoded. A
                   // multi-line key therefore keeps its line breaks when the form is shown and
                   // posted again.
                   Write(Html.TextAreaFor(x => Model.OpenSSHPrivateKey));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"taskField\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 95 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 95 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // CompressFiles sits inside the ftpSettings block, so it shares that block's
                   // visibility on the page. It is still posted with the rest of the form, with
                   // the hidden false input added by CheckBoxFor.
                   Write(Html.CheckBoxFor(x => Model.CompressFiles, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 96 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 96 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.CompressFiles, Labels.CompressFiles));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"taskField\"");

// The empty label keeps the link lined up with the input column of the rows above.
WriteLiteral(">\r\n                        <label></label>\r\n                        <a");

// The anchor has no href and no onclick here, so clicking it does nothing unless client script
// binds to the h-testConnection class.
WriteLiteral(" class=\"inline-link h-testConnection\"");

WriteLiteral(">");

            
            #line 100 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                                                                   // Labels.TestConnection is HTML-encoded like the
                                                                   // other text written with Write.
                                                                   Write(Labels.TestConnection);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n            <hr />\r\n            <div");

WriteLiteral(" class=\"panelistFilter modalPopupView\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 106 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                
            
            #line default
            #line hidden
            
            #line 106 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
           // Html.Action runs the PanelistFilterFromDefinition action of the Panelists controller
           // as a child request while this page renders, and writes its output in place. The
           // current FilterDefinition is passed as a route value. An exception in that action
           // aborts this page's render. Because the output lands inside the form, any inputs it
           // renders are posted along with this task.
           Write(Html.Action("PanelistFilterFromDefinition", "Panelists", new { filterDefinition = Model.FilterDefinition }));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            \r\n            <div");

// The additional-options block follows the filter editor, with a caret icon next to its title.
WriteLiteral(" class=\"filter-section topSection additional-options\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"exportation-section-header\"");

WriteLiteral(">\r\n                    <h3");

WriteLiteral(" class=\"exportation-subsection-title\"");

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"fa fa-caret-down\"");

WriteLiteral("></span>\r\n                        <span>");

            
            #line 112 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                         Write(Titles.AdditionalOptions);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    </h3>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"exportation-section-content\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"panelistOptions\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 116 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 116 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // Nested expressions produce dotted field names such as
                   // AdditionalExportOptions.ConvertToAge. These names let the model binder fill
                   // the nested options object on post. Each of the ten option checkboxes in this
                   // block follows the same checkbox-then-label pattern.
                   Write(Html.CheckBoxFor(x => Model.AdditionalExportOptions.ConvertToAge, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 117 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 117 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.AdditionalExportOptions.ConvertToAge, Labels.ConvertToAge));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"panelistOptions\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 120 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 120 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.CheckBoxFor(x => Model.AdditionalExportOptions.ConvertToLabels, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 121 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 121 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.AdditionalExportOptions.ConvertToLabels, Labels.ConvertToLabels));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"panelistOptions\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 124 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 124 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // Each Days... option is a boolean checkbox here, so the view records only
                   // whether the column is wanted, not any value for it.
                   Write(Html.CheckBoxFor(x => Model.AdditionalExportOptions.DaysSinceCompletion, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 125 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 125 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.AdditionalExportOptions.DaysSinceCompletion, Labels.DaysSinceCompletion));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"panelistOptions\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 128 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 128 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.CheckBoxFor(x => Model.AdditionalExportOptions.DaysSinceLastEmail, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 129 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 129 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.AdditionalExportOptions.DaysSinceLastEmail, Labels.DaysSinceLastEmail));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"panelistOptions\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 132 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 132 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.CheckBoxFor(x => Model.AdditionalExportOptions.DaysSinceLastActivity, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 133 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 133 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.AdditionalExportOptions.DaysSinceLastActivity, Labels.DaysSinceLastActivity));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"panelistOptions\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 136 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 136 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.CheckBoxFor(x => Model.AdditionalExportOptions.DaysSinceLastSampled, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 137 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 137 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.AdditionalExportOptions.DaysSinceLastSampled, Labels.DaysSinceLastSampled));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"panelistOptions\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 140 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 140 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // The NumberOf... checkboxes below follow the same dotted naming, so adding an
                   // option to the nested object needs a matching checkbox and label pair here for
                   // it to be editable.
                   Write(Html.CheckBoxFor(x => Model.AdditionalExportOptions.NumberOfSamples, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 141 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 141 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.AdditionalExportOptions.NumberOfSamples, Labels.NumberOfSamples));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"panelistOptions\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 144 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 144 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.CheckBoxFor(x => Model.AdditionalExportOptions.NumberOfCompletedSurveys, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 145 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 145 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.AdditionalExportOptions.NumberOfCompletedSurveys, Labels.NumberOfCompletedSurveys));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"panelistOptions\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 148 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 148 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.CheckBoxFor(x => Model.AdditionalExportOptions.NumberOfParticipations, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 149 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 149 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.AdditionalExportOptions.NumberOfParticipations, Labels.NumberOfParticipations));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"panelistOptions\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 152 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 152 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.CheckBoxFor(x => Model.AdditionalExportOptions.NumberOfEmailsSent, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 153 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 153 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.AdditionalExportOptions.NumberOfEmailsSent, Labels.NumberOfEmailsSent));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"panelistOptions\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 156 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 156 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   // NumberOfSmsSent is the last option. Any new option row belongs before the
                   // clear div that follows the final row.
                   Write(Html.CheckBoxFor(x => Model.AdditionalExportOptions.NumberOfSmsSent, Html.GetHtmlAttributes("input-name")));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 157 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 157 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                   Write(Html.LabelFor(x => Model.AdditionalExportOptions.NumberOfSmsSent, Labels.NumberOfSmsSent));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

// The empty div with the clear class ends the run of panelistOptions rows, so the dialog footer
// starts below all ten options.
WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary button-save\"");

// Writes the submit button's value attribute from Labels.Save, HTML-encoded. Clicking the button
// posts the whole form, hidden fields included, to the current URL.
WriteAttribute("value", Tuple.Create(" value=\"", 9022), Tuple.Create("\"", 9052)
, Tuple.Create(Tuple.Create("", 9030), Tuple.Create<System.Object, System.Int32>(Labels.Save
, 9030), false)
);

WriteLiteral(" />\r\n            <span");

WriteLiteral(" class=\"link-button button-cancel\"");

// Cancel is a span rather than a button, so it can never submit the form. Its click calls
// modalDialog.close in the browser and returns that call's result.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 161 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
                                                                                  Write(Labels.Cancel);

            
            #line default
            #line hidden
// Closes the content and editor divs. The form's own closing tag comes from disposing the
// BeginForm block just after this.
WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

            
            #line 164 "..\..\Areas\Panel\Views\PanelistExportations\EditTask.cshtml"
}

            
            #line default
            #line hidden
        }
    }
}
