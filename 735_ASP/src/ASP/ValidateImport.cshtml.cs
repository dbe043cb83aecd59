/*
 * Renders the import validation page for one importation. A "scripts" section loads a script
 * bundle and declares JavaScript globals: the importation id plus localized labels and dialog
 * texts. When the model has a panel name, the body shows a header with toolbar links and a summary
 * report from a child action. It also shows four collapsible sections whose tables and counts are
 * written only as empty containers and zeros, so any rows or totals must come from client code
 * acting on those class names. Without a panel name, the body shows only a message and a link to
 * create a panel.
 */
namespace ASP
{
    using A4Survey;
    using A4Survey.Areas.Panel.Models;
    using Evsano.API;
    using Evsano.API.Panel;
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Routing;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    
    #line 1 "C:/A4Survey_04.04/A4Survey/Areas/Panel/Views/Import/ValidateImport.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden

    #line 5 "C:/A4Survey_04.04/A4Survey/Areas/Panel/Views/Import/ValidateImport.cshtml"
using Resources;

#line default
#line hidden
    
    /// <summary>
    /// View page typed to ValidateImportModel; every Model access below reads that type's
    /// properties, and a null model would fail on the first such access.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Panel_Views_Import_ValidateImport_cshtml : System.Web.Mvc.WebViewPage<ValidateImportModel>
    {
        public _Page_Areas_Panel_Views_Import_ValidateImport_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax; if the application instance is of
        /// another type, the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Registers the scripts section first and then writes the body; the section delegate runs
        /// only when the layout renders that section, not at this point.
        /// </summary>
        public override void Execute()
        {
// Everything in this delegate goes to the layout's "scripts" slot, so the bundle and globals land
// wherever the layout places that section, typically after the page markup.
DefineSection("scripts", () => {
WriteLiteral("\r\n");
WriteLiteral("    ");
 // Emits script tags for the validateImport bundle; the global variables below follow it, so
 // bundle code that reads them at load time would run before they exist.
 Write(Scripts.Render(new string[] { "~/bundles/panel/import/validateImport" }));
WriteLiteral("\r\n\r\n    <script");
WriteLiteral(" type=\"text/javascript\"");
WriteLiteral(">\r\n        var importationId = ");

                 // Written without quotes, so the id becomes a bare JavaScript literal; this only
                 // produces valid script when the id renders as a number or similar token.
                 Write(Model.ImportationId);

// Column and toggle captions keyed by fixed names; client code must look them up by these exact
// keys, so renaming a key breaks the lookup.
WriteLiteral(";\r\n\r\n        var resources = {\r\n            \"Collapse\": '");

               Write(Labels.Collapse);

WriteLiteral("',\r\n            \"Expand\": \'");

              Write(Labels.Expand);

WriteLiteral("\',\r\n            \"Email\": \'");

              Write(Labels.Email);

WriteLiteral("\',\r\n            \"FirstName\": \'");

                 Write(Labels.FirstName);

WriteLiteral("\',\r\n            \"LastName\": \'");

                Write(Labels.LastName);

WriteLiteral("\',\r\n            \"Status\": \'");

               Write(Labels.Status);

// Action captions for the per-row and bulk resolution buttons (accept, accept as new or merge,
// ignore).
WriteLiteral("',\r\n        };\r\n\r\n        var pageTexts = {\r\n            \"Accept\": '");

              Write(Labels.Accept);

WriteLiteral("',\r\n            \"AcceptAll\": \'");

                 Write(Labels.AcceptAll);

WriteLiteral("\',\r\n            \"AcceptAsNew\": \'");

                  Write(Labels.AcceptAsNew);

WriteLiteral("\',\r\n            \"AcceptAllAsNew\": \'");

                     Write(Labels.AcceptAllAsNew);

WriteLiteral("\',\r\n            \"AcceptAsMerge\": \'");

                    Write(Labels.AcceptAsMerge);

WriteLiteral("\',\r\n            \"AcceptAllAsMerge\": \'");

                     Write(Labels.AcceptAllAsMerge);

WriteLiteral("\',\r\n            \"Ignore\": \'");

                Write(Labels.Ignore);

WriteLiteral("\',\r\n            \"IgnoreAll\": \'");

                   Write(Labels.IgnoreAll);

// Past-tense keys such as "AcceptedAll" reuse the same label text as the matching actions. The
// misspelled variable name must stay in sync with whatever script reads it.
WriteLiteral("'\r\n        };\r\n\r\n        var confimUpdatePanelistsLabels = {\r\n            \"AcceptedAll\": '");

                     Write(Labels.AcceptAll);

WriteLiteral("\',\r\n            \"IgnoredAll\": \'");

                    Write(Labels.IgnoreAll);

WriteLiteral("\',\r\n            \"AcceptedAllAsNew\": \'");

                        Write(Labels.AcceptAllAsNew);

WriteLiteral("\',\r\n            \"AcceptedAllAsMerge\": \'");

                        Write(Labels.AcceptAllAsMerge);

// From here the values switch to double-quoted JavaScript strings; the earlier entries use single
// quotes, so each value must stay wrapped by its matching quote pair.
WriteLiteral("\',\r\n            \"Error\": \"");

              Write(Labels.Error);

WriteLiteral("\",\r\n            \"FileDuplicate\": \"");

                 Write(Titles.FileDuplicate);

WriteLiteral("\",\r\n            \"PanelDuplicate\": \"");

                  Write(Titles.PanelDuplicate);

// Title, message and button texts for the dialog that confirms updating panelists; the cancel
// button reuses the Close label.
WriteLiteral("\"\r\n        }\r\n\r\n        var confirmUpdatePanelistsResources = {\r\n           " +
" \"Title\": \"");

              Write(Titles.ConfirmUpdatePanelistsResolutionTitle);

WriteLiteral("\",\r\n            \"Message\": \"");

                Write(InlineTexts.ConfirmUpdatePanelistsResolution);

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

                    Write(Labels.Confirm);

WriteLiteral("\",\r\n            \"CancelButton\": \"");

                   Write(Labels.Close);

// Texts for the dialog that confirms committing the importation; its confirm button uses the Yes
// label instead of Confirm.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmCommitImportationResources = {\r\n" +
"            \"Title\": \"");

              Write(Titles.ConfirmCommitImportationTitle);

WriteLiteral("\",\r\n            \"Message\": \"");

                Write(InlineTexts.ConfirmCommitImportation);

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

                    Write(Labels.Yes);

WriteLiteral("\",\r\n            \"CancelButton\": \"");

                   Write(Labels.Close);

WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

WriteLiteral("\r\n");

            
        #line 174 "C:/A4Survey_04.04/A4Survey/Areas/Panel/Views/Import/ValidateImport.cshtml"
  
    // Only null selects the empty-page branch; an empty-string panel name still renders the full
    // validation page.
    if (Model.PanelName != null)
    {

#line default
#line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"validate-importation panelValidateImport\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 178 "C:/A4Survey_04.04/A4Survey/Areas/Panel/Views/Import/ValidateImport.cshtml"
           // Inserts the shared _MainHeader partial inside the main-header block, ahead of the
           // toolbar.
           Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n                <a");

WriteLiteral(" class=\"imgLink backToImport\"");

// Back link resolves the Index action on the current controller, since no controller name is
// given.
WriteAttribute("href", Tuple.Create(" href=\"", 2567), Tuple.Create("\"", 2594)
, Tuple.Create(Tuple.Create("", 2574), Tuple.Create<System.Object, System.Int32>(Url.Action("Index")
, 2574), false)
);

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"link-button itemLabel\"");

WriteLiteral(">");

                                         Write(Labels.Back);

WriteLiteral("</span>\r\n                </a>\r\n                <span");

WriteLiteral(" class=\"item-separator\"");

WriteLiteral("></span>\r\n                <a");

WriteLiteral(" class=\"imgLink exportImportation\"");

// Export link carries the importation id as a route value, so the export action receives the same
// importation shown here.
WriteAttribute("href", Tuple.Create(" href=\"", 2813), Tuple.Create("\"", 2901)
, Tuple.Create(Tuple.Create("", 2820), Tuple.Create<System.Object, System.Int32>(Url.Action("ExportValidateImport", new { importationId = Model.ImportationId })
, 2820), false)
);

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"button itemLabel button-export\"");

WriteLiteral(">");

                                                                             Write(Labels.Export);

WriteLiteral("</span>\r\n                </a>\r\n");

            
            #line 184 "C:/A4Survey_04.04/A4Survey/Areas/Panel/Views/Import/ValidateImport.cshtml"
                      
                        // CanCommit decides whether the commit block exists at all, while
                        // ImportStatus only decides whether it is visible. For example, CanCommit
                        // true with a status other than Validated writes the block with
                        // display:none; CanCommit false writes nothing.
                        if (Model.CanCommit)
                        {
                    
            
            #line default
            #line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"commit-button v-commitButton\"");

WriteAttribute("style", Tuple.Create(" style=\"", 3144), Tuple.Create("\"", 3228)
, Tuple.Create(Tuple.Create("", 3152), Tuple.Create("display:", 3152), true)
, Tuple.Create(Tuple.Create("", 3160), Tuple.Create<System.Object, System.Int32>((Model.ImportStatus == ImportStatus.Validated ? "inline" : "none")
, 3160), false)
, Tuple.Create(Tuple.Create("", 3227), Tuple.Create(";", 3227), true)
);

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"item-separator\"");

WriteLiteral("></span>\r\n                        <a");

// The commit anchor has no href, so clicking it does nothing unless client code attaches a handler
// to the commitImportation class.
WriteLiteral(" class=\"imgLink commitImportation\"");

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"button primary itemLabel\"");

WriteLiteral(">");

                                                                                            Write(Labels.Commit);

WriteLiteral("</span>\r\n                        </a>\r\n                    </div>\r\n");

            
            #line 189 "C:/A4Survey_04.04/A4Survey/Areas/Panel/Views/Import/ValidateImport.cshtml"
                        }
                    

#line default
#line hidden
WriteLiteral("            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"option-section panelSection topSection expandable\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"expandable-header\"");

// Each section header starts with the Collapse text as its tooltip, matching the caret-down icon
// of an open section; the Expand text passed in resources is the other state.
WriteAttribute("title", Tuple.Create(" title=\'", 3729), Tuple.Create("\'", 3763)
, Tuple.Create(Tuple.Create("", 3737), Tuple.Create<System.Object, System.Int32>(Labels.Collapse
, 3737), false)
);

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"fa fa-fw fa-caret-down\"");

