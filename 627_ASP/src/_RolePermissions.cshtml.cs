#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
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
    
    #line 3 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 2 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 1 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
    using A4Survey.Areas.Settings.Models;
    
    #line default
    #line hidden
    using Evsano.API.MultiMode.DTO;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/Users/_RolePermissions.cshtml")]
    public class _Page_Areas_Settings_Views_Users__RolePermissions_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.RoleNodePermissionsModel>
    {
        public _Page_Areas_Settings_Views_Users__RolePermissions_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 6 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
  
    int _level = 0;
    int _lastActionTypeId = 0;
    int _nextActionTypeId = 0;
    int _permissionsCount = Model.Permissions.Count();
    var _permission = Model.Permissions[0];
    
    var _res = Resources.MultiMode.ResourceManager;
    var _sysSetting = Evsano.Data.MultiModeContext.System.GetSystemSettings();
    
    string _interviewerAssignment = _res.GetString("INTERVIEWER_ASSIGNMENT");

#line default
#line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"permissionTable v-panelPermissions\"");

WriteLiteral(">\r\n    <fieldset>\r\n\t\t<legend");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">&nbsp;");

            
            #line 29 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
              Write(Model.Label);

#line default
#line hidden

WriteLiteral("&nbsp;</legend>\t\t\r\n        <div");

WriteLiteral(" class=\"permissionTableContent\"");

WriteLiteral(">\r\n            <table>\r\n                ");

