#pragma warning disable 1591

namespace ASP
{
    using A4Survey.Areas.Settings.Models;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Resources;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/MultiMode/Workflow.cshtml")]
    public class _Page_Areas_Settings_Views_MultiMode_Workflow_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.WorkflowsModel>
    {
        public _Page_Areas_Settings_Views_MultiMode_Workflow_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 3 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
 ViewBag.Title = "Workflow";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n\r\n\r\n\r\n\r\n");

DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 11 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
Write(Scripts.Render("~/bundles/settings/multimode/AgentAssignment"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 15 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
               Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"WorkflowName\": \"");

            
            #line 16 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                        Write(Html.Raw(Resources.Labels.WorkflowName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NumberOfAssignment\": \"");

            
            #line 17 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                              Write(Html.Raw(Resources.Labels.WorkflowItems));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NumberOfInterviewerAssigned\": \"");

            
            #line 18 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                                        Write(Html.Raw(Resources.Labels.Interviewers));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NumberOfInterviewerConnected\": \"");

            
            #line 19 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                                       Write(Html.Raw(Resources.Labels.OnlineInterviewers));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Projects\": \"");

            
            #line 20 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                     Write(Html.Raw(Resources.Labels.Projects));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ModifiedOn\": \"");

            
            #line 21 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                       Write(Html.Raw(Resources.Labels.LastUpdate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Result\": \"");

            
            #line 22 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                   Write(Html.Raw(Resources.Labels.Result));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchWorkflows\": \"");

            
            #line 23 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                           Write(Html.Raw(Resources.Labels.SearchWorkflows));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Properties\": \"");

            
            #line 24 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                       Write(Html.Raw(Resources.Labels.Properties));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 25 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                    Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteWorkflowResources = {\r\n            \"SingularName\": \"");

            
            #line 29 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                        Write(Html.Raw(Resources.Labels.Workflow));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PlurialName\": \"");

            
            #line 30 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                        Write(Html.Raw(Resources.Labels.Workflows));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxTextGeneric\": \"");

            
            #line 31 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
                                Write(Html.Raw(Resources.InlineTexts.DeleteWorkflowConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n    </script>\r\n");

});

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-workflows\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 39 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 41 "..\..\Areas\Settings\Views\MultiMode\Workflow.cshtml"
       Write(Html.RenderButtonDropDown(
            new[] { new ButtonDropDownOptionModel(Resources.Labels.Workflow, new { @class = "h-newWorkflow" }) },
            Resources.Labels.NewWorkflow,
            "h-newWorkflowMenu button-group-new",
            "important",
            Model.CanCreateWorkflow));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-tableContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-workflowsTable\"");

WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
