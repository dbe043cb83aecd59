#pragma warning disable 1591

namespace ASP
{
    using A4Survey;
    using A4Survey.Areas.Settings.Models;
    using Evsano.API.Enums;
    using System;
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
    
    #line 4 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
    using Evsano;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.6.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/Surveys/LookupTableName.cshtml")]
    public class _Page_Areas_Settings_Views_Surveys_LookupTableName_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.LookupTableNameModel>
    {
        public _Page_Areas_Settings_Views_Surveys_LookupTableName_cshtml()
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
            base.DefineSection("scripts", new System.Web.WebPages.SectionWriter(() => {
                WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 16 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
Write(Scripts.Render("~/bundles/settings/surveys"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 17 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
Write(A4Survey.Helpers.EnumHelpers.RenderJavascriptEnumDetails<SourceFilterType>(Html, null, false));

            
            #line default
            #line hidden
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 19 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
               Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LookUpTableName\": \"");

            
            #line 20 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                           Write(Html.Raw(Resources.Labels.LookupTableNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 21 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                   Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"EditChoice\": \"");

            
            #line 22 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                       Write(Html.Raw(Resources.Labels.EditChoice));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DisableChoice\": \"");

            
            #line 23 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                          Write(Html.Raw(Resources.Labels.DisableChoice));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PublicizeChoice\": \"");

            
            #line 24 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                           Write(Html.Raw(Resources.Labels.PublicizeChoice));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LookupTableNameTitle\": \"");

            
            #line 25 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                                Write(Html.Raw(Resources.Labels.LookupTableNameTitle));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Publicize\": \"");

            
            #line 26 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                     Write(Html.Raw(Resources.Labels.Publicize));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchChoices\": \"");

            
            #line 27 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                          Write(Html.Raw(Resources.Labels.SearchChoices));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Respondent\": \"");

            
            #line 28 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                       Write(Html.Raw(Resources.Labels.Respondent));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"RespondentId\": \"");

            
            #line 29 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                         Write(Html.Raw(Resources.Labels.RespondentId));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SurveyId\": \"");

            
            #line 30 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                      Write(Html.Raw(Resources.Labels.SurveyId));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SurveyName\": \"");

            
            #line 31 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                        Write(Html.Raw(Resources.Labels.SurveyNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Source\": \"");

            
            #line 32 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                    Write(Html.Raw(Resources.Labels.Source));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Private\": \"");

            
            #line 33 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                     Write(Html.Raw(Resources.Labels.Private));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Visible\": \"");

            
            #line 34 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                     Write(Html.Raw(Resources.Labels.Visible));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SetAsPublicizeChoice\": \"");

            
            #line 35 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                                Write(Html.Raw(Resources.Labels.MakePublic));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SetAsVisibleChoice\": \"");

            
            #line 36 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                               Write(Html.Raw(Resources.Labels.MakeVisible));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SetAsInvisibleChoice\": \"");

            
            #line 37 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                                 Write(Html.Raw(Resources.Labels.MakeHidden));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MergeSelection\": \"");

            
            #line 38 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                            Write(Html.Raw(Resources.Labels.MergeSelection));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DeleteSelection\": \"");

            
            #line 39 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                             Write(Html.Raw(Resources.Labels.DeleteSelection));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SetSelectionPublic\": \"");

            
            #line 40 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                              Write(Html.Raw(Resources.Labels.SetSelectionPublic));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SetSelectionPrivate\": \"");

            
            #line 41 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                               Write(Html.Raw(Resources.Labels.SetSelectionPrivate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SetSelectionVisible\": \"");

            
            #line 42 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                               Write(Html.Raw(Resources.Labels.SetSelectionVisible));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SetSelectionHidden\": \"");

            
            #line 43 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                               Write(Html.Raw(Resources.Labels.SetSelectionHidden));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteResources = {\r\n            \"Title\": \"");

            
            #line 47 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                  Write(Html.Raw(Resources.Titles.DeleteChoices));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 48 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                    Write(Html.Raw(Resources.BlockTexts.DeleteChoices));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 49 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                          Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 50 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                         Write(Html.Raw(Resources.InlineTexts.DeleteChoicesConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var canModifySettings = ");

            
            #line 53 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                               Write(Model.CanModify.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\r\n        var lookupTablesId = ");

            
            #line 54 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                        Write(Model.Id);

            
            #line default
            #line hidden
WriteLiteral(";\r\n</script>\r\n");

            }));

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-lookupTableName\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 67 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

            
            #line 69 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
            
            
            #line default
            #line hidden
            
            #line 69 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
             if (Model.CanModify)
            {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"button primary h-addTable button-new\"");

WriteLiteral(">");

            
            #line 71 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                                                     Write(Resources.Labels.New);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            #line 72 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-tablesTable\"");

WriteLiteral("></div>\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"deleteTableContainer\"");

WriteLiteral(" class=\"basic-popup-message delete-container hidden h-popupMessage\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"deleteTitle\"");

WriteLiteral(">");

            
            #line 103 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                        Write(Html.Raw(Resources.BlockTexts.DeleteChoices));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        <div");

WriteLiteral(" class=\"delete-content\"");

WriteLiteral(" style=\"margin: 10px 0px;\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"conflict-items v-conflictItems\"");

WriteLiteral(">\r\n                <span>");

            
            #line 105 "..\..\Areas\Settings\Views\Surveys\LookupTableName.cshtml"
                 Write(Html.Raw(Resources.InlineTexts.DeleteChoicesConflicts));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <ul");

WriteLiteral(" class=\"item-container-list\"");

WriteLiteral(" style=\"padding: 5px 10px;\"");

WriteLiteral("></ul>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
