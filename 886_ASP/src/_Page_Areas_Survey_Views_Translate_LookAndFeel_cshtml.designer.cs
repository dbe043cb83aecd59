namespace ASP
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    
    
    /// <summary>
    ///_Page_Areas_Survey_Views_Translate_LookAndFeel_cshtml
    /// </summary>
    public class _Page_Areas_Survey_Views_Translate_LookAndFeel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Translate.Models.LookAndFeelTranslateModel>
    {
        public _Page_Areas_Survey_Views_Translate_LookAndFeel_cshtml()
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
            DefineSection("scripts", new System.Web.WebPages.SectionWriter(() => {
WriteLiteral("\r\n    ");

            
            #line 11 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
Write(Scripts.Render("~/bundles/survey/translate/lookAndFeel"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n    <script type=\"text/javascript\">lookAndFeelTranslationEditor.questionnaire" +
"Id  = ");

            
            #line 14 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                                             Write(Model.Base.QuestionnaireId);

            
            #line default
            #line hidden
            WriteLiteral(@"</script>

    <script type=""text/javascript"">
        var resources = {
            ""SuccessMessage"": """);

            
            #line 18 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                            Write(Html.Raw(Resources.InlineTexts.SavedChangeSuccess));

            
            #line default
            #line hidden
            WriteLiteral(@"""
        };
    </script>
");
}));
WriteLiteral("\r\n");
            DefineSection("styles", new System.Web.WebPages.SectionWriter(() => {
WriteLiteral("\r\n    ");

            
            #line 23 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
Write(Styles.Render("~/Content/Style/Survey/Translate/css"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
}));
WriteLiteral("\r\n<div id=\"translate\" class=\"v-translate\">\r\n    <div id=\"lookAndFeelTranslationEdit" +
"or\">\r\n        <div id=\"main-header\">\r\n");
WriteLiteral("            ");

            
            #line 28 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
       Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n            <div class=\"toolbar\">\r\n");

            
            #line 30 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                
            
            #line default
            #line hidden
            
            #line 30 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                 if (Model.Base.CanModifyTranslations)
                {

            
            #line default
            #line hidden
            WriteLiteral("                    <div class=\"next no-print link-button v-cancel butto" +
"n-cancel\" data-type=\"next\">");

            
            #line 32 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                                                                                 Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n");

            WriteLiteral("                    <div class=\"next button primary no-print v-saveLook" +
"AndFeel button-save\" data-type=\"next\">");

            
            #line 33 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                                                                                                          Write(Resources.Labels.Save);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n");

            
            #line 34 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                }

            
            #line default
            #line hidden
            WriteLiteral("                <div class=\"button icon-only no-print v-print button-pr" +
"int\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1184), Tuple.Create("\"", 1215)
            
            #line 35 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
, Tuple.Create(Tuple.Create("", 1192), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Print
            
            #line default
            #line hidden
, 1192), false)
);

WriteLiteral(">");

            
            #line 35 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                                                                                                              Write(A4Survey.Helpers.IconsHelpers.RenderIcon(Html, "print"));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n            </div>\r\n        </div>\r\n        <div class=\"main-con" +
"tent\">\r\n            <table id=\"header\">\r\n                <thead>\r\n                  " +
"  <tr>\r\n                        <th class=\"index theme-chooser\" colspan=\"2" +
"\">\r\n                            <span id=\"themeNavigation\" class=\"no-print\" s" +
"tyle=\"white-space: nowrap;\">\r\n");

            
            #line 42 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                                
            
            #line default
            #line hidden
            
            #line 42 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                                 if (Model.BlockThemes != null)
                                {

            
            #line default
            #line hidden
            WriteLiteral("                                    <span>");

            
            #line 44 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                                     Write(Resources.Labels.Theme);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n");

            
            #line 45 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                               Write(Html.DropDownList("BlockThemeId", Model.BlockThemes, new { @class = "v-themeSelector" }));

            
            #line default
            #line hidden
            
            #line 45 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                                                                                                                             
                                }

            
            #line default
            #line hidden
            WriteLiteral(@"                            </span>
                        </th>
                        <th class=""translate"">
                            <span>");

            
            #line 49 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                             Write(Resources.Labels.Translate);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n");

WriteLiteral("                            ");

            
            #line 50 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                       Write(Html.DropDownListFor(model => model.Base.TranslateLanguageCode, Model.SupportedLanguagesListItems, new { @class = "v-translateLanguage" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                        </th>\r\n                        <th class=\"refere" +
"nce\">\r\n                            <span>");

            
            #line 53 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                             Write(Resources.Labels.Reference);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n");

WriteLiteral("                            ");

            
            #line 54 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
                       Write(Html.DropDownListFor(model => model.Base.ReferenceLanguageCode, Model.SupportedLanguagesListItems, new { @class = "v-referenceLanguage" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                        </th>\r\n                    </tr>\r\n               " +
" </thead>\r\n            </table>\r\n            <div class=\"v-translatorContainer" +
"\">\r\n");

            
            #line 59 "..\..\Areas\Survey\Views\Translate\LookAndFeel.cshtml"
           Html.RenderAction("GetLookAndFeelEditor", "Translate", new { referenceLanguage = Model.Base.ReferenceLanguageCode, translateLanguage = Model.Base.TranslateLanguageCode });

            
            #line default
            #line hidden
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");
        }
    }
}
