#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 3 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
    
    #line default
    #line hidden
    using System.Web.Optimization;
    
    #line 2 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
    using global::Evsano.API.Enums;
    
    #line default
    #line hidden
    
    #line 1 "..\..\_ViewImports.cshtml"
    using global::System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\_ViewImports.cshtml"
    using global::System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 3 "..\..\_ViewImports.cshtml"
    using global::System.Linq;
    
    #line default
    #line hidden
    
    #line 4 "..\..\_ViewImports.cshtml"
    using global::System.Text;
    
    #line default
    #line hidden
    
    #line 5 "..\..\_ViewImports.cshtml"
    using global::System.Text.RegularExpressions;
    
    #line default
    #line hidden
    
    #line 6 "..\..\_ViewImports.cshtml"
    using global::System.Web;
    
    #line default
    #line hidden
    
    #line 7 "..\..\_ViewImports.cshtml"
    using global::System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 8 "..\..\_ViewImports.cshtml"
    using global::System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 9 "..\..\_ViewImports.cshtml"
    using global::System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 10 "..\..\_ViewImports.cshtml"
    using global::System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 11 "..\..\_ViewImports.cshtml"
    using global::System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 12 "..\..\_ViewImports.cshtml"
    using global::System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 13 "..\..\_ViewImports.cshtml"
    using global::System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 14 "..\..\_ViewImports.cshtml"
    using Evsano.Data;
    
    #line default
    #line hidden
    
    #line 15 "..\..\_ViewImports.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    using Evsano.Framework.Configuration;
    
    #line 5 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
    using Evsano.Framework;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
    using Evsano.Data;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
    using Evsano.API.Enums.Security;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/Users/Groups.cshtml")]
    public partial class _Page_Areas_Settings_Views_Users_Groups_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Areas_Settings_Views_Users_Groups_cshtml()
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

DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

#nullable restore
#line (1,5)-(1,5) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Scripts.Render("~/bundles/settings/users"));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

#nullable restore
#line (5,20)-(5,42) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.Id));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"Name\": \"");

#nullable restore
#line (6,22)-(6,49) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.Group));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"CreationDate\": \"");

#nullable restore
#line (7,30)-(7,62) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.CreatedOn));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"LastModificationDate\": \"");

#nullable restore
#line (8,36)-(8,75) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.LastModifiedOn));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"CreatedBy\": \"");

#nullable restore
#line (9,27)-(9,57) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.CreatedBy));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"LastModifiedBy\": \"");

#nullable restore
#line (10,32)-(10,67) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.LastModifiedByGrid));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"Mfa\": \"");

#nullable restore
#line (11,25)-(11,50) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.Mfa));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"Status\": \"");

#nullable restore
#line (12,27)-(12,55) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.Status));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"AddToRole\": \"");

#nullable restore
#line (13,27)-(13,55) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.AddToRole));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"RemoveFromRole\": \"");

#nullable restore
#line (14,32)-(14,65) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.RemoveFromRole));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"Delete\": \"");

#nullable restore
#line (15,24)-(15,49) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.Delete));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"EditUsers\": \"");

#nullable restore
#line (16,26)-(16,55) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.EditUsers));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"Copy\": \"");

#nullable restore
#line (17,23)-(17,47) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.Copy));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"Properties\": \"");

#nullable restore
#line (18,29)-(18,58) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.Properties));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"UserGroupCreated\": \"");

#nullable restore
#line (19,35)-(19,75) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.InlineTexts.UserGroupCreated));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"RoleCreated\": \"");

#nullable restore
#line (20,30)-(20,63) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.InlineTexts.RoleCreated));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"EditPermissions\": \"");

#nullable restore
#line (21,33)-(21,65) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.EditPermissions));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"NameRequired\": \"");

#nullable restore
#line (22,31)-(22,66) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.ErrorMessages.NameRequired));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"AddUserGroup\": \"");

