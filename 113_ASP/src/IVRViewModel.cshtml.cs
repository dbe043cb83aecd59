/*
 * Renders the dialog for editing an IVR module as one form that posts to the Modules controller.
 * The form carries the module's identity and state flags in hidden fields, offers text boxes for
 * name, originating phone number and phone template, and an autocomplete for the telephony server.
 * It also holds an editable table that pairs DNIS values with scripts and line limits. Execute
 * writes markup in document order, while the scripts and styles sections are stored as delegates
 * for the dialog layout to place. Client script gets localized labels through a resources object,
 * and the DNIS table sits beside a separate empty template row.
 */
#pragma warning disable 1591

namespace ASP
{
    using A4Survey.Areas.Project.Models;
    using A4Survey.Helpers;
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
    
    #line default
    #line hidden
    
    
    #line 2 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    
    #line 3 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    
    
    #line 4 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Strongly typed to IVRViewModel, so Model and every lambda passed to the Html helpers below
    /// resolve against that model's properties, and a renamed model property breaks the matching
    /// helper call here.
    /// </summary>
    public class _Page_Areas_Project_Views_Modules_IVRViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.IVRViewModel>
    {
        public _Page_Areas_Project_Views_Modules_IVRViewModel_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax; an explicit cast like
        /// this throws InvalidCastException if the running application instance is of some other
        /// type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Produces the whole response body; because Layout is set first, everything written here
        /// becomes the body of the dialog layout, which also decides where the scripts and styles
        /// sections are emitted.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 6 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
  
