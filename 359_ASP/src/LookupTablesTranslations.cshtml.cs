#pragma warning disable 1591

namespace ASP
{
    using A4Survey;
    using A4Survey.Areas.Settings.Models;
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
    
    #line 4 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
    using Evsano;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.6.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/Surveys/LookupTablesTranslations.cshtml")]
    public class _Page_Areas_Settings_Views_Surveys_LookupTablesTranslations_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.LookupTablesTranslateModel>
    {
        public _Page_Areas_Settings_Views_Surveys_LookupTablesTranslations_cshtml()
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

            
            #line 15 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
   Write(Scripts.Render("~/bundles/settings/surveys"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"SuccessMessage\": \"");

            
            #line 19 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                            Write(Html.Raw(InlineTexts.SavedChangeSuccess));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            base.DefineSection("styles", new System.Web.WebPages.SectionWriter(() => {
                WriteLiteral("\r\n");

WriteLiteral("    ");

   Write(System.Web.Optimization.Styles.Render("~/Content/Style/Survey/Translate/css"));

WriteLiteral("\r\n");

            }));

WriteLiteral("\r\n<div");

WriteLiteral(" id=\"translate\"");

WriteLiteral(" class=\"v-translate\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"LookupTableTranslationEditor\"");

WriteLiteral(" class=\"v-lookupTableTranslationEditor\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 30 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
       Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

            
            #line 32 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                
            
            #line default
            #line hidden
            
            #line 32 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                 if (Model != null)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"button icon-only no-print v-print button-print\"");

WriteAttribute("title", Tuple.Create(" title=\"", 777), Tuple.Create("\"", 808)
            
            #line 34 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
, Tuple.Create(Tuple.Create("", 785), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Print
            
            #line default
            #line hidden
, 785), false));

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-print\"");

WriteLiteral("></span></div>\r\n");

            
            #line 36 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                    if (Model.CanModifyTranslations)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <span");

WriteLiteral(" class=\"item-separator\"");

WriteLiteral("></span>\r\n");

WriteLiteral("                        <div");

WriteLiteral(" class=\"next no-print link-button v-cancel button-cancel\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");

            
            #line 39 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                                                                                                                                                    Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

WriteLiteral("                        <div");

WriteLiteral(" class=\"next button primary no-print v-saveLookupTable button-save\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");

            
            #line 40 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                                                                                                                                                                        Write(Resources.Labels.Save);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            #line 41 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                    }
                }

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n");

            
            #line 46 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
            
            
            #line default
            #line hidden
            
            #line 46 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
             if (Model != null)
            {

            
            #line default
            #line hidden
WriteLiteral("                <table");

WriteLiteral(" id=\"header\"");

WriteLiteral(">\r\n                    <thead>\r\n                        <tr>\r\n                            <th");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(" class=\"index lookup-table-chooser\"");

WriteLiteral(">\r\n                                <span");

WriteLiteral(" id=\"lookupTableNavigation\"");

WriteLiteral(" class=\"no-print\"");

WriteLiteral(" style=\"white-space: nowrap;\"");

WriteLiteral(">\r\n                                    <span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 52 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                                                           Write(Resources.Types.QuestionTypesLookupTable);

            
            #line default
            #line hidden
WriteLiteral(" : </span>\r\n");

WriteLiteral("                                    ");

            
            #line 53 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                               Write(Html.DropDownListFor(model => model.LookupTableId, Model.LookupTables, new { @class = "v-lookupTableSelector" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </span>\r\n                            </th>\r\n                            <th");

WriteLiteral(" class=\"translate\"");

WriteLiteral(">\r\n                                <span>");

            
            #line 57 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                                 Write(Resources.Labels.Translate);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("                                ");

            
            #line 58 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                           Write(Html.DropDownListFor(model => model.TranslateLanguageCode, Model.SupportedLanguagesListItems, new { @class = "v-translateLanguage" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </th>\r\n                            <th");

WriteLiteral(" class=\"reference\"");

WriteLiteral(">\r\n                                <span>");

            
            #line 61 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                                 Write(Resources.Labels.Reference);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("                                ");

            
            #line 62 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                           Write(Html.DropDownListFor(model => model.ReferenceLanguageCode, Model.SupportedLanguagesListItems, new { @class = "v-referenceLanguage" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </th>\r\n                        </tr>\r\n                    </thead>\r\n                </table>\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"v-translatorContainer\"");

WriteLiteral(">\r\n");

            
            #line 67 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 67 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
               Html.RenderAction("GetLookupTableTranslationEditor", "Surveys", new { area = "Settings", lookupTableId = Model.LookupTableId, referenceLanguageCode = Model.ReferenceLanguageCode, translateLanguageCode = Model.TranslateLanguageCode });

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>            \r\n");

            
            #line 69 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"emptyPage\"");

WriteLiteral(">\r\n                    <div>");

            
            #line 72 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
                    Write(InlineTexts.NoSurveys);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n");

            
            #line 74 "..\..\Areas\Settings\Views\Surveys\LookupTablesTranslations.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