#nullable restore
#line (23,29)-(23,61) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Titles.AddUserGroup));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"EditUserGroup\": \"");

#nullable restore
#line (24,30)-(24,63) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Titles.EditUserGroup));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"AssignUserGroups\": \"");

#nullable restore
#line (25,36)-(25,70) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.AssignUserGroups));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"EditRoles\": \"");

#nullable restore
#line (26,27)-(26,57) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Titles.EditRoles));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"EditUsers\": \"");

#nullable restore
#line (27,26)-(27,55) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.EditUsers));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"SearchUserGroups\": \"");

#nullable restore
#line (28,33)-(28,65) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.SearchUserGroups));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"SearchRoles\": \"");

#nullable restore
#line (29,28)-(29,56) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.SearchRoles));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"AllRoles\": \"");

#nullable restore
#line (30,26)-(30,53) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.AllRoles));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"AllUserGroups\": \"");

#nullable restore
#line (31,33)-(31,65) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.AllUserGroups));

#line default
#line hidden
#nullable disable

WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteGroupsResources = {\r\n            \"Singu" +
"larName\": \"");

#nullable restore
#line (35,24)-(35,51) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Labels.Group));

#line default
#line hidden
#nullable disable

WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteRoleResources = {\r\n            \"Title" +
"\": \"");

#nullable restore
#line (39,21)-(39,50) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Titles.DeleteRole));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"Message\": \"");

#nullable restore
#line (40,25)-(40,57) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.BlockTexts.DeleteRole));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

#nullable restore
#line (41,31)-(41,71) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.InlineTexts.DeleteRoleConfirmation));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#nullable restore
#line (42,31)-(42,50) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Resources.Labels.Delete);

#line default
#line hidden
#nullable disable

WriteLiteral("\"\r\n        };\r\n\r\n        var confirmRemoveGroupsResources = {\r\n            \"Title" +
"\": \"");

#nullable restore
#line (46,21)-(46,61) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.Titles.RemoveGroupsFromRole));

#line default
#line hidden
#nullable disable

WriteLiteral("\",\r\n            \"Message\": \"");

#nullable restore
#line (47,25)-(47,70) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Raw(Resources.BlockTexts.RemoveGroupsFromRole));

#line default
#line hidden
#nullable disable

WriteLiteral("\"\r\n        };\r\n\r\n        var hasAcuity = ");

#nullable restore
#line (50,25)-(50,113) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(ConfigManager.ApplicationConfig.ApplicationMode.HasFlag(ApplicationMode.Acuity).ToString().ToLower());

#line default
#line hidden
#nullable disable

WriteLiteral(";\r\n        var mfaEnabled = ");

#nullable restore
#line (51,27)-(51,153) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.MultiFactorAuthentication.ToString(), false).ToString().ToLower());

#line default
#line hidden
#nullable disable

WriteLiteral(";\r\n    </script>\r\n");

}
);

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-groups\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

#nullable restore
#line (56,9)-(56,46) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.Partial("_MainHeader"));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

#nullable restore
#line (59,13)-(63,131) 16 "..\..\Areas\Settings\Views\Users\Groups.cshtml"
Write(Html.RenderButtonDropDown(

                new ButtonDropDownOptionModel[] {
                    new ButtonDropDownOptionModel(Resources.Labels.UserGroupMenu, new { Id = "h-addGroup" }),
                    new ButtonDropDownOptionModel(Resources.Labels.Role, new { Id = "h-addRole" })
                }, Resources.Labels.New, "h-newUserMenu button-group-new", "important", true));

#line default
#line hidden
#nullable disable

WriteLiteral(@"
        </div>
    </div>
    <div class=""main-content full-width"">
        <div class=""left-panel h-roles""></div>
        <div class=""v-tableContainer right-panel"">
            <div class=""v-groupsTable""></div>
        </div>
    </div>
</div>
");

        }
    }
}
#pragma warning restore 1591
