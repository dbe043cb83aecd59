/*
 * When Model.Display is set, renders the variables translation table, titled with
 * Model.SectionTitle and headed with the target and reference language labels the same way as the
 * settings table. The body rows come from the _VariablesVariableTranslator partial, which is
 * rendered once per variable with a running position.
 */
namespace ASP {
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    ///_Page_Areas_Survey_Views_Translate_Editors_Translators__VariablesTranslator_cshtml 的类
    ///</summary>
    public class _Page_Areas_Survey_Views_Translate_Editors_Translators__VariablesTranslator_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Translate.Models.VariablesTranslatorModel> {
        public _Page_Areas_Survey_Views_Translate_Editors_Translators__VariablesTranslator_cshtml() {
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
            WriteLiteral("\r\n");


            
            #line 21 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_VariablesTranslator.cshtml"
 // When Display is false only the leading line break is written, and Model.Variables is never
 // read.
 if (Model.Display) { 

            WriteLiteral("    <table");

            WriteLiteral(" class=\"data-table\"");

            WriteLiteral(">\r\n        <caption>");


                     Write(Model.SectionTitle);

            
            WriteLiteral("</caption>\r\n        <thead>\r\n            <tr");

            WriteLiteral(" class=\"header-row\"");

            WriteLiteral(">\r\n                <th></th>\r\n                <th></th>\r\n                <th>");


                     Write(Resources.Labels.Translate);

            
            WriteLiteral(" (");


                                                       Write(A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(Model.BaseTranslateModel.TranslateLanguageCode));

            
            WriteLiteral(")</th>\r\n                <th>");


                     Write(Resources.Labels.Reference);

            
            WriteLiteral(" (");


                                                      Write(A4Survey.Helpers.LanguageHelpers.GetLanguageLabel(Model.BaseTranslateModel.ReferenceLanguageCode));

            
            WriteLiteral(")</th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n");


                 // The position starts at 0 and goes up by one after each render, so the first
                 // variable gets 0 and the third gets 2. It reaches the partial as Model.Position
                 // and ends up in its data-position attributes.
                 var variablePosition = 0;

                foreach (var variable in Model.Variables) {
                    // RenderPartial writes the rows straight into the output between the tbody
                    // tags written around this loop, and every variable's rows receive the same
                    // BaseTranslateModel.
                    Html.RenderPartial("Editors/Translators/_VariablesVariableTranslator", new A4Survey.Areas.Survey.Translate.Models.VariablesVariableTranslatorModel(variable, Model.BaseTranslateModel, variablePosition));
                    variablePosition++;
                }
            
            
            #line default
            #line hidden
            WriteLiteral("\r\n        </tbody>\r\n    </table>\r\n");


            
            #line 47 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_VariablesTranslator.cshtml"
}

            
            #line default
            #line hidden
            
            #line 49 "..\..\Areas\Survey\Views\Translate\Editors\_Translators\_VariablesTranslator.cshtml"
 
        }
    }
}
