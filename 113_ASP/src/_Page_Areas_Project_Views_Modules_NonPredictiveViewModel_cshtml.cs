/*
 * Renders an edit dialog for a non-predictive module as an HTML form that posts to the EditPronto
 * action of the Modules controller. Execute picks the dialog layout and reads the starting tab
 * from ViewBag. It then registers a scripts section, which loads the modules bundle and a table of
 * localized labels for client code, and a styles section; the layout writes both out. The body
 * writes hidden fields that carry the model's identity and flags back on submit, followed by three
 * tabs: properties, the shared user tab, and agent settings. The footer shows Save and Cancel only
 * when the model allows changes, and otherwise shows a single Close link.
 */
namespace ASP
{
    using System;
    using System.Dynamic;
    using System.IO;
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
    using A4Survey;
    using A4Survey.Helpers;
    using A4Survey.Areas.Project.Models;
    
    #line 2 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
    using resources = Resources.Labels;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
    using Evsano.API;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
    using Evsano.API.Projects;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
    using Evsano.API.MultiMode;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    /// <summary>
    /// View page typed to NonPredictiveViewModel, so Model and every lambda such as x =&gt; x.Id
    /// work against that type, and each field name comes from the expression path.
    /// </summary>
    public class _Page_Areas_Project_Views_Modules_NonPredictiveViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.NonPredictiveViewModel>
    {
        public _Page_Areas_Project_Views_Modules_NonPredictiveViewModel_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax; an object of another type makes the
        /// explicit cast throw InvalidCastException, and a null one gives null.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole page in one pass, in source order. Each DefineSection call only stores
        /// a delegate, which runs later when the layout asks for that section, so the section
        /// markup is written where the layout places it and not here.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 2 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
  
