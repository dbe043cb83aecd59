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
    using Evsano.Resources;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Evsano.API.Projects;

using A4Survey; 

using A4Survey.Areas.Project.Models; 

using A4Survey.Helpers; 

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "6.9.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Modules/EditCati.cshtml")]
    public class _Page_Areas_Project_Views_Modules_EditCati_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.CATIModel> {

public _Page_Areas_Project_Views_Modules_EditCati_cshtml() {
}

protected global_asax ApplicationInstance {
    get {
        return ((global_asax)(Context.ApplicationInstance));
    }
}
public override void Execute() {
    
  
    Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";
    var activeTab = ViewBag.ActiveTab != null ? ViewBag.ActiveTab : "properties";

WriteLiteral("\r\n\r\n");

DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Scripts.Render("~/bundles/project/modules"));

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"UserName\": \"");

Write(Html.Raw(Resources.Labels.UserName));

WriteLiteral("\",\r\n            \"FirstName\": \"");

Write(Html.Raw(Resources.Labels.FirstNameGrid));

WriteLiteral("\",\r\n            \"LastName\": \"");

Write(Html.Raw(Resources.Labels.LastNameGrid));

WriteLiteral("\",\r\n            \"Select\": \"");

Write(Html.Raw(Resources.Labels.Select));

WriteLiteral("\",\r\n            \"Unselect\": \"");

Write(Html.Raw(Resources.Labels.Unselect));

WriteLiteral("\",\r\n            \"SearchUserGroups\": \"");

Write(Html.Raw(Resources.Labels.SearchUserGroups));

WriteLiteral("\",\r\n            \"SearchUsers\": \"");

Write(Html.Raw(Resources.Labels.SearchUsers));

WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

