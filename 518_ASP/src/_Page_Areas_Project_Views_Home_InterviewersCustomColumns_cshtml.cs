/*
 * Renders a dialog for editing a model's custom interviewer columns. It sets a dialog layout and
 * defines a "scripts" section with the statistics bundle and a five-entry `resources` object. It
 * then writes an editor with a title, a table of existing rows, a separate single-row template
 * table, an Add button and a Save/Close footer. CustomColumns supplies both the id of a marker div
 * and the edited rows, and GetCustomColumnEmptyTemplate supplies the template row. Layout is set
 * before any output, and the section is defined during Execute so the layout can render it.
 */
namespace ASP {
    using System;
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    /// Bound to InterviewersCustomColumnsModel; the markup uses its CustomColumns member and its
    /// GetCustomColumnEmptyTemplate method.
    /// </summary>
    public class _Page_Areas_Project_Views_Home_InterviewersCustomColumns_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.InterviewersCustomColumnsModel> {
        
        #line hidden
        
        public _Page_Areas_Project_Views_Home_InterviewersCustomColumns_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
  
    // Everything Execute writes becomes the body rendered by _LayoutDialog. The "scripts" section
    // reaches the response only if that layout renders it.
    Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n");
            
            #line 5 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
  
    // Only stores the lambda; its markup is written later, where the layout asks for the section.
    DefineSection("scripts", () =>
    {

            
            #line default
            #line hidden
                this.WriteLiteral("\r\n");
                
            #line 9 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
    
            
            #line default
            #line hidden
                this.WriteLiteral("    ");
                // Same bundle as the CATI page, emitted before the inline script, so `resources`
                // is defined only after the bundle's top-level code has run.
                this.Write(System.Web.Optimization.Scripts.Render("~/bundles/project/statistics"));
                
            #line 10 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
        
            
            #line default
            #line hidden
                this.WriteLiteral("\r\n\r\n    <script");
                this.WriteLiteral(" type=\"text/javascript\"");
                this.WriteLiteral(">\r\n        var resources = {\r\n            \"InterviewerId\": \"");
                
                #line 11 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
        // Html.Raw leaves the label unencoded, since HTML entities would not be decoded inside a
        // script element.
        Write(Html.Raw(Resources.Labels.InterviewerId));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"InterviewerName\": \"");
                
                #line 12 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
        // Key and resource names differ here too: InterviewerName takes Labels.Interviewer and
        // ModuleName takes Labels.Module.
        Write(Html.Raw(Resources.Labels.Interviewer));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"ModuleId\": \"");
                
                #line 13 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
        Write(Html.Raw(Resources.Labels.ModuleId));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"ModuleName\": \"");
                
