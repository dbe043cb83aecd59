namespace ASP {
    #line 1 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
    using Evsano.API.Enums;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
    
    #line default
    #line hidden
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Areas/TaskSchedule/Views/TaskSchedules/Index.cshtml")]
    public class _Page_Areas_Project_Views_TaskSchedules_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.TaskSchedule.Models.TaskSchedulesModel> {
        
        public _Page_Areas_Project_Views_TaskSchedules_Index_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            WriteLiteral("\r\n");
            
            #line 11 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
 
            DefineSection("scripts", () => {

            
            #line default
            #line hidden
            WriteLiteral("\r\n    ");
            
            #line 15 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
Write(Scripts.Render("~/bundles/project/taskschedules/"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n    <script");
            WriteLiteral(" type=\"text/javascript\"");
            WriteLiteral(">\r\n        var resources = {\r\n            \"Project\": \"");
            
            #line 18 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Project));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"TaskId\": \"");
            
            #line 19 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.TaskId));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Task\": \"");
            
            #line 20 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Task));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"TaskClassName\": \"");
            
            #line 21 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.TaskClassName));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"ScheduleId\": \"");
            
            #line 22 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.ScheduleId));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"ScheduleName\": \"");
            
            #line 23 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.ScheduleName));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"IsEnabled\": \"");
            
            #line 24 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.IsEnabled));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"RunType\": \"");
            
            #line 25 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                     Write(Html.Raw(Resources.Labels.RunType));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Recurrence\": \"");
            
            #line 26 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.Recurrence));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"RecurrenceType\": \"");
            
            #line 27 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                           Write(Html.Raw(Resources.Labels.RecurrenceType));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"LastRunDateTime\": \"");
            
            #line 28 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                             Write(Html.Raw(Resources.Labels.LastRunDateTime));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"NextRunDate\": \"");
            
            #line 29 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.NextRunDate));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"NextRunTime\": \"");
            
            #line 30 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.NextRunTime));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"StartDateTime\": \"");
            
            #line 31 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.StartDateTime));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"EndDateTime\": \"");
            
            #line 32 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.EndDateTime));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Description\": \"");
            
            #line 33 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.Description));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"CreatedOn\": \"");
            
            #line 34 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.CreatedOn));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"LastEditOn\": \"");
            
            #line 35 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.LastEditOn));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"CreatedBy\": \"");
            
            #line 36 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.CreatedBy));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"LastEditBy\": \"");
            
            #line 37 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.LastEditBy));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"scheduleTimeZoneId\": \"");
            
            #line 38 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                              Write(Html.Raw(Resources.Labels.ScheduleTimeZoneId));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"ExecuteNow\": \"");
            
            #line 39 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.ExecuteNow));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"ViewHistory\": \"");
            
            #line 40 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.ViewHistory));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Edit\": \"");
            
            #line 41 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Edit));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Copy\": \"");
            
            #line 42 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Copy));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Synchronize\": \"");
            
            #line 43 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.SynchronizeWithWindows));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Override\": \"");
            
            #line 44 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                     Write(Html.Raw(Resources.Labels.OverrideWindowsChanges));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Delete\": \"");
            
            #line 45 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Yes\": \"");
            
            #line 46 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Yes));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"No\": \"");
            
            #line 47 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
               Write(Html.Raw(Resources.Labels.No));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Once\": \"");
            
            #line 48 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Once));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Every\": \"");
            
            #line 49 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Every));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Days\": \"");
            
            #line 50 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Days));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Weeks\": \"");
            
            #line 51 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Weeks));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Months\": \"");
            
            #line 52 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Months));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"AlertUndefinedAction\": \"");
            
            #line 53 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                                Write(Html.Raw(Resources.ErrorMessages.AlertUndefinedAction));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"AlertErrorOccured\": \"");
            
            #line 54 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                              Write(Html.Raw(Resources.ErrorMessages.AlertErrorOccured));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Never\": \"");
            
            #line 55 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.Never));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Properties\": \"");
            
            #line 56 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.Properties));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"SearchTaskSchedules\": \"");
            
            #line 57 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                                Write(Html.Raw(Resources.Labels.SearchTaskSchedules));

            
            #line default
            #line hidden
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteTaskScheduleResources = {\r\n" +
"            \"SingularName\": \"");
            
            #line 62 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.TaskSchedule));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"PlurialName\": \"");
            
            #line 63 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.TaskSchedules));

            
            #line default
            #line hidden
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmSyncTaskScheduleResources = {\r\n        " +
"    \"Title\": \"");
            
            #line 68 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                    Write(Resources.Titles.SyncTaskScheduler);

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Message\": \"");
            
            #line 69 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                      Write(Html.Raw(Resources.BlockTexts.SyncTaskScheduler));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
            
            #line 70 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                           Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmExecuteTaskScheduleResources = {\r\n   " +
"         \"Title\": \"");
            
            #line 74 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                    Write(Resources.Titles.ExecuteTaskScheduler);

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Message\": \"");
            
            #line 75 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                      Write(Html.Raw(Resources.BlockTexts.ExecuteTaskScheduler));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
            
            #line 76 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                           Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmOverrideTaskScheduleResources = {\r\n" +
"            \"Title\": \"");
            
            #line 80 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                    Write(Resources.Titles.OverrideTaskScheduler);

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"Message\": \"");
            
            #line 81 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                      Write(Html.Raw(Resources.BlockTexts.OverrideTaskScheduler));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");
            
            #line 82 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                           Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        };\r\n    </script>\r\n");
            
            #line 85 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
    });

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 87 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
Write(EnumHelpers.RenderJavascriptEnumDetails<RunTypeEnum>(Html));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 88 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
Write(EnumHelpers.RenderJavascriptEnumDetails<RecurrenceTypeEnum>(Html));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 89 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
Write(EnumHelpers.RenderJavascriptEnumDetails<TaskTypeEnum>(Html));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            WriteLiteral("<div");
            WriteLiteral(" class=\"v-taskSchedules\"");
            WriteLiteral(">\r\n    <div");
            WriteLiteral(" id=\"main-header\"");
            WriteLiteral(">\r\n");
            WriteLiteral("        ");
            
            #line 96 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n        <div");
            WriteLiteral(" class=\"toolbar\"");
            WriteLiteral(">\r\n");
            
            #line 98 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
             if (Model.CanViewProjects)
            {

            
            #line default
            #line hidden
            WriteLiteral("                <div");
            WriteLiteral(" class=\"button important h-newTaskchedule button-new\"");
            WriteLiteral(">");
            
            #line 100 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
                                                                                                           Write(Resources.Labels.New);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n");
            
            #line 101 "..\..\Areas\Project\Areas\TaskSchedule\Views\TaskSchedules\Index.cshtml"
            }

            
            #line default
            #line hidden
            WriteLiteral("        </div>\r\n    </div>\r\n    <div");
            WriteLiteral(" class=\"main-content\"");
            WriteLiteral(">\r\n        <div");
            WriteLiteral(" class=\"h-taskSchedulesTable\"");
            WriteLiteral("></div>\r\n    </div>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
