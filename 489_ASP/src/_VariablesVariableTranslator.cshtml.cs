/*
 * Writes the table rows for one variable, one row per name in Model.VariableSettingsNames, each
 * showing the variable name, the setting label, the target text and the reference text. The
 * variables table view renders it and supplies the variable, the shared BaseTranslateModel and a
 * zero-based position. Both texts fall back to the default language when the requested language
 * gives null.
 */
namespace ASP {
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    ///_Page_Areas_Survey_Views_Translate_Editors_Translators__VariablesVariableTranslator_cshtml 的类
    ///</summary>
    public class _Page_Areas_Survey_Views_Translate_Editors_Translators__VariablesVariableTranslator_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Translate.Models.VariablesVariableTranslatorModel> {
        public _Page_Areas_Survey_Views_Translate_Editors_Translators__VariablesVariableTranslator_cshtml() {
        }
        
        /// <summary>
        ///获取 ApplicationInstance
        ///</summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///Execute
        ///</summary>
        public override void Execute() {
            
            foreach(string setting in Model.VariableSettingsNames) { 
                // Only a null result triggers the fallback: if the target language has no value
                // for this setting, the default language value is shown and edited in its place.
                // The reference text falls back the same way, and if both lookups are null the
                // text stays null.
                var textToTranslate = Model.Variable.GetTranslatableSetting(setting, Model.BaseTranslateModel.TranslateLanguageCode) ?? Model.Variable.GetTranslatableSetting(setting, Model.BaseTranslateModel.DefaultLanguageCode);
                var referenceToTranslate = Model.Variable.GetTranslatableSetting(setting, Model.BaseTranslateModel.ReferenceLanguageCode) ?? Model.Variable.GetTranslatableSetting(setting, Model.BaseTranslateModel.DefaultLanguageCode);
                
            WriteLiteral("    <tr>\r\n        <td>");


            
                  // The variable name is repeated on every row of this variable, one row per
                  // setting.
                  Write(Model.Variable.Name);

            
            WriteLiteral("</td>\r\n        <td>");


                 Write(Html.Raw(TranslateHelper.GetTranslatableSettingLabel(setting)));

            
            WriteLiteral("</td>\r\n        <td");

            WriteLiteral(" class=\"translate\"");

            WriteLiteral(">\r\n");


             if (Model.BaseTranslateModel.CanModifyTranslations) {
                  // The setting name is compared with "ImageUrl" exactly and case-sensitively;
                  // only that setting gets an image selector text box instead of a rich text div.
                  if (setting == "ImageUrl") {

            WriteLiteral("                <div");

            WriteLiteral(" class=\"editable image-selector-container\"");

            WriteLiteral(">                    \r\n");


                      
                    
            WriteLiteral("                    ");


                      // The text box is named after the setting. MVC turns the underscores in
                      // data_key, data_variableid and data_position into hyphens, so the
                      // attributes match those written on the div branch.
                      Write(Html.TextBox(setting, Html.Raw(textToTranslate), new {@class = "image-selector imageSelector v-translationTextBox v-imageSelector v-variableSettingText", data_key = setting, data_variableid = Model.Variable.Id, data_position = Model.Position}));
                    

            
            WriteLiteral("\r\n                </div>            \r\n");


                      } else {

            WriteLiteral("                <div");

            WriteLiteral(" data-key=\"");


                     Write(setting);

            
            WriteLiteral("\"");

            WriteLiteral(" data-variableid=\"");


                         Write(Model.Variable.Id);

            
            WriteLiteral("\"");

            WriteLiteral(" data-position=\"");


                            // Model.Position is the zero-based index passed in by the variables
                            // view, so every setting of one variable shares the same
                            // data-position.
                            Write(Model.Position);

            
            WriteLiteral("\"");

            WriteLiteral(" class=\"editable v-qeRichEditText v-translationTextBox v-variableSettingText\"");

            WriteLiteral(">\r\n");


                    
            WriteLiteral("                    ");


                      // Written with Write rather than Html.Raw, so a string value is HTML-encoded
                      // inside the div, while the read-only branch writes it sanitized and raw.
                      Write(textToTranslate);

            
            WriteLiteral("\r\n                </div>            \r\n");


                      }
         } else { 

            
              Write(Html.Raw(Evsano.Utilities.Validator.SanitizeHtml(textToTranslate)));

            
         } 

            WriteLiteral("        </td>\r\n        <td");

            WriteLiteral(" class=\"reference\"");

            WriteLiteral(">                    \r\n");


             

            
            WriteLiteral("            ");


              // The reference text is always sanitized and written raw, whether or not
              // translations can be modified.
              Write(Html.Raw(Evsano.Utilities.Validator.SanitizeHtml(referenceToTranslate)));

            
            WriteLiteral("        \r\n        </td>\r\n    </tr>\r\n");


            }
        }
    }
}