                #line 14 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
        Write(Html.Raw(Resources.Labels.Module));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"ProjectName\": \"");
                
                #line 15 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
        Write(Html.Raw(Resources.Labels.Project));

            
            #line default
            #line hidden
                
                #line 16 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
    
            
            #line default
            #line hidden
                // Closes the last value without a trailing comma, then the object and the script.
                this.WriteLiteral("\"\r\n        };\r\n    </script>\r\n");
                return;
            });
            
            #line 19 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
  


            
            #line default
            #line hidden
            this.WriteLiteral("\r\n<div");
            this.WriteLiteral(" class=\"modernEditor compact v-interviewersCustomColumns\"");
            this.WriteLiteral(">\r\n    <div");
            this.WriteLiteral(" class=\"header\"");
            this.WriteLiteral(">\r\n        <div");
            this.WriteLiteral(" class=\"title\"");
            this.WriteLiteral(">");
            
            #line 22 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
                                      // Write HTML-encodes the title text.
                                      Write(Resources.Titles.InterviewersCustomColumns);

            
            #line default
            #line hidden
            this.WriteLiteral("</div>\r\n    </div>\r\n    <div");
            this.WriteLiteral(" class=\"content\"");
            this.WriteLiteral(">\r\n        <div");
            this.WriteLiteral(" class=\"dynamic-editor v-dynamicEditor\"");
            this.WriteLiteral(">\r\n            <div");
            // Writes id="…" with the field name from Html.NameFor, which includes any current HTML
            // field prefix; with no prefix the result is id="CustomColumns". The false flag marks
            // the value as non-literal, so it is HTML-encoded.
            this.WriteAttribute("id", Tuple.Create(" id=\"", 941), Tuple.Create("\"", 981)
            
            #line 24 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
, Tuple.Create(Tuple.Create("", 946), Tuple.Create<System.Object, System.Int32>(Html.NameFor(m => m.CustomColumns)
            
            #line default
            #line hidden
, 946), false)
            );
            this.WriteLiteral(" class=\"editorControlName\"");
            this.WriteLiteral("></div>\r\n            <div");
            this.WriteLiteral(" class=\"content-table v-contentTable\"");
            // Header row of the content table: a "#" column, Name, Value and an empty actions
            // column.
            this.WriteLiteral(">\r\n                <table>\r\n                    <thead>\r\n                        <tr>\r\n                            <th>#</th>\r\n                            <th>");
            
            #line 29 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
                           Write(Resources.Labels.Name);

            
            #line default
            #line hidden
            this.WriteLiteral("</th>\r\n                            <th>");
            
            #line 30 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
                           Write(Resources.Labels.Value);

            
            #line default
            #line hidden
            this.WriteLiteral("</th>\r\n                            <th");
            this.WriteLiteral(" class=\"actions\"");
            this.WriteLiteral(">&nbsp;</th>\r\n                        </tr>\r\n                    </thead>\r\n                    <tbody>\r\n");
            this.WriteLiteral("                        ");
            
            #line 34 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
                   // When CustomColumns is a collection with no template of its own, MVC renders
                   // each item's editor template with position-indexed names such as
                   // CustomColumns[0].… and CustomColumns[1].…
                   Write(Html.EditorFor(m => m.CustomColumns));

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n                    </tbody>\r\n                </table>\r\n            </" +
"div>\r\n            <div");
            this.WriteLiteral(" class=\"template-table v-templateTable\"");
            this.WriteLiteral(">\r\n                <table>\r\n                    <tbody>\r\n");
            
            #line 40 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
                          // RenderPartial writes straight to the output and returns void, so it
                          // stands as a statement rather than inside Write. The template is named
                          // explicitly, and its row lives in a separate table, outside the rows
                          // EditorFor produced.
                          Html.RenderPartial("EditorTemplates/StatisticsInterviewerCustomColumnDTO", Model.GetCustomColumnEmptyTemplate());

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n                    </tbody>\r\n                </table>\r\n            </" +
"div>\r\n            <div");
            // The h-addRow class marks the Add button; the server attaches no behavior to it.
            this.WriteLiteral(" class=\"button primary add-row h-addRow button-add\"");
            this.WriteLiteral(">");
            
            #line 44 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
                                                                           Write(Resources.Labels.Add);

            
            #line default
            #line hidden
            this.WriteLiteral("</div>\r\n        </div>\r\n    </div>\r\n    <div");
            this.WriteLiteral(" class=\"footer\"");
            this.WriteLiteral(">\r\n        <input");
            this.WriteLiteral(" type=\"submit\"");
            this.WriteLiteral(" id=\"submit1\"");
            this.WriteLiteral(" class=\"button primary button-save\"");
            // Writes value="…" with the Save label, HTML-encoded because the flag is false.
            this.WriteAttribute("value", Tuple.Create(" value=\"", 2167), Tuple.Create("\"", 2197)
            
            #line 47 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
                                                         , Tuple.Create(Tuple.Create("", 2175), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
            
            #line default
            #line hidden
, 2175), false)
            );
            this.WriteLiteral(" />\r\n        <span");
            this.WriteLiteral(" class=\"link-button button-close\"");
            // The handler returns whatever modalDialog.close() returns, so a false result cancels
            // the click's default action.
            this.WriteLiteral(" onclick=\"return modalDialog.close()\"");
            this.WriteLiteral(">");
            
            #line 48 "..\..\Areas\Project\Views\Home\InterviewersCustomColumns.cshtml"
                                                                                     Write(Resources.Labels.Close);

            
            #line default
            #line hidden
            this.WriteLiteral("</span>\r\n    </div>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