WriteLiteral("\r\n");

            
            #line 32 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                 if (Model.Root && Model.Name == "PROJECT_CTNR" && _permissionsCount > 0)
                {
            
            #line default
            #line hidden
            
            #line 34 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
Write(Html.Partial("_RoleFeature", new RoleFeatureModel("CAN_USE_CAPIDASHBOARD")));

            
            #line default
            #line hidden
            
            #line 35 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                    if(_sysSetting.HasTelephonyServers)
                    {
                        
            
            #line default
            #line hidden
            
            #line 37 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
Write(Html.Partial("_RoleFeature", new RoleFeatureModel("CAN_USE_TELEPHONYDASHBOARD")));

            
            #line default
            #line hidden
            
            #line 38 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                    }

            
            #line default
            #line hidden

WriteLiteral("                <tbody");

WriteLiteral(" data-type=\"CCW_FEATURES\"");

WriteLiteral(">\r\n                    ");

WriteLiteral("\r\n                    <tr");

WriteLiteral(" class=\"permission-row v-permissionRow feature-row\"");

WriteLiteral(" data-level=\"1\"");

WriteLiteral(" data-value=\"25\"");

WriteLiteral(" data-type=\"CCW_FEATURES\"");

WriteLiteral(" data-actionId=\"1\"");

WriteLiteral(" data-action=\"$UNLOCK\"");

WriteLiteral(">\r\n                        <td");

WriteLiteral(" class=\"permission-label\"");

WriteLiteral(">");

            
            #line 42 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                                   Write(_interviewerAssignment);

            
            #line default
            #line hidden

WriteLiteral("</td>\r\n                        <td>\r\n                            <span");

WriteLiteral(" class=\"icon\"");

WriteLiteral(">\r\n                                <i");

WriteLiteral(" class=\"v-permissionState fa fa-square-o\"");

WriteLiteral(" data-initial=\"0\"");

WriteLiteral(" data-value=\"0\"");

WriteLiteral("></i>\r\n                            </span>\r\n                        </td>\r\n        " +
"            </tr>\r\n                </tbody>\r\n");

WriteLiteral("                    <tbody");

WriteLiteral(" data-type=\"CCW_FEATURES\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 51 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                    Write(Html.Partial("_RoleGroupedFeature", new RoleFeatureModel("CAN_ASSIGN_WORKFLOW")));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 53 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                    Write(Html.Partial("_RoleGroupedFeature", new RoleFeatureModel("CAN_EDIT_WORKFLOW")));

            
            #line default
            #line hidden

WriteLiteral("\r\n                    </tbody>\r\n");

            
            #line 55 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 55 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
               Write(Html.Partial("_RoleFeature", new RoleFeatureModel("USE_TASKSSCHEDULER")));

            
            #line default
            #line hidden
            
            #line 56 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 56 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
               Write(Html.Partial("_RoleFeature", new RoleFeatureModel("CAN_USE_MONITORING")));

            
            #line default
            #line hidden
            
            #line 57 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 57 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                     if (Evsano.Data.MultiModeContext.Current.Security.CanReadPII())
                    {
                        
            
            #line default
            #line hidden
            
            #line 59 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
               Write(Html.Partial("_RoleFeature", new RoleFeatureModel("CAN_READ_PII")));

            
            #line default
            #line hidden
            
            #line 60 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                    }

            
            #line default
            #line hidden
            
            #line 61 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                } 
                else if (Model.Root && Model.Name == "USERS_CTNR" && _permissionsCount > 0)
                {
            
            #line default
            #line hidden
            
            #line 63 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
               Write(Html.Partial("_RoleFeature", new RoleFeatureModel("CAN_USE_MESSAGING")));

            
            #line default
            #line hidden
            
            #line 64 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
               Write(Html.Partial("_RoleFeature", new RoleFeatureModel("CAN_USE_USM")));

            
            #line default
            #line hidden
            
            #line 65 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                }
                else if (Model.Root && Model.Name == "REPORT2_CTNR" && _permissionsCount > 0)
                {
            
            #line default
            #line hidden
            
            #line 67 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
               Write(Html.Partial("_RoleFeature", new RoleFeatureModel("USE_VIC_AS_ADMIN")));

            
            #line default
            #line hidden
            
            #line 68 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
               Write(Html.Partial("_RoleFeature", new RoleFeatureModel("USE_VIC_AS_PUBLISHER")));

            
            #line default
            #line hidden
            
            #line 69 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
               Write(Html.Partial("_RoleFeature", new RoleFeatureModel("USE_REPORTING")));

            
            #line default
            #line hidden
            
            #line 70 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                }

            
            #line default
            #line hidden

WriteLiteral("\r\n                \r\n        <tbody");

WriteLiteral(" data-type=\"");

            
            #line 72 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                           Write(_permission.ActionType);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(">\r\n");

            
            #line 73 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
             for (int i = 0; i != _permissionsCount; i++)
            {
                var nodePermission = Model.Permissions[i];

                _level = _nextActionTypeId = 0;

                if (i + 1 != _permissionsCount)
                {
                    _permission = Model.Permissions[i + 1];
                    _level = _permission.Level;
                    _nextActionTypeId = _permission.ActionTypeId;
                }

            
            #line default
            #line hidden

WriteLiteral("                <tr");

WriteAttribute("class", Tuple.Create(" class=\"", 4345), Tuple.Create("\"", 4431)
, Tuple.Create(Tuple.Create("", 4353), Tuple.Create("permission-row", 4353), true)
, Tuple.Create(Tuple.Create(" ", 4367), Tuple.Create("v-permissionRow", 4368), true)
, Tuple.Create(Tuple.Create(" ", 4383), Tuple.Create<System.Object, System.Int32>((nodePermission.Level < _level ? " parent-row" : ""), 4384), false)
, Tuple.Create(Tuple.Create(" ", 4430), Tuple.Create("", 4430), true)
);

WriteLiteral(" data-level=\"");

            
            #line 86 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                                                                                                                                        Write(nodePermission.Level);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" data-value=\"");

            
            #line 87 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                                                                                                                                                               Write(nodePermission.ActionTypeId);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" data-type=\"");

            
            #line 88 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                                                                                                                                                                                                Write(nodePermission.ActionType);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" data-actionId=\"");

            
            #line 89 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                                                                                                                                                                                                                                   Write(nodePermission.ActionId);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" data-action=\"");

            
            #line 90 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                                                                                                                                                                                                                                                                            Write(nodePermission.Action);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"permission-label\"");

WriteLiteral(">\r\n                        <span>");

            
            #line 92 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                         Write(nodePermission.Label);

            
            #line default
            #line hidden

WriteLiteral("</span>\r\n                    </td>\r\n                    <td>\r\n                   " +
"     <span");

WriteLiteral(" class=\"icon\"");

WriteLiteral(">\r\n                            <i");

WriteAttribute("class", Tuple.Create(" class=\"", 4796), Tuple.Create("\"", 4864)
, Tuple.Create(Tuple.Create("", 4804), Tuple.Create("v-permissionState", 4804), true)
, Tuple.Create(Tuple.Create(" ", 4821), Tuple.Create("fa", 4822), true)
, Tuple.Create(Tuple.Create(" ", 4824), Tuple.Create<System.Object, System.Int32>(SecurityHelper.GetPermissionState(Html, nodePermission.Permission), 4825), false)
);

WriteLiteral(" data-initial=\"");

            
            #line 95 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                                                                                                                                        Write(nodePermission.Permission);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" data-value=\"");

            
            #line 95 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                                                                                                                                                                                        Write(nodePermission.Permission);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral("></i>\r\n                        </span>\r\n                    </td>\r\n                " +
"</tr>\r\n");

            
            #line 99 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                if (_nextActionTypeId > 0 && _lastActionTypeId != _nextActionTypeId || nodePermission.Level < _level)
                {
            
            #line default
            #line hidden

WriteLiteral("                ");

WriteLiteral("</tbody>\r\n");

WriteLiteral("                ");

WriteLiteral("<tbody data-type=\"");

            
            #line 101 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                                                                     Write(_permission.ActionType);

            
            #line default
            #line hidden

WriteLiteral("\">\r\n");

            
            #line 102 "..\..\..\..\Areas\Settings\Views\Users\_RolePermissions.cshtml"
                }
                _lastActionTypeId = nodePermission.ActionTypeId;
                _level = nodePermission.Level;
            }

            
            #line default
            #line hidden

WriteLiteral("        </tbody>\r\n                \r\n            </table>\r\n    </div>\r\n</fieldset> \r\n" +
"</div>");

        }
    }
}
#pragma warning restore 1591