    // The dialog layout supplies the surrounding page, so this view only renders the form and its
    // two sections.
    Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";
    // Sets the default tab only when nothing earlier in the request set ViewBag.ActiveTab, so a
    // value chosen by the controller is kept rather than overwritten with INFORMATION.
    if (ViewBag.ActiveTab == null) { ViewBag.ActiveTab = "INFORMATION"; }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


// DefineSection stores this lambda instead of running it now; its writes happen later, at the
// point where the layout renders the scripts section, not at this position in the body.
DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 14 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
// Writes the script references for the modules bundle before the inline script, so the bundle's
// code is loaded ahead of the resources object declared below.
Write(Scripts.Render("~/bundles/project/modules"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// The resources object gives client script localized labels under fixed keys; FirstName and
// LastName take the grid variants of the labels, while the other keys use labels of the same name.
WriteLiteral(">\r\n        var resources = {\r\n            \"UserName\": \"");

            
            #line 17 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                       // Html.Raw skips HTML encoding, so each label's stored text is written
                       // exactly as it is between the double quotes of the JavaScript string.
                       Write(Html.Raw(Resources.Labels.UserName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FirstName\": \"");

            
            #line 18 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                      Write(Html.Raw(Resources.Labels.FirstNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastName\": \"");

            
            #line 19 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                     Write(Html.Raw(Resources.Labels.LastNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Select\": \"");

            
            #line 20 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                    Write(Html.Raw(Resources.Labels.Select));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Unselect\": \"");

            
            #line 21 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                      Write(Html.Raw(Resources.Labels.Unselect));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchUserGroups\": \"");

            
            #line 22 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                            Write(Html.Raw(Resources.Labels.SearchUserGroups));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchUsers\": \"");

            
            #line 23 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                       Write(Html.Raw(Resources.Labels.SearchUsers));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

WriteLiteral("\r\n");


// Like the scripts section, this lambda runs only when the layout renders the styles section,
// adding the project stylesheet bundle there.
DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 28 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
Write(Styles.Render("~/Content/Style/Project/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

            
            #line 33 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
 // The using block writes the opening form tag now and the closing tag when the block is disposed
 // at its end, so every field and button below, footer included, lies inside the form posted to
 // EditPronto on Modules.
 using (Html.BeginForm("EditPronto", "Modules")) { 

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor compact v-editModule\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 35 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
   // The title partial receives the whole model rather than a single property, so it can read any
   // field of the module being edited.
   Write(Html.Partial("Controls/_ProntoModuleDialogTitle", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 37 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
       // These hidden fields send the module's identity and flags back with the post, so the
       // receiving action can tell which module and project it is saving; dropping one means the
       // post carries no value for that property.
       Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 38 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
       Write(Html.HiddenFor(x => x.ProjectId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 39 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
       Write(Html.HiddenFor(x => x.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 40 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
       Write(Html.HiddenFor(x => x.ProntoModuleType));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 41 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
       Write(Html.HiddenFor(x => x.IsReadOnly));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 42 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
       Write(Html.HiddenFor(x => x.IsManual));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 43 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
       Write(Html.HiddenFor(x => x.CanModify));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 44 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
       // Posts the runtime type of the model converted to a string, not the declared view model
       // type, so an instance of a derived class would report its own full type name here.
       Write(Html.Hidden("ModelName", Model.GetType()));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 47 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
           // UsersOrGroups travels only as a hidden value; nothing else in this view displays or
           // edits it.
           Write(Html.HiddenFor(x => x.UsersOrGroups));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        \r\n");

WriteLiteral("                ");

            
            #line 49 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
           // The name field passes Model.IsReadOnly to GetHtmlAttributes together with its css
           // class, whereas the phone number field in the next call passes only the class, so the
           // two may be treated differently for read-only modules.
           Write(Html.SectionTextBoxFor(x => x.Name, Resources.Labels.ModuleName, htmlAttributes: Html.GetHtmlAttributes("input-name", Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 51 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
           Write(Html.SectionTextBoxFor(x => x.OriginatingPhoneNumber, Resources.Labels.OriginatingPhoneNumber, htmlAttributes: Html.GetHtmlAttributes("input-phone")));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 53 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
           // The phone template text box and the hidden PhoneTemplateId after it are separate
           // fields, so the template's visible text and its id are posted under different names.
           Write(Html.SectionTextBoxFor(x => x.PhoneTemplate, Resources.Labels.PhoneTemplate, htmlAttributes: Html.GetHtmlAttributes("h-phoneTemplate-autocomplete", Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 54 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
           Write(Html.HiddenFor(x => x.PhoneTemplateId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 56 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
           // The type arguments fix the display property as string and the value property as int?,
           // so ProntoNo can be posted as null when no telephony server is chosen.
           Write(Html.SectionAutoCompleteFor<IVRViewModel, string, int?>(x => x.ProntoName, x => x.ProntoNo, Resources.Labels.TelephonyServer, htmlAttributes: Html.GetHtmlAttributes("h-prontoServers-autocomplete", Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                <div");

WriteLiteral(" class=\"specialcontent\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 59 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                              // Labels the DNIS block with the DNIS resource text but binds the
                              // label to LineAssignment, whose own editor is rendered after this
                              // block.
                              Write(Html.LabelFor(x => x.LineAssignment, Resources.Labels.DNIS));

            
            #line default
            #line hidden
WriteLiteral(":</div>\r\n                    <div");

WriteLiteral(" class=\"ivrscriptsContent v-dnisDynamicGridEditorContainer\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"dynamic-editor v-dynamicEditor v-conditionControl\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

            
            #line 61 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                       // Shows any ModelState error stored under the key UniqueDNIS; since that
                       // key matches no model property, a message appears only when server code
                       // adds an error under exactly this name.
                       Write(Html.ValidationMessage("UniqueDNIS"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            <table");

WriteLiteral(" class=\"dataTable dnis-table v-dynamicEditorTable\"");

WriteLiteral(">\r\n                                <thead>\r\n                                    <tr>\r\n   " +
"                                     <th>#</th>\r\n                                        " +
"<th>");

            
            #line 66 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                                        Write(Resources.Labels.DNIS);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                                        <th>");

            
            #line 67 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                                        Write(Resources.Labels.ScriptName);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                                        <th>");

            
            #line 68 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                                        Write(Resources.Labels.MaxLines);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                                    </tr>\r\n                                </t" +
"head>\r\n                                <tbody");

WriteLiteral(" class=\"v-dynamicTableBody v-itemsContainer\"");

WriteLiteral(">\r\n");

            
            #line 71 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                                     // When the list is empty, one row built with "Default" and
                                     // 999 is appended to Model.IvrScripts itself before
                                     // rendering, so the table always shows at least one row and
                                     // the model is changed as a side effect; ToList copies the
                                     // sequence only to count it.
                                     if (Model.IvrScripts.ToList().Count < 1)
                                    {
                                        Model.IvrScripts.Add(Model.GetEmptyIvrScriptTemplate("Default", 999));
                                    }
                                

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                                    ");

            
            #line 74 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                               // EditorFor on the collection renders the IVR script editor
                               // template once per item with indexed field names, such as entries
                               // under IvrScripts with positions 0, 1 and so on, which lets model
                               // binding rebuild the list on post; the anonymous object becomes
                               // extra view data for the template.
                               Write(Html.EditorFor(m => m.IvrScripts, new { readOnly = false }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </tbody>\r\n                            </table>\r" +
"\n                            <div");

WriteLiteral(" class=\"error\"");

WriteLiteral(">");

            
            #line 76 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                                    // Shows validation errors recorded against the IvrScripts
                                    // collection as a whole, separate from the UniqueDNIS message
                                    // at the top of the block.
                                    Write(Html.ValidationMessageFor(m => m.IvrScripts));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n                            <div");

WriteLiteral(" id=\"");

            
            #line 78 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                                              // The div's id is the collection's HTML field name,
                                              // so client code can look up which field name the
                                              // rows in this editor belong to.
                                              Write(Html.NameFor(m => m.IvrScripts));

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" class=\"editorControlName\"");

WriteLiteral("></div>\r\n                            <div");

WriteLiteral(" class=\"new-item v-newItems\"");

WriteLiteral(">\r\n                                <table>\r\n                                    <tbod" +
"y");

WriteLiteral(" class=\"v-newItemBody\"");

WriteLiteral(">\r\n");

            
            #line 82 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                                         // RenderPartial writes straight to the output instead of
                                         // returning a string, so it is called as a statement.
                                         // This empty row, built with "DNIS" and 0, sits in the
                                         // new-item block outside the main table body and is
                                         // rendered through the partial rather than EditorFor, so
                                         // its fields are not named under the IvrScripts
                                         // collection's indexed prefix.
                                         Html.RenderPartial("EditorTemplates/IVRScriptModel", Model.GetEmptyIvrScriptTemplate("DNIS", 0));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    </tbody>\r\n                                </t" +
"able>\r\n                            </div>\r\n\r\n                            <span");

// The add button sits inside the same dynamic-editor container as the table and the template row,
// the block that the v- class hooks mark for client script.
WriteLiteral(" class=\"button primary add-row v-addRow button-add\"");

WriteLiteral(">");

            
            #line 86 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                                                                                              Write(Resources.Labels.Add);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                        </div>\r\n                    </div>\r\n                 " +
"</div>\r\n\r\n");

WriteLiteral("                ");

            
            #line 91 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
           // LineAssignment gets its own editor template after the DNIS block closes, still inside
           // the form, so its values are posted with the rest of the module.
           Write(Html.EditorFor(m => m.LineAssignment));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n");

            
            #line 94 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
             // Save and Cancel appear only when Model.CanModify is true; otherwise the footer
             // offers just Close, so a module that cannot be modified still renders its fields but
             // has no submit button.
             if (Model.CanModify)
            {

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary button-save\"");

WriteLiteral(" value=\"");

            
            #line 96 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                                                                               Write(Resources.Labels.Save);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n");

WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-cancel\"");

// Cancel does not submit the form; it calls modalDialog.close in client script and returns its
// result from the click handler.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 97 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                                                                                    Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 98 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-close\"");

// Close behaves like Cancel, calling modalDialog.close, and is the only way out of the dialog when
// the module cannot be modified.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 100 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
                                                                                   Write(Resources.Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 101 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
            }

            
            #line default
            #line hidden
// Closes the editor markup; the closing form tag follows when the using block ends right after
// this write.
WriteLiteral("        </div>\r\n    </div>\r\n");

            
            #line 103 "..\..\Areas\Project\Views\Modules\IVRViewModel.cshtml"
}

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
