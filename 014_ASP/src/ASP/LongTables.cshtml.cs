/*
 * Renders the long-tables settings page. Execute writes the page markup in order: a header, a
 * security-info block, a toolbar and an empty h-longTables container. The model flag CanCreateLT
 * is the only value in the markup that depends on the model, and it decides whether the toolbar
 * gets its New drop-down. A "scripts" section is registered along the way; it carries the
 * multimode bundle and two JavaScript objects of localized labels, resources and
 * confirmDeleteLongTablesResources. ApplicationInstance gives the page typed access to the running
 * application object.
 */
namespace ASP {
    using System.Transactions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebSockets;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.ComponentModel.DataAnnotations;
    using Evsano.API.MultiMode;
    using A4Survey.StateManagement;
    using A4Survey.Models;
    using A4Survey.Helpers;
    
    /// <summary>
    /// Typed to LongTablesModel, so Model inside Execute has that type; CanCreateLT is the only
    /// member of it read here.
    /// </summary>
    public class _Page_Areas_Settings_Views_MultiMode_LongTables_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.LongTablesModel> {
        #line hidden
        
        public _Page_Areas_Settings_Views_MultiMode_LongTables_cshtml() {
        }
        
        /// <summary>
        /// Casts the current context's application instance to global_asax; the cast throws
        /// InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Everything is written straight to the page output in the order of the calls below, so
        /// moving a Write or WriteLiteral moves that text in the HTML.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 5 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
 

            
            #line default
            #line hidden
            
            #line 5 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
  
    // DefineSection only registers this lambda under the name "scripts"; its body runs when the
    // layout renders that section, so the script block lands at the layout's chosen spot rather
    // than here in the page body.
    DefineSection("scripts", () => {

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 7 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
// Scripts.Render emits the script tag or tags for the bundle path, which must match a bundle
// registered under that virtual path.
Write(Scripts.Render("~/bundles/settings/multimode"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Opens the resources object literal; each key below is written as literal text, then its value
// inside the quotes, then the closing quote and comma before the next key.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 13 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
               // Html.Raw writes the label text without HTML encoding, so the resource value
               // appears in the script exactly as stored.
               Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ProjectId\": \"");

            
            #line 14 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                     Write(Html.Raw(Resources.Labels.ProjectId));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Project\": \"");

            
            #line 15 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                   Write(Html.Raw(Resources.Labels.Project));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Name\": \"");

            
            #line 16 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                 Write(Html.Raw(Resources.Labels.Name));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CreatedOn\": \"");

            
            #line 17 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                      Write(Html.Raw(Resources.Labels.CreatedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ModifiedOn\": \"");

            
            #line 18 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                       Write(Html.Raw(Resources.Labels.ModifiedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Code\": \"");

            
            #line 19 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                 Write(Html.Raw(Resources.Labels.Code));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Label\": \"");

            
            #line 20 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                  Write(Html.Raw(Resources.Labels.Label));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"EditLongTable\": \"");

            
            #line 21 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                          Write(Html.Raw(Resources.Labels.EditLongTable));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 22 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                   Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Properties\": \"");

            
            #line 23 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                       Write(Html.Raw(Resources.Labels.Properties));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AddCode\": \"");

            
            #line 24 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                    Write(Html.Raw(Resources.Labels.AddCode));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LongTableCreationErrors\": \"");

            
            #line 25 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                              // The value for this key comes from the ErrorMessages resource
                              // class, and the next one comes from InlineTexts; all the other keys
                              // use Labels.
                              Write(Html.Raw(Resources.ErrorMessages.LongTableCreationErrors));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LongTableCreationSuccess\": \"");

            
            #line 26 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                              Write(Html.Raw(Resources.InlineTexts.LongTableCreationSuccess));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchLongTables\": \"");

            
            #line 27 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                            Write(Html.Raw(Resources.Labels.SearchLongTables));

            
            #line default
            #line hidden
// Ends the resources object after SearchLongTables, whose value has no trailing comma. It then
// opens a second object that holds the singular and plural labels.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteLongTablesResources = {\r\n            \"Si" +
"ngularName\": \"");

            
            #line 31 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                        Write(Html.Raw(Resources.Labels.LongTable));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PlurialName\": \"");

            
            #line 32 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
                        Write(Html.Raw(Resources.Labels.LongTables));

            
            #line default
            #line hidden
// Closes the second object and the script element; the brace that follows ends the section lambda.
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            
            #line 34 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
    });

            
            #line default
            #line hidden
WriteLiteral("\r\n");

// Page body proper, written where the view is executed rather than deferred like the section
// above.
WriteLiteral("<div");

WriteLiteral(" class=\"v-longTables\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 39 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
        
            
            #line default
            #line hidden
            
            #line 39 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
   // Html.Partial renders _MainHeader to a string using this view's current ViewData and model;
   // Write then outputs it.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("        ");

            
            #line 42 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
        
            
            #line default
            #line hidden
            
            #line 42 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
   // Passes the client id from the current session state together with the long-table manager
   // object type, so the block shown depends on the signed-in client.
   Write(Html.SecurityInfo(A4Survey.StateManagement.Context.Current.Session.ClientId, ObjectType.USM_CC_LONGTABLE_MANAGER));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

            
            #line 45 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
             // When CanCreateLT is false the toolbar div is still written but stays empty.
             if (Model.CanCreateLT)
            {
                
            
            #line default
            #line hidden
            
            #line 47 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"
           // All four options share the onclick value h-addLongTable and differ only in value.
           // Value 1 is paired with the TextFile label, 2 with ExcelFile, 3 with AccessFile and 4
           // with SqlDatabaseFile. The button caption is the New label and the CSS classes are
           // h-newLongTableMenu and button-group-new, with "important" as the last argument.
           Write(Html.RenderButtonDropDown(new[] 
                {
                    new ButtonDropDownOptionModel(Resources.Labels.TextFile, new {
                        onclick = "h-addLongTable", 
                        value = 1
                    }),
                    
                    new ButtonDropDownOptionModel(Resources.Labels.ExcelFile, new {
                        onclick = "h-addLongTable",
                        value = 2
                    }),

                    new ButtonDropDownOptionModel(Resources.Labels.AccessFile, new {
                        onclick = "h-addLongTable",
                        value = 3
                    }),

                    new ButtonDropDownOptionModel(Resources.Labels.SqlDatabaseFile, new {
                        onclick = "h-addLongTable",
                        value = 4
                    })
                }, Resources.Labels.New, "h-newLongTableMenu button-group-new", "important"));

            
            #line default
            #line hidden
            
            #line 70 "..\..\Areas\Settings\Views\MultiMode\LongTables.cshtml"

            }

            
            #line default
            #line hidden
// Closes the toolbar and main-header divs regardless of whether the drop-down was rendered.
WriteLiteral("        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"h-longTables\"");

// The h-longTables div is written with no content.
WriteLiteral("></div>\r\n    </div>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
