/*
 * Renders the tasks page. Execute first registers a "scripts" section. That section loads the
 * tasks script bundle and writes two JavaScript objects, resources and
 * confirmAbortMessageResources, whose values are localized label and text strings. Execute then
 * writes the body: a header filled from the _MainHeader partial, and an empty table container. The
 * section callback runs later, when the layout renders that section. The body writes run at once,
 * so section output and body output end up wherever the layout places them. The order of the
 * WriteLiteral and Write calls inside each part is the order of the final markup.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    
    
    /// <summary>
    /// _Page_Areas_Project_Views_Tasks_Index_cshtml
    /// </summary>
    public class _Page_Areas_Project_Views_Tasks_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskLogModel>
    {


        public _Page_Areas_Project_Views_Tasks_Index_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax. It throws InvalidCastException if
        /// the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Output is built by appending literal fragments and value fragments in sequence.
        /// Reordering or dropping one call breaks the HTML or JavaScript syntax that the
        /// neighbouring fragments complete.
        /// </summary>
        public override void Execute()
        {
	// The lambda is not run here. It is stored under the name "scripts" and runs only when the
	// layout asks for that section, so its tags appear at the layout's chosen spot rather than
	// before the v-tasks div.
	DefineSection("scripts", () => {
				
            WriteLiteral("\r\n");
            WriteLiteral("    ");
            
            #line 12 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
// Scripts.Render writes script tags for the bundle path. With optimizations off it writes one tag
// per file in the bundle; with them on it writes a single tag for the combined URL.
Write(Scripts.Render("~/bundles/tasks/"));

#line default
#line hidden
            WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Each label is written between the double quotes of a JavaScript string. For a label whose text
// is X, this produces "Id": "X",.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 15 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
             // Html.Raw writes the resource text without HTML encoding, so the JavaScript string
             // holds the text exactly as stored.
             Write(Html.Raw(Resources.Labels.Id));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"ProjectName\": \"");

            
            #line 16 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.ProjectName));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"TaskTitle\": \"");

            
            #line 17 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.TaskTitle));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"UserName\": \"");

            
            #line 18 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.UserName));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"CreatedOn\": \"");

            
            #line 19 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.CreatedOn));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"Progress\": \"");

            
            #line 20 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.Progression));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"ActiveTasks\": \"");

            
            #line 21 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.ActiveTasks));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"TasksHistiry\": \"");

            
            #line 22 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.TasksHistory));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"AbortTask\": \"");

            
            #line 23 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.AbortTask));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"TerminatedOn\": \"");

            
            #line 24 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.TerminatedOn));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"Result\": \"");

            
            #line 25 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                    Write(Html.Raw(Resources.Labels.Result));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"SearchTasks\": \"");

            
            #line 26 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.SearchTasks));

#line default
#line hidden
            // This closes the resources object, whose last entry has no trailing comma, and opens
            // the object that holds the abort-confirmation texts.
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmAbortMessageResources = {\r\n            \"Title\": \"");

            
            #line 29 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                   // These five values use plain Write, which HTML-encodes them. A character such
                   // as & therefore reaches the JavaScript string as an entity, unlike the
                   // Html.Raw values above.
                   Write(Resources.Titles.AbortTasks);

#line default
#line hidden
            WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 30 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                     Write(Resources.BlockTexts.AbortTasks);

#line default
#line hidden
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 31 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                          Write(Resources.Labels.Confirm);

#line default
#line hidden
            WriteLiteral("\",\r\n            \"CancelButton\": \"");

            
            #line 32 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                         Write(Resources.Labels.Cancel);

#line default
#line hidden
            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 33 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
                         Write(Resources.InlineTexts.AbortTasksConfirmation);

#line default
#line hidden
            // This ends the second object and the script element. It is the last output of the
            // section callback.
            WriteLiteral("\"\r\n        };\r\n    </script>\r\n");
            
});

            // Body markup starts here and is written when Execute runs. The v-tasks div wraps the
            // header block and the content block.
            WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-tasks\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 44 "..\..\..\Areas\Project\Views\Tasks\Index.cshtml"
             // Html.Partial renders the _MainHeader view to a string using this page's ViewData
             // and model, and Write inserts that string here.
             Write(Html.Partial("_MainHeader"));

#line default
#line hidden
            WriteLiteral("\r\n");

            WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"tasks-table h-tasksTable\"");

// The tasks-table container is closed empty. Nothing in this method writes rows into it.
WriteLiteral("></div>\r\n    </div>\r\n</div>\r\n\r\n\r\n");
        }
    }
}
#pragma warning restore 1591