WriteLiteral("\r\n");

     using (Html.BeginForm())
    {

WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor compact v-editModule\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

Write(Html.Partial("Controls/_ModuleDialogTitle", Model));

WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

           Write(Html.HiddenFor(x => x.Id));

WriteLiteral("\r\n");

WriteLiteral("            ");

           Write(Html.HiddenFor(x => x.Type));

WriteLiteral("\r\n");

WriteLiteral("            ");

           Write(Html.HiddenFor(x => x.AppearanceVersion));

WriteLiteral("\r\n");

WriteLiteral("            ");

           Write(Html.HiddenFor(x => x.ProjectQuestionnaireId));

WriteLiteral("\r\n");

WriteLiteral("            ");

           Write(Html.HiddenFor(x => x.IsReadOnly));

WriteLiteral("\r\n");

WriteLiteral("            ");

           Write(Html.HiddenFor(x => x.UsersOrGroups));

WriteLiteral("\r\n");

WriteLiteral("            ");

           Write(Html.HiddenFor(x => x.CanModify));

WriteLiteral("\r\n");

WriteLiteral("            ");

           Write(Html.HiddenFor(x => x.CanAssignUsers));

WriteLiteral("\r\n            ");

WriteLiteral("\r\n");

WriteLiteral("            ");

Write(Html.HiddenFor(x => x.MinContextPoolSize));

WriteLiteral("\r\n");

WriteLiteral("            ");

Write(Html.HiddenFor(x => x.MaxContextPoolSize));

WriteLiteral("\r\n\r\n            <div");

WriteLiteral(" id=\"activeTab\"");

WriteLiteral(" class=\"hidden\"");

WriteAttribute("tab", Tuple.Create(" tab=\"", 1663), Tuple.Create("\"", 1679)
, Tuple.Create(Tuple.Create("", 1669), Tuple.Create<System.Object, System.Int32>(activeTab
, 1669), false)
);

WriteLiteral("></div>\r\n\r\n            <div");

WriteLiteral(" class=\"v-moduleEditorTabs\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" data-tab=\"properties\"");

WriteLiteral(" data-tab-title=\"");

                                      Write(Resources.Labels.Properties);

WriteLiteral("\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

               Write(Html.SectionTextBoxFor(x => x.Name, Resources.Labels.ModuleName,
                    Html.GetHtmlAttributes("input-name", !Model.CanModify || Model.IsReadOnly)));

WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

               Write(Html.SectionTextBoxFor(x => x.WebStoreName, Resources.Labels.WebSpace,
                    Html.GetHtmlAttributes("h-webspaces-autocomplete", !Model.CanModify || Model.IsReadOnly)));

WriteLiteral("\r\n");

WriteLiteral("                    ");

               Write(Html.HiddenFor(x => x.WebStoreId));

WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

               Write(Html.SectionTextBoxFor(x => x.QuestionnaireName, Resources.Labels.Questionnaire,
                    Html.GetHtmlAttributes("h-questionnaires-autocomplete", !Model.CanModify || Model.IsReadOnly)));

WriteLiteral("\r\n");

WriteLiteral("                    ");

               Write(Html.HiddenFor(x => x.QuestionnaireId));

WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

Write(Html.SectionTextBoxFor(x => x.AssociateAcdProjectName, Resources.Labels.AssociateAcdModule,
                    Html.GetHtmlAttributes("h-acdModule-autocomplete", !Model.CanModify)));

WriteLiteral("\r\n");

WriteLiteral("                    ");

Write(Html.HiddenFor(x => x.AssociateAcdProjectId));

WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

               Write(Html.SectionDropDownListFor(x => x.InterviewSampleMode,
                    Model.InterviewSampleModeSelectList,
                    Resources.Labels.SampleMode,
                    null,
                    Html.GetHtmlAttributes(!Model.CanModify)));

WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

               Write(Html.SectionTextBoxFor(x => x.LanguageName, Resources.Labels.Language,
                    Html.GetHtmlAttributes("h-languages-autocomplete", !Model.CanModify)));

WriteLiteral("\r\n");

WriteLiteral("                    ");

               Write(Html.HiddenFor(x => x.Language));

WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

               Write(Html.SectionDropDownListFor(x => x.CaseRetrieval,
                    Model.CaseRetrievalSelectList,
                    Resources.Labels.CaseRetrieval,
                    null,
                    Html.GetHtmlAttributes(!Model.CanModify)));

WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

               Write(Html.SectionCheckBoxFor(x => x.DataEntryMode, Resources.Labels.DataEntryModeWithWarning, null, Html.GetHtmlAttributes(!Model.CanModify)));

WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

               Write(Html.SectionCheckBoxFor(x => x.UseCATILayout, Resources.Labels.UseCatiScreenModel, null, Html.GetHtmlAttributes(!Model.CanModify)));

WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

               Write(Html.SectionCheckBoxFor(x => x.SoftPrompting, Resources.Labels.EnableSoftPrompting, null, Html.GetHtmlAttributes(!Model.CanModify)));

WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

               Write(Html.SectionCheckBoxFor(x => x.AutomaticNewCaseDelivery, Resources.Labels.AutomaticNewCaseDelivery, null, Html.GetHtmlAttributes(!Model.CanModify)));

WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

Write(Html.SectionAutoCompleteFor(x => x.SearchQuestions, "QuestionsSelectorAutoComplete", Resources.InlineTexts.QuestionsSelectorRecordLookUp,
                             null, Html.GetHtmlAttributes("h-questionsSelectorAutoComplete", !Model.CanModify)));

WriteLiteral("\r\n                </div>\r\n\r\n");

             if (Model.CanAssignUsers)
            {

WriteLiteral("                    <div");

WriteLiteral(" data-tab=\"users\"");

WriteLiteral(" data-tab-title=\"");

                               Write(Resources.Labels.Users);

WriteLiteral("\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"left-panel h-userGroups\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"right-panel\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"h-usersTable\"");

WriteLiteral("></div>\r\n                        </div>\r\n                    </div>\r\n");

            }

WriteLiteral("            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n");

             if (Model.CanModify)
            {

WriteLiteral("                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary button-save\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4868), Tuple.Create("\"", 4898)
, Tuple.Create(Tuple.Create("", 4876), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
, 4876), false)
);

WriteLiteral(" />\r\n");

WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-cancel\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

                                                                            Write(Resources.Labels.Cancel);

WriteLiteral("</span>\r\n");

            }
            else
            {

WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-close\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

                                                                           Write(Resources.Labels.Close);

WriteLiteral("</span>\r\n");

            }

WriteLiteral("        </div>\r\n    </div>\r\n");

    }
}
    }
}
#pragma warning restore 1591
