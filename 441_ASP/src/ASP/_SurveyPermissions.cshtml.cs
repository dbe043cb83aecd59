namespace ASP
{
    using A4Survey.Areas.Settings.Models;
    using A4Survey.Models;
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/Users/EditorTemplates/_SurveyPermissions.cshtml")]
    public class _Page_Areas_Settings_Views_Users_EditorTemplates__SurveyPermissions_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.ItemPermissionModel>
    {
        public _Page_Areas_Settings_Views_Users_EditorTemplates__SurveyPermissions_cshtml()
        {
        }

        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 60 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
       
    long lAllowed =  Model.Allowed;
    long lDenied = Model.Denied;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"permissionTable\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 72 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
Write(Html.HiddenFor(x => x.Allowed, new {@class = "allowed", }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 73 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
Write(Html.HiddenFor(x => x.Denied, new {@class = "denied", }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <fieldset>\r\n        <legend");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">&nbsp;");

            
            #line 76 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
                               Write(Titles.Surveys);

            
            #line default
            #line hidden
WriteLiteral("&nbsp;</legend>\r\n        <table>\r\n            <tr>\r\n                <th");

WriteLiteral(" class=\"thSubMenu\"");

WriteLiteral(" />\r\n                <th");

WriteLiteral(" class=\"thCheckBox\"");

WriteLiteral("><span>");

            
            #line 79 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
                               Write(Labels.Allow);

            
            #line default
            #line hidden
WriteLiteral("</span></th>\r\n                <th");

WriteLiteral(" class=\"thCheckBox\"");

WriteLiteral("><span>");

            
            #line 80 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
                               Write(Labels.Deny);

            
            #line default
            #line hidden
WriteLiteral("</span></th>\r\n            </tr>\r\n\r\n");

WriteLiteral("            ");

            
            #line 84 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
       Write(Html.Partial("_PermissionRow", new PermissionModel(79L, lAllowed, lDenied, Titles.General, "parent-row", Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <tbody");

WriteLiteral(" id=\"Survey\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 88 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(1L, lAllowed, lDenied, Labels.View, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 92 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(8L, lAllowed, lDenied, Labels.ModifyStatus, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 96 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(2L, lAllowed, lDenied, Labels.ModifySurvey, string.Empty, Model.ExclusionMode, Convert.ToString(8L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 100 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(64L, lAllowed, lDenied, Labels.DeploySurvey, string.Empty, Model.ExclusionMode, string.Join(",",Convert.ToString(8L),Convert.ToString(2L)))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 104 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(4L, lAllowed, lDenied, Labels.DeleteSurvey, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            </tbody>\r\n\r\n\r\n\r\n");

WriteLiteral("            ");

            
            #line 110 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
       Write(Html.Partial("_PermissionRow", new PermissionModel(3632L, lAllowed, lDenied, Titles.Edit, "parent-row", Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <tbody");

WriteLiteral(" id=\"Questionnaire\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 114 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(16L, lAllowed, lDenied, Titles.ViewQuestionnaire, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 118 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(32L, lAllowed, lDenied, Titles.ModifyQuestionnaire, string.Empty, Model.ExclusionMode, Convert.ToString(16L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 122 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(512L, lAllowed, lDenied, Labels.ViewQuota, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 126 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(1024L, lAllowed, lDenied, Labels.ModifyQuotas, string.Empty, Model.ExclusionMode, Convert.ToString(512L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 130 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(2048L, lAllowed, lDenied, Labels.ModifyQuotaDefinition, string.Empty, Model.ExclusionMode, Convert.ToString(512L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </tbody>\r\n\r\n");

            
            #line 133 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
            
            
            #line default
            #line hidden
            
            #line 133 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
             if (Model.EnableAutoTranslate)
            {
                
            
            #line default
            #line hidden
            
            #line 135 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(4294967680L, lAllowed, lDenied, Titles.Translate, "parent-row", Model.ExclusionMode)));

            
            #line default
            #line hidden
            
            #line 135 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
                                                                                                                                                                                          
            }
            else
            {
                
            
            #line default
            #line hidden
            
            #line 138 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(384L, lAllowed, lDenied, Titles.Translate, "parent-row", Model.ExclusionMode)));

            
            #line default
            #line hidden
            
            #line 138 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
                                                                                                                                                                                                }
            
            #line default
            #line hidden
WriteLiteral("\r\n            <tbody");

WriteLiteral(" id=\"Translation\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 140 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(128L, lAllowed, lDenied, Labels.View, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 144 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(256L, lAllowed, lDenied, Labels.Modify, string.Empty, Model.ExclusionMode, Convert.ToString(128L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 146 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
            
            
            #line default
            #line hidden
            
            #line 146 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
             if (Model.EnableAutoTranslate) 
            {

            
            #line default
            #line hidden
            
            #line 148 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(4294967296L, lAllowed, lDenied, Labels.AutoTranslate, string.Empty, Model.ExclusionMode, Convert.ToString(256L))));

            
            #line default
            #line hidden
            
            #line 149 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("            </tbody>\r\n\r\n");

WriteLiteral("            ");

            
            #line 152 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
       Write(Html.Partial("_PermissionRow", new PermissionModel(1060864L, lAllowed, lDenied, Titles.Distribute, "parent-row", Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <tbody");

WriteLiteral(" id=\"Distribute\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 156 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(4096L, lAllowed, lDenied, Labels.View, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 160 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(8192L, lAllowed, lDenied, Labels.Modify, string.Empty, Model.ExclusionMode, Convert.ToString(4096L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 164 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(1048576L, lAllowed, lDenied, Titles.ImportSample, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </tbody>\r\n\r\n\r\n");

WriteLiteral("            ");

            
            #line 170 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
       Write(Html.Partial("_PermissionRow", new PermissionModel(1881391104L, lAllowed, lDenied, Titles.Analyze, "parent-row", Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <tbody");

WriteLiteral(" id=\"Result\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 174 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(536870912L, lAllowed, lDenied, Labels.ViewSurveyStatus, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 178 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(1073741824L, lAllowed, lDenied, Labels.ViewQuickResults, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 182 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(268435456L, lAllowed, lDenied, Labels.ViewOfflineActivity, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 186 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(16384L, lAllowed, lDenied, Labels.ViewRespondent, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 190 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(32768L, lAllowed, lDenied, Labels.ModifyRespondent, string.Empty, Model.ExclusionMode, Convert.ToString(16384L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 194 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(131072L, lAllowed, lDenied, Labels.ModifyRespondentStatus, string.Empty, Model.ExclusionMode, Convert.ToString(16384L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 198 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(65536L, lAllowed, lDenied, Labels.DeleteRespondent, string.Empty, Model.ExclusionMode, Convert.ToString(16384L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 202 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(2097152L, lAllowed, lDenied, Titles.ExportResponses, string.Empty, Model.ExclusionMode, Convert.ToString(16384L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </tbody>\r\n\r\n\r\n");

WriteLiteral("            ");

            
            #line 208 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
       Write(Html.Partial("_PermissionRow", new PermissionModel(2148270080L, lAllowed, lDenied, Titles.Offline, "parent-row", Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <tbody");

WriteLiteral(" id=\"MobileOffline\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 212 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(262144L, lAllowed, lDenied, Titles.CaseAssignmentRules, string.Empty, Model.ExclusionMode)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 216 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(524288L, lAllowed, lDenied, Titles.UserQuotas, string.Empty, Model.ExclusionMode, Convert.ToString(512L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 220 "..\..\Areas\Settings\Views\Users\EditorTemplates\_SurveyPermissions.cshtml"
           Write(Html.Partial("_PermissionRow", new PermissionModel(2147483648L, lAllowed, lDenied, Titles.QualityControl, string.Empty, Model.ExclusionMode, Convert.ToString(2147483648L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </tbody>\r\n        </table>\r\n    </fieldset>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