    // The layout runs after this body, so setting it anywhere in Execute has the same effect; the
    // scripts and styles sections below only appear if this layout renders them.
    Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";
    // ViewBag is dynamic, so ActiveTab is dynamic as well. If the controller set nothing, the
    // value is "properties", which matches the data-tab of the first tab below. For example,
    // ViewBag.ActiveTab = "Advanced" writes tab="Advanced" into the hidden activeTab div.
    var ActiveTab = ViewBag.ActiveTab != null ? ViewBag.ActiveTab : "properties";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 7 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"

            
            #line default
            #line hidden

// Body of the "scripts" section, deferred until the layout renders it.
DefineSection("scripts", 
            () => {
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 9 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
// Scripts.Render writes script tags for the bundle: one tag when bundling is on, one per file when
// it is off. These tags come before the inline block, so the global resources object exists only
// after that later block has run.
Write(Scripts.Render("~/bundles/project/modules"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Opens a global JavaScript object that maps fixed keys to localized label text for client code.
// Each value goes inside a double-quoted string literal, and Html.Raw writes it there verbatim,
// without HTML encoding.
WriteLiteral(">\r\n        var resources = {\r\n            \"UserName\": \"");

            
            #line 12 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                     Write(Html.Raw(Labels.UserName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FirstName\": \"");

            
            #line 13 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                      // The FirstName and LastName keys take the grid variants of the labels,
                      // FirstNameGrid and LastNameGrid, not labels of the same name.
                      Write(Html.Raw(Labels.FirstNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastName\": \"");

            
            #line 14 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                     Write(Html.Raw(Labels.LastNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Select\": \"");

            
            #line 15 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.Raw(Labels.Select));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Unselect\": \"");

            
            #line 16 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                     Write(Html.Raw(Labels.Unselect));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchUserGroups\": \"");

            
            #line 17 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                             Write(Html.Raw(Labels.SearchUserGroups));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchUsers\": \"");

            
            #line 18 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                        Write(Html.Raw(Labels.SearchUsers));

            
            #line default
            #line hidden
// Ends the object literal; the last entry has no trailing comma before the closing brace.
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            
            #line 21 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
}
            );

WriteLiteral("\r\n");

// Body of the "styles" section, also deferred to the layout; it writes link tags for the project
// stylesheet bundle.
DefineSection("styles", 
            () => {
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 23 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
Write(Styles.Render("~/Content/Style/Project/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 24 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
}
            );

WriteLiteral("\r\n");

            
            #line 26 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
// BeginForm writes the opening form tag with an action URL built from route values for
// Modules/EditPronto, using POST by default. Disposing it at the end of the using block writes the
// closing tag, so everything written inside this block, footer buttons included, belongs to the
// form.
using (Html.BeginForm("EditPronto", "Modules"))
{

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor compact v-editModule\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 28 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
   // The title partial gets the same model instance explicitly.
   Write(Html.Partial("Controls/_ProntoModuleDialogTitle", Model)); 

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 30 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
       // These hidden fields carry identity and flags back to the posting action, which has no
       // other way to learn them. HiddenFor takes a value already in ModelState before the model's
       // own value, so after a failed post the re-rendered page shows the submitted values.
       Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 31 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
       Write(Html.HiddenFor(x => x.ProjectId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 32 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
       Write(Html.HiddenFor(x => x.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 33 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
       Write(Html.HiddenFor(x => x.ProntoModuleType));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 34 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
       // IsReadOnly and CanModify also post back as plain hidden values. The footer's choice of
       // buttons is made from the model on the server, not from these fields.
       Write(Html.HiddenFor(x => x.IsReadOnly));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 35 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
       Write(Html.HiddenFor(x => x.CanModify));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 36 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
       Write(Html.HiddenFor(x => x.CaseServerId));

            
            #line default
            #line hidden
WriteLiteral("            \r\n");

WriteLiteral("            ");

            
            #line 37 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
       // Model.GetType() is turned into text with Type.ToString, which gives the
       // namespace-qualified name of the runtime type, so a subclass instance posts the subclass
       // name. A null Model throws here.
       Write(Html.Hidden("ModelName", Model.GetType()));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <div");

WriteLiteral(" id=\"activeTab\"");

WriteLiteral(" class=\"hidden\"");

// WriteAttribute HTML-encodes the value. A null or false value drops the attribute entirely, and
// the "properties" fallback above keeps a missing ViewBag entry from doing that.
WriteAttribute("tab", Tuple.Create(" tab=\"", 1627), Tuple.Create("\"", 1643)
            
            #line 39 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
, Tuple.Create(Tuple.Create("", 1633), Tuple.Create<System.Object, System.Int32>(ActiveTab
            
            #line default
            #line hidden
, 1633), false)
);

WriteLiteral("></div>\r\n            <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"v-moduleEditorTabs\"");

WriteLiteral(">\r\n                    <div");

// The first tab's key is the same string as the ActiveTab default. The second tab uses the key
// "Advanced" but takes its title from Labels.Agents.
WriteLiteral(" data-tab=\"properties\"");

WriteLiteral(" data-tab-title=\"");

            
            #line 42 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                                                      // Write HTML-encodes the label, so the quoted
                                                      // attribute value stays well formed.
                                                      Write(Labels.Properties);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 43 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // UsersOrGroups and CaseProviderId ride along as hidden values inside the
                   // properties tab, so they post with the form even though no visible control
                   // edits them.
                   Write(Html.HiddenFor(x => x.UsersOrGroups));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 44 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.CaseProviderId));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        \r\n");

WriteLiteral("                        ");

            
            #line 46 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // The name box passes Model.IsReadOnly to GetHtmlAttributes, while the phone
                   // box below passes a literal false whatever the model's flag is.
                   Write(Html.SectionTextBoxFor(x => x.Name, Labels.ModuleName, Html.GetHtmlAttributes("input-name", Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 48 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.OriginatingPhoneNumber, Labels.OriginatingPhoneNumber, Html.GetHtmlAttributes("input-phone", false)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 50 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // The phone template text box is followed by a hidden PhoneTemplateId field, so
                   // both the display text and the id post back. The telephony-server and
                   // number-server boxes follow the same pattern with ProntoNo and CaseServerNo.
                   Write(Html.SectionTextBoxFor(x => x.PhoneTemplate, Labels.PhoneTemplate, Html.GetHtmlAttributes("h-phoneTemplate-autocomplete", Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 51 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.PhoneTemplateId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 53 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // MaxAgents and MaxLines use the overload without an attributes argument, so no
                   // IsReadOnly value is passed for them.
                   Write(Html.SectionTextBoxFor(x => x.MaxAgents, Labels.MaxAgents));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 55 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.MaxLines, Labels.MaxLines));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 57 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.ProntoName, Labels.TelephonyServer, Html.GetHtmlAttributes("h-prontoServers-autocomplete", Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 58 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.ProntoNo));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 60 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.CaseServerName, Labels.NumberServer, Html.GetHtmlAttributes("h-numberServers-autocomplete", Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 61 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // The id "CaseServerNo" is given explicitly in the attributes instead of being
                   // left to the helper. CaseServerId, written earlier, is a separate hidden
                   // field.
                   Write(Html.HiddenFor(x => x.CaseServerNo, new { id = "CaseServerNo" }) );

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 63 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // The assignment mode always posts back as a hidden value, even though it only
                   // decides on the server whether the group box below is written.
                   Write(Html.HiddenFor(x => x.ProjectSampleAssignmenMode));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 65 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // Only the Group mode writes the InterviewerGroup box. In any other mode the
                   // field is missing from the page, so it is absent from the post and the binder
                   // leaves that property unset.
                   if (Model.ProjectSampleAssignmenMode == SampleAssignmentModeType.Group)
                   {
                       Write(Html.SectionTextBoxFor(x => x.InterviewerGroup, Labels.SampleGroup, Html.GetHtmlAttributes(Model.IsReadOnly)));
                   }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 68 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // The phone field name and priority boxes follow the same patterns as above;
                   // only the phone field name passes IsReadOnly.
                   Write(Html.SectionTextBoxFor(x => x.PhoneFieldName, Labels.PhoneFieldName, Html.GetHtmlAttributes(Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 70 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Priority, Labels.Priority));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        \r\n");

WriteLiteral("                        ");

            
            #line 72 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // Bound to ProjectsToMonitorJson, with "MonitoringModules" and a null as the
                   // second and fourth arguments and an attribute set built from one class-like
                   // string with no read-only flag.
                   Write(Html.SectionAutoCompleteFor(x => x.ProjectsToMonitorJson, "MonitoringModules", Labels.Monitoring, null, Html.GetHtmlAttributes("h-MonitoringModules-autocomplete")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        \r\n");

WriteLiteral("                        ");

            
            #line 74 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // EditorFor picks an editor template from the property's type or metadata. The
                   // validation message written right after it shows any ModelState errors
                   // recorded for LineAssignment.
                   Write(Html.EditorFor(m => m.LineAssignment));

            
            #line default
            #line hidden
WriteLiteral("    \r\n");

WriteLiteral("                        ");

            
            #line 75 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.ValidationMessageFor(m => m.LineAssignment));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n");

WriteLiteral("                    ");

            
            #line 78 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
               // Called without a model argument, the partial receives this page's ViewData, so
               // its Model is the same NonPredictiveViewModel. It sits between the two tab divs,
               // so any tab it defines comes second in order.
               Write(Html.Partial("Controls/_UserTab"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                    <div");

WriteLiteral(" data-tab=\"Advanced\"");

WriteLiteral(" data-tab-title=\"");

            
            #line 80 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                                                 Write(Labels.Agents);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 81 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // Expressions such as x.Advanced.NbRingBeforeNoAnswer produce dotted field
                   // names like "Advanced.NbRingBeforeNoAnswer", which bind back into the nested
                   // Advanced object on post.
                   Write(Html.SectionTextBoxFor(x => x.Advanced.NbRingBeforeNoAnswer, Labels.NbRingBeforeNoAnswer));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 83 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // The extra class "CallProgressAnalysis" is added to this checkbox through an
                   // anonymous attribute object, with null as the third argument.
                   Write(Html.SectionCheckBoxFor(x => x.Advanced.CallProgressAnalysis, Labels.CallProgressAnalysis, null, new { @class = "CallProgressAnalysis" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 85 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.SectionCheckBoxFor(x => x.Advanced.TalkToAnsweringMachine, Labels.TalkToAnsweringMachine));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 87 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   // The text box and the hidden field after it are bound to the same property.
                   // The box gets an explicit id in the attributes, while HiddenFor builds its own
                   // id, Advanced_TransferOnAnsIVRScriptName, by turning the dots into
                   // underscores. The answering-machine pair below is built the same way.
                   Write(Html.SectionTextBoxFor(x => x.Advanced.TransferOnAnsIVRScriptName, Labels.TransferOnAnsIVRScriptName, new { id = "h-ivrScriptsTransferOnAnsIVRScriptName-autocomplete", name = "TransferOnAnsIVRScriptName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 88 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.Advanced.TransferOnAnsIVRScriptName, new { name = "TransferOnAnsIVRScriptName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 90 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Advanced.TransferOnAnsMachineIVRScriptName, Labels.TransferOnAnsMachineIVRScriptName, new { id = "h-ivrScriptsTransferOnAnsMachineIVRScriptName-autocomplete", name = "TransferOnAnsMachineIVRScriptName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 91 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.Advanced.TransferOnAnsMachineIVRScriptName, new { name = "TransferOnAnsMachineIVRScriptName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n");

            
            #line 96 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
            // CanModify is read from the model on the server. True writes a submit button and a
            // Cancel link; false writes only a Close link, so a read-only viewer has no way to
            // submit the form from this footer.
            if (Model.CanModify)
            {

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary button-save\"");

// The button text goes through WriteAttribute, so Labels.Save is HTML-encoded inside value="...".
WriteAttribute("value", Tuple.Create(" value=\"", 5937), Tuple.Create("\"", 5967)
            
            #line 98 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                                            , Tuple.Create(Tuple.Create("", 5945), Tuple.Create<System.Object, System.Int32>(Labels.Save
            
            #line default
            #line hidden
, 5945), false)
);

WriteLiteral(" />\r\n");

WriteLiteral("                 <span");

WriteLiteral(" class=\"link-button button-cancel\"");

// The onclick returns whatever modalDialog.close() returns; that function must exist in the page's
// scripts for the link to work. The Close link in the else branch uses the same handler.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 99 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                                                                                               Write(Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 100 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-close\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 102 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
                                                                                                Write(Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 103 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
            }

            
            #line default
            #line hidden
// Closes the footer and editor divs; the form tag itself is closed afterwards, when the using
// block ends and disposes the form.
WriteLiteral("        </div>\r\n    </div>\r\n");

            
            #line 105 "..\..\Areas\Project\Views\Modules\NonPredictiveViewModel.cshtml"
}

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