WriteLiteral("></span><h3>");

                                                   Write(Titles.Summary);

WriteLiteral("</h3>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"option-content topSectionContent\"");

WriteLiteral(">\r\n");

                        
            #line 196 "C:/A4Survey_04.04/A4Survey/Areas/Panel/Views/Import/ValidateImport.cshtml"
                   // Runs the _ImportationSummaryReport child action of the Import controller
                   // during this render and writes its output straight into the summary section,
                   // so that action's errors surface while this page renders.
                   Html.RenderAction("_ImportationSummaryReport", "Import", new { importationId = Model.ImportationId });

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"option-section panelSection topSection expandable\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"expandable-header\"");

WriteAttribute("title", Tuple.Create(" title=\'", 4297), Tuple.Create("\'", 4331)
, Tuple.Create(Tuple.Create("", 4305), Tuple.Create<System.Object, System.Int32>(Labels.Collapse
, 4305), false)
);

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"fa fa-fw fa-caret-down\"");

WriteLiteral("></span><h3>");

                                                   Write(Titles.ImportedWithoutError);

// The total is written as a literal 0 and the table div below is empty; neither reflects the
// importation's data until something else updates them.
WriteLiteral("</h3>\r\n                    (<span");

WriteLiteral(" class=\"importedWithoutErrorTotal\"");

