/*
 * Renders the task history dialog inside the _LayoutDialog layout. It registers a "styles" section
 * that adds the Fancybox stylesheet. It also registers a "scripts" section that loads
 * taskHistory.js and writes a resources object of localized column and search labels. The body
 * holds hidden ProjectId and ReferenceTaskId inputs, a title made from the task history label and
 * Model.Title, an empty history table container, and a footer close button. Both sections run only
 * when the layout renders them. The body and the Layout assignment happen directly in Execute.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    
    
    /// <summary>
    /// _Page_Areas_Project_Views_Tasks_TaskHistory_cshtml
    /// </summary>
    public class _Page_Areas_Project_Views_Tasks_TaskHistory_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskHistoryModel>
    {


        public _Page_Areas_Project_Views_Tasks_TaskHistory_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, and throws InvalidCastException
        /// if it is another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Layout is assigned before any output. The section callbacks are stored, and the body
        /// fragments are appended in order.
        /// </summary>
        public override void Execute()
        {
            
            #line 26 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
  
    // Setting Layout in the page takes effect after any view-start assignment, so this dialog
    // layout wins. The layout is rendered after Execute finishes.
    Layout = "~/Views/Shared/_LayoutDialog.cshtml";

#line default
#line hidden
WriteLiteral("\r\n\r\n");

	// Stored callback for the "styles" section. The layout decides whether and where it is
	// rendered.
	DefineSection("styles", () => {
				
            WriteLiteral("\r\n");
            WriteLiteral("    ");
            
            #line 7 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
// Styles.Render writes link tags for the Fancybox style bundle.
Write(Styles.Render("~/Content/Style/Fancybox/css"));

#line default
#line hidden
            WriteLiteral("\r\n");
            
});

WriteLiteral("\r\n");

	DefineSection("scripts", () => {
				WriteLiteral("\r\n");
				WriteLiteral("    ");
				
				#line 11 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
// The path given is a script file rather than a bundle name. Scripts.Render then writes one script
// tag pointing at that file.
Write(Scripts.Render("~/Scripts/Project/tasks/taskHistory.js"));

#line default
#line hidden
				WriteLiteral("\r\n\r\n    <script");
WriteLiteral(" type=\"text/javascript\"");
// Same pattern as the tasks page: each Html.Raw value lands unencoded inside a quoted JavaScript
// string. This object also carries Status and Message keys and has no Id key.
WriteLiteral(">\r\n        var resources = {\r\n            \"ProjectName\": \"");

				
				#line 14 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                        Write(Html.Raw(Resources.Labels.ProjectName));

#line default
#line hidden
				WriteLiteral("\",\r\n            \"TaskTitle\": \"");

				
				#line 15 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                       Write(Html.Raw(Resources.Labels.TaskTitle));

#line default
#line hidden
				WriteLiteral("\",\r\n            \"UserName\": \"");

				
				#line 16 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                      Write(Html.Raw(Resources.Labels.UserName));

#line default
#line hidden
				WriteLiteral("\",\r\n            \"CreatedOn\": \"");

				
				#line 17 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                       Write(Html.Raw(Resources.Labels.CreatedOn));

#line default
#line hidden
				WriteLiteral("\",\r\n            \"TerminatedOn\": \"");

				
				#line 18 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                         Write(Html.Raw(Resources.Labels.TerminatedOn));

#line default
#line hidden
				WriteLiteral("\",\r\n            \"Result\": \"");

				
				#line 19 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                    Write(Html.Raw(Resources.Labels.Result));

#line default
#line hidden
				WriteLiteral("\",\r\n            \"Status\": \"");

				
				#line 20 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                     Write(Html.Raw(Resources.Labels.Status));

#line default
#line hidden
				WriteLiteral("\",\r\n            \"Message\": \"");

				
				#line 21 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                      Write(Html.Raw(Resources.Labels.Message));

#line default
#line hidden
				WriteLiteral("\",\r\n            \"SearchTaskHistory\": \"");

				
				#line 22 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                             Write(Html.Raw(Resources.Labels.SearchTaskHistory));

#line default
#line hidden
				WriteLiteral("\"\r\n        };\r\n    </script>\r\n");
				
});

            WriteLiteral("\r\n <div");

WriteLiteral(" id=\"taskHistory\"");

WriteLiteral(" class=\"modernEditor compact\"");

WriteLiteral(">\r\n");

WriteLiteral("     ");

            
            #line 30 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
// Writes an input of type hidden named ProjectId whose value attribute is the model value, encoded
// for an HTML attribute. This puts the id into the page markup.
Write(Html.HiddenFor(x => x.ProjectId)); 

#line default
#line hidden
            WriteLiteral("\r\n");

WriteLiteral("     ");

            
            #line 31 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
Write(Html.HiddenFor(x => x.ReferenceTaskId)); 

#line default
#line hidden
            WriteLiteral("\r\n\r\n    <div");

WriteLiteral(" class=\"header v-header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 34 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                           Write(Html.Raw(Resources.Labels.TaskHistory));

#line default
#line hidden
WriteLiteral(" - ");

            
            #line 34 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                                                                    // Model must be non-null here, or this line throws
                                                                    // NullReferenceException. Title is HTML-encoded by
                                                                    // Write.
                                                                    Write(Model.Title);

#line default
#line hidden
            WriteLiteral("</div>\r\n    </div>\r\n \r\n    <div");

WriteLiteral("  class=\"content\"");

WriteLiteral(">     \r\n        <div");

WriteLiteral(" class=\"h-taskHistoryTable\"");

WriteLiteral("></div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"footer fixed\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"link-button button-close\"");

// modalDialog is resolved as a global in the browser only at click time. The handler returns
// whatever close() returns.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 40 "..\..\..\Areas\Project\Views\Tasks\TaskHistory.cshtml"
                                                                                             // The Close label uses plain Write, so it is
                                                                                             // HTML-encoded, unlike the Html.Raw title label.
                                                                                             Write(Resources.Labels.Close);

#line default
#line hidden
            WriteLiteral("</span>\r\n    </div>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
