/*
 * Builds the settings table for translating one question: a header that names the target and
 * reference languages, an optional short text row, and then one row for each entry of
 * Model.SettingNames. When SettingNames is empty nothing is written at all, so the short text row
 * is dropped even if DisplayShortText is set. In each row, CanModifyTranslations on the shared
 * BaseTranslateModel decides whether the target cell is an editable element or read-only markup,
 * and the reference cell is always read-only. Setting values are fetched through
 * TranslateHelper.GetTranslatableSetting with the question, the setting name, a language code and
 * the default language code.
 */
namespace ASP {
    using System;
    using System.Linq;
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    ///_Page_Areas_Survey_Views_Translate_Editors_Translators__SettingsTranslator_cshtml 的类
    ///</summary>
    public class _Page_Areas_Survey_Views_Translate_Editors_Translators__SettingsTranslator_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Translate.Models.SettingsTranslatorModel> {
        public _Page_Areas_Survey_Views_Translate_Editors_Translators__SettingsTranslator_cshtml() {
        }
        
        /// <summary>
        ///获取 ApplicationInstance
        ///</summary>
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application object is not a
                // global_asax; Execute never reads this property.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///Execute
        ///</summary>
        public override void Execute() {
            
            // Count() runs before the loop, so a non-empty SettingNames is enumerated twice, and a
            // null SettingNames throws ArgumentNullException here.
            if(Model.SettingNames.Count() > 0) { 

            WriteLiteral("    <table");

            WriteLiteral(" class=\"data-table\"");

            WriteLiteral(">\r\n        <caption>");


            
            #line 21 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
            Write(Resources.Labels.Settings);

            
            #line default
            #line hidden
            WriteLiteral("</caption>\r\n        <thead>\r\n            <tr");

            WriteLiteral(" class=\"header-row\"");

            // Two empty header cells sit above the label column, which each body row fills with a
            // single cell spanning both (colspan 2). The last two headers title the translate and
            // reference columns.
            WriteLiteral(">\r\n                <th></th>\r\n                <th></th>\r\n                <th>");


            
            #line 26 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
     Write(Resources.Labels.Translate);

            
            #line default
            #line hidden
            
            WriteLiteral(" (");


            
            #line 26 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                                // The target column is labelled from TranslateLanguageCode; the
                                // reference column below uses ReferenceLanguageCode through the
                                // same helper.
                                Write(A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(Model.BaseTranslateModel.TranslateLanguageCode));

            
            #line default
            #line hidden
            WriteLiteral(")</th>\r\n                <th>");


            
            #line 27 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
     Write(Resources.Labels.Reference);

            
            #line default
            #line hidden
            
            WriteLiteral(" (");


            
            #line 27 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                                Write(A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(Model.BaseTranslateModel.ReferenceLanguageCode));

            
            #line default
            #line hidden
            WriteLiteral(")</th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n");


            
            #line 30 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
             // When it is shown, the short text row always comes before the setting rows.
             if (Model.DisplayShortText) { 

            WriteLiteral("                <tr>\r\n                    <td");

            WriteLiteral(" colspan=\"2\"");

            WriteLiteral(">");


                                       Write(Resources.Labels.ShortText);

            
            WriteLiteral("</td>\r\n                    <td");

            WriteLiteral(" class=\"translate\"");

            WriteLiteral(">\r\n");


            
            #line 33 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                         // The short text div uses a fixed data-key rather than a setting name,
                         // and the v-questionShortText class instead of v-settingText.
                         if (Model.BaseTranslateModel.CanModifyTranslations) {

            WriteLiteral("                            <div");

            WriteLiteral(" data-key=\"questionShortText\"");

            WriteLiteral(" class=\"editable v-qeRichEditText v-translationTextBox v-questionShortText\"");

            WriteLiteral(">\r\n");


            
            #line 35 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                                
            
            #line default
            #line hidden
            WriteLiteral("                                ");

            
            #line 35 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                           // Written with Write, so a string value is HTML-encoded inside the div,
                           // whereas the read-only branch sanitizes the text and writes it raw.
                           Write(Model.TranslateQuestionShortText);

            
            #line default
            #line hidden
            
            WriteLiteral("\r\n                            </div>\r\n");


            
            #line 37 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                         } else {

            
            #line default
            #line hidden

            
            #line 38 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                       Write(Html.Raw(Evsano.Utilities.Validator.SanitizeHtml(Model.TranslateQuestionShortText)));

            
            #line default
            #line hidden
            

            
            #line 39 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                         }

            
            #line default
            #line hidden
            WriteLiteral("                    </td>\r\n                    <td");

            WriteLiteral(" class=\"reference\"");

            WriteLiteral(">");


                                        // The reference short text is sanitized and written raw
                                        // whatever the edit permission.
                                        Write(Html.Raw(Evsano.Utilities.Validator.SanitizeHtml(Model.ReferenceQuestionShortText)));

            
            WriteLiteral("</td>\r\n                </tr>\r\n");


            
            #line 42 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
            }

            
            #line default
            #line hidden
            WriteLiteral("\r\n");


            
            #line 44 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
             // One row is written for each setting name, in the order SettingNames yields them; a
             // duplicate name produces a second row with the same data-key.
             foreach (var item in Model.SettingNames) { 

            WriteLiteral("                <tr>\r\n                    <td");

            WriteLiteral(" colspan=\"2\"");

            WriteLiteral(">");


                                       // The other translator views wrap this label in Html.Raw,
                                       // but here it goes through Write, so markup in a string
                                       // label is encoded rather than rendered.
                                       Write(TranslateHelper.GetTranslatableSettingLabel(item));

            
            WriteLiteral("</td>\r\n                    <td");

            WriteLiteral(" class=\"translate\"");

            WriteLiteral(">\r\n");


            
            #line 47 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                         // Inside the editable branch, two TranslateHelper tests pick the control
                         // in order: rich text gives a div, otherwise an HTML setting gives a text
                         // input marked v-encodeHtml, and anything else gives a plain text input.
                         // A name that passes both tests gets the div, because the rich text test
                         // comes first.
                         if (Model.BaseTranslateModel.CanModifyTranslations) {

            
            #line default
            #line hidden
            
            #line 48 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                             if (TranslateHelper.IsTransatableSettingRichText(item)){

            WriteLiteral("                                <div");

            WriteLiteral(" data-key=\"");


                                      Write(item);

            
            WriteLiteral("\"");

            WriteLiteral(" class=\"editable v-qeRichEditText v-translationTextBox v-settingText\"");

            WriteLiteral(">\r\n");


            
            #line 50 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                                    
            
            #line default
            #line hidden
            WriteLiteral("                                    ");

            
            #line 50 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                               // Editable fetches ask for sanitizeHtml: false, and the value is
                               // then passed to Write, so a string result is HTML-encoded in the
                               // div markup.
                               Write(TranslateHelper.GetTranslatableSetting(Model.Question, item, Model.BaseTranslateModel.TranslateLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode, sanitizeHtml: false)); 

            
            #line default
            #line hidden
            WriteLiteral("\r\n                                </div>\r\n");


            
            #line 52 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                             }
                             else if( TranslateHelper.IsTranslatableSettingHtml(item)){

            WriteLiteral("                                <input");

            WriteLiteral(" type=\"text\"");

            WriteLiteral(" data-key=\"");


                                      Write(item);

            
            WriteLiteral("\"");

            WriteLiteral(" class=\"v-translationTextBox v-settingText v-encodeHtml\"");

            // WriteAttribute encodes the value, so an unencoded fetch is needed here. An encoded
            // fetch would show entities such as &amp; in the box. The v-encodeHtml class marks
            // this box apart from the plain one, and the shown markup gives it no other
            // difference.
            WriteAttribute("value", Tuple.Create(" value=\"", 2745), Tuple.Create("\"", 2922)
            
            #line 53 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
, Tuple.Create(Tuple.Create("", 2753), Tuple.Create<System.Object, System.Int32>(TranslateHelper.GetTranslatableSetting(Model.Question, item, Model.BaseTranslateModel.TranslateLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode, sanitizeHtml: false)
            
            #line default
            #line hidden
            , 2753), false));

            WriteLiteral(" />\r\n");


            
            #line 54 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                             }
                             else{

            // Plain settings get the same input as the HTML case without the v-encodeHtml class,
            // and the value is fetched the same way.
            WriteLiteral("                                <input");

            WriteLiteral(" type=\"text\"");

            WriteLiteral(" data-key=\"");


                                      Write(item);

            
            WriteLiteral("\"");

            WriteLiteral(" class=\"v-translationTextBox v-settingText\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 3141), Tuple.Create("\"", 3318)
            
            #line 55 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
, Tuple.Create(Tuple.Create("", 3149), Tuple.Create<System.Object, System.Int32>(TranslateHelper.GetTranslatableSetting(Model.Question, item, Model.BaseTranslateModel.TranslateLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode, sanitizeHtml: false)
            
            #line default
            #line hidden
            , 3149), false));

            WriteLiteral(" />\r\n");


            
            #line 56 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                             }

            
            #line default
            #line hidden
            
            #line 57 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                         
                     } else { 
            
            #line default
            #line hidden

            
            #line 59 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                   // Read-only target text asks the helper for sanitizeHtml: true and is written
                   // raw with Html.Raw. No control is written, so nothing in this cell carries a
                   // data-key.
                   Write(Html.Raw(TranslateHelper.GetTranslatableSetting(Model.Question, item, Model.BaseTranslateModel.TranslateLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode, sanitizeHtml: true)));

            
            #line default
            #line hidden


            
            #line 60 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                     } 

            
            #line default
            #line hidden
            WriteLiteral("                    </td>\r\n                    <td");

            WriteLiteral(" class=\"reference\"");

            WriteLiteral(">\r\n");


            
            #line 62 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                      
            
            #line default
            #line hidden
            WriteLiteral("                        ");

            
            #line 62 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
                // The reference cell uses ReferenceLanguageCode with sanitizeHtml: true and
                // Html.Raw regardless of edit permission, so it never holds an editable element.
                Write(Html.Raw(TranslateHelper.GetTranslatableSetting(Model.Question, item, Model.BaseTranslateModel.ReferenceLanguageCode, Model.BaseTranslateModel.DefaultLanguageCode, sanitizeHtml: true)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                    </td>\r\n                </tr>\r\n");


            
            #line 65 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
             }

            
            #line default
            #line hidden
            // The tbody and table are opened and closed only inside the non-empty check, so they
            // always come as a pair.
            WriteLiteral("        </tbody>\r\n    </table>\r\n");


            
            #line 68 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
}

            
            #line default
            #line hidden
            
            #line 69 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_SettingsTranslator.cshtml"
 
        }
    }
}
