/*
 * Writes one table row for each column setting of a grid column translation model and, when the
 * model carries choices, passes them on to the choices translator partial. Each row shows a
 * one-based number, the setting label, the text in the target language and the reference text.
 * Model.BaseTranslateModel.CanModifyTranslations decides whether the target cell holds an editable
 * div or read-only markup, while the reference cell is read-only in every case. Only row and cell
 * markup is written here, with no table element around it.
 */
namespace ASP {
    using System;
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    ///_Page_Areas_Survey_Views_Translate_Editors_Translators__GridColumnsColumnTranslator_cshtml 的类
    ///</summary>
    public class _Page_Areas_Survey_Views_Translate_Editors_Translators__GridColumnsColumnTranslator_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Translate.Models.GridColumnsColumnTranslatorModel> {
        public _Page_Areas_Survey_Views_Translate_Editors_Translators__GridColumnsColumnTranslator_cshtml() {
        }
        
        /// <summary>
        ///获取 ApplicationInstance
        ///</summary>
        protected global_asax ApplicationInstance {
            // The cast throws InvalidCastException if the running application object is not a
            // global_asax; Execute never reads this property.
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///Execute
        ///</summary>
        public override void Execute() {
            
            // Rows come out in the order Model.Settings yields them. Each setting's Position, not
            // its place in this loop, drives the stripe class, the number shown and the
            // data-position attribute.
            foreach(var setting in Model.Settings) { 
            
            WriteLiteral("    <tr");

            // The stripe class is computed from the one-based number: Position 0 gives (0+1)%2 =
            // 1, so "odd"; Position 1 gives 2%2 = 0, so "even". The row numbered 1 is therefore
            // odd.
            WriteAttribute("class", Tuple.Create(" class=\"", 182), Tuple.Create("\"", 241)
            
            #line 34 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
, Tuple.Create(Tuple.Create("", 190), Tuple.Create<System.Object, System.Int32>((setting.Position + 1) % 2 == 1 ? "odd" : "even"
            
            #line default
            #line hidden
            , 190), false));

            WriteLiteral(">\r\n        <td>");


            
            #line 35 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
        // Position is zero-based in the model, so one is added for display; Position 0 shows as 1.
        Write(setting.Position + 1);

            
            #line default
            #line hidden
            
            WriteLiteral("</td>\r\n        <td>");


            
            #line 36 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
       // The label from TranslateHelper is wrapped in Html.Raw, so any markup it holds is written
       // as is rather than HTML-encoded.
       Write(Html.Raw(TranslateHelper.GetTranslatableSettingLabel(setting.SettingName)));

            
            #line default
            #line hidden
            
            WriteLiteral("</td>\r\n        <td");

            WriteLiteral(" class=\"translate\"");

            WriteLiteral(">\r\n");


            
            #line 38 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
                
            
            #line default
            #line hidden
            
            #line 38 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
             // The editable div carries the raw zero-based Position, not the one-based number
             // shown in the first cell, together with the setting name as data-key.
             if (Model.BaseTranslateModel.CanModifyTranslations) { 

            WriteLiteral("                <div");

            WriteLiteral(" data-position=\"");


                        Write(setting.Position);

            
            WriteLiteral("\"");

            WriteLiteral(" data-key=\"");


                                          Write(setting.SettingName);

            
            WriteLiteral("\"");

            WriteLiteral(" class=\"editable v-qeRichEditText v-translationTextBox v-columnSetting\"");

            WriteLiteral(">\r\n");


            
            #line 40 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
                    
            
            #line default
            #line hidden
            WriteLiteral("                    ");

            
            #line 40 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
               // The text is written with Write rather than Html.Raw, so a string value is
               // HTML-encoded inside the editable div, unlike the read-only branch below.
               Write(setting.ToLanguageText);

            
            #line default
            #line hidden
            
            WriteLiteral("\r\n                </div>\r\n");


            
            #line 42 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
                
            
            #line default
            #line hidden
            
            #line 42 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
             } else { 

            
            #line default
            #line hidden
            
            
            #line 43 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
           // In the read-only branch the target text is passed through Validator.SanitizeHtml and
           // then written raw with Html.Raw.
           Write(Html.Raw(Evsano.Utilities.Validator.SanitizeHtml(setting.ToLanguageText)));

            
            #line default
            #line hidden
            

            
            #line 44 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
             } 

            
            #line default
            #line hidden
            WriteLiteral("        </td>\r\n        <td");

            WriteLiteral(" class=\"reference\"");

            WriteLiteral(">\r\n");


            
            #line 46 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
              
            
            #line default
            #line hidden
            WriteLiteral("            ");


            
            #line 46 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
       // The reference text always takes the sanitized raw path, whether or not translations may
       // be modified.
       Write(Html.Raw(Evsano.Utilities.Validator.SanitizeHtml(setting.FromLanguageText)));

            
            #line default
            #line hidden
            
            WriteLiteral("\r\n        </td>\r\n    </tr>\r\n");


            }
            
            #line 49 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
        
            
            #line default
            #line hidden
            WriteLiteral("\r\n");


            
            #line 51 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
     // This check runs once after all setting rows, not once per row; a null Choices skips the
     // partial entirely.
     if (Model.Choices != null) {
            
            #line default
            #line hidden
            
            #line 52 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
        // The new ChoicesTranslatorModel receives the same Choices and BaseTranslateModel, and
        // RenderPartial writes its markup straight into this view's output after the rows.
        Html.RenderPartial("Editors/Translators/_ChoicesTranslator", new A4Survey.Areas.Survey.Translate.Models.ChoicesTranslatorModel(Model.Choices, Model.BaseTranslateModel, false));
            
            #line default
            #line hidden
            
            #line 53 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_GridColumnsColumnTranslator.cshtml"
                                                                                                     
    }
        }
    }
}