WriteLiteral(">0</span>)\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"option-content topSectionContent\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"importedWithoutErrorTable\"");

WriteLiteral("></div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"option-section panelSection topSection expandable\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"expandable-header\"");

WriteAttribute("title", Tuple.Create(" title=\'", 4887), Tuple.Create("\'", 4921)
, Tuple.Create(Tuple.Create("", 4895), Tuple.Create<System.Object, System.Int32>(Labels.Collapse
, 4895), false)
);

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"fa fa-fw fa-caret-down\"");

WriteLiteral("></span><h3>");

                                                   Write(Titles.ImportedWithErrors);

// Same layout as the previous section, but for rows imported with errors; its total and table use
// the importedWithErrors class names.
WriteLiteral("</h3>(<span");

WriteLiteral(" class=\"importedWithErrorsTotal\"");

WriteLiteral(">0</span>)\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"option-content topSectionContent\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"importedWithErrorsTable\"");

WriteLiteral("></div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"option-section panelSection topSection expandable\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"expandable-header\"");

WriteAttribute("title", Tuple.Create(" title=\'", 5449), Tuple.Create("\'", 5483)
, Tuple.Create(Tuple.Create("", 5457), Tuple.Create<System.Object, System.Int32>(Labels.Collapse
, 5457), false)
);

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"fa fa-fw fa-caret-down\"");

WriteLiteral("></span><h3>");

                                                   // Section for duplicates found within the imported
                                                   // file; the FileDuplicate label passed to script
                                                   // shares this meaning.
                                                   Write(Titles.FileDuplicates);

WriteLiteral("</h3>\r\n                    (<span");

WriteLiteral(" class=\"fileDuplicatesTotal\"");

WriteLiteral(">0</span>)\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"option-content topSectionContent\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"fileDuplicatesTable\"");

WriteLiteral("></div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"option-section panelSection topSection expandable\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"expandable-header\"");

WriteAttribute("title", Tuple.Create(" title=\'", 6021), Tuple.Create("\'", 6055)
, Tuple.Create(Tuple.Create("", 6029), Tuple.Create<System.Object, System.Int32>(Labels.Collapse
, 6029), false)
);

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"fa fa-fw fa-caret-down\"");

WriteLiteral("></span><h3>");

                                                   // Section for rows that duplicate existing panel
                                                   // members; pairs with the PanelDuplicate label
                                                   // passed to script.
                                                   Write(Titles.PanelDuplicates);

WriteLiteral("</h3>\r\n                    (<span");

WriteLiteral(" class=\"panelDuplicatesTotal\"");

WriteLiteral(">0</span>)\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"option-content topSectionContent\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"panelDuplicatesTable\"");

WriteLiteral("></div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n");

            
            #line 269 "C:/A4Survey_04.04/A4Survey/Areas/Panel/Views/Import/ValidateImport.cshtml"
    }
    else
    {

#line default
#line hidden
// Reached only when the panel name is null: none of the validation markup, toolbar or summary
// action is rendered.
WriteLiteral("    <div");

WriteLiteral(" class=\"emptyPage\"");

WriteLiteral(">\r\n        <div>");

            
            #line 273 "C:/A4Survey_04.04/A4Survey/Areas/Panel/Views/Import/ValidateImport.cshtml"
            Write(ErrorMessages.NoPanel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div>\r\n            <a");

WriteLiteral(" class=\"button primary activate\"");

// Points to the Panel controller's Index with activeTab set to Settings, so the user lands on the
// tab where a panel can be created.
WriteAttribute("href", Tuple.Create(" href=\"", 6654), Tuple.Create("\"", 6717)
, Tuple.Create(Tuple.Create("", 6661), Tuple.Create<System.Object, System.Int32>(Url.Action("Index", "Panel", new { activeTab = "Settings" })
, 6661), false)
);

WriteLiteral(">");

                                                                                                                           Write(Labels.CreatePanel);

WriteLiteral("</a>\r\n        </div>\r\n    </div>\r\n");

            
            #line 276 "C:/A4Survey_04.04/A4Survey/Areas/Panel/Views/Import/ValidateImport.cshtml"
    }

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
