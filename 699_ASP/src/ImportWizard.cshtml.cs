/*
 * Renders the import wizard dialog for a TaskModel. A scripts section hands the browser the
 * model's id, format, read-only flag, localized labels and the allowed file extensions per format
 * as JavaScript globals, and a styles section adds the Fancybox stylesheet. The body is a form
 * with a name box, a format-specific editor partial chosen from DtsType, and a footer whose
 * buttons depend on ReadOnly. Hidden fields in the form carry the model's identifiers and import
 * configuration back on post. Execute writes the body in order, while each section lambda is only
 * stored and runs when the layout renders that section.
 */
namespace ASP
{
    using System;
    
    #line 1 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 12 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    using A4Survey.Helpers;
    
    #line 7 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
    using Evsano.API.Projects;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Typed on TaskModel, so every Model reference below is a TaskModel and the Html helpers'
    /// lambdas bind to its properties.
    /// </summary>
    public class _Page_Areas_Project_Views_Importation_ImportWizard_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Importation_ImportWizard_cshtml()
        {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the running HttpApplication is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole page into the response writer, in the order the markup appears.
        /// </summary>
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
  
    // The layout must render both sections defined below, because MVC throws when a page defines a
    // section that its layout never renders.
    Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";

    
            
            #line default
            #line hidden
            
            #line 8 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
    
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 14 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
  
    // The lambda is kept and runs only when the layout calls RenderSection("scripts"), so its
    // output lands where the layout places it, not at this point in the body.
    DefineSection("scripts", () => {

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

// Scripts.Render writes the script tags for this bundle, either individual files or one combined
// file depending on the optimization setting.
Write(System.Web.Optimization.Scripts.Render("~/bundles/project/importation"));

WriteLiteral("\r\n\r\n    <script>\r\n        var importationId = \"");

// Write HTML-encodes the value before placing it inside the JavaScript string literal.
Write(Model.Id);

WriteLiteral("\";\r\n        var importationFormat = \"");

// The cast writes the numeric enum value, for example "3" rather than a name, so it matches the
// numeric keys of allowedFormatExtensions below.
Write((int)Model.DtsType);

WriteLiteral("\";\r\n        var respondentImportVariables = [];\r\n        var readOnly = ");

// bool.ToString gives "True" or "False", and lowering it yields the JavaScript literals true and
// false; left unchanged, "True" would be read as an undefined identifier.
Write(Model.ReadOnly.ToString().ToLower());

WriteLiteral(";\r\n\r\n        var resources = {\r\n            add:\"");

// Html.Raw writes each label without HTML encoding, so the text reaches the script as it is
// instead of as entity sequences.
Write(Html.Raw(Labels.Add));

WriteLiteral("\",\r\n            addMultiple:\"");

Write(Html.Raw(Labels.AddMultiple));

WriteLiteral("\",\r\n            copyFrom:\"");

Write(Html.Raw(Labels.CopyFrom));

WriteLiteral("\",\r\n            load:\"");

Write(Html.Raw(Labels.Load));

WriteLiteral("\",\r\n            addVariable: \"");

Write(Html.Raw(Labels.AddVariable));

WriteLiteral("\",\r\n            selectVariables: \"");

Write(Html.Raw(Labels.SelectVariables));

WriteLiteral("\",\r\n            variable: \"");

Write(Html.Raw(Labels.Variable));

WriteLiteral("\",\r\n            question:\"");

Write(Html.Raw(Labels.Question));

WriteLiteral("\",\r\n            position: \"");

Write(Html.Raw(Labels.Position));

WriteLiteral("\",\r\n            Delete: \"");

Write(Html.Raw(Labels.Delete));

WriteLiteral("\",\r\n            field: \"");

Write(Html.Raw(Labels.Field));

WriteLiteral("\",\r\n            length: \"");

Write(Html.Raw(Labels.Length));

WriteLiteral("\",\r\n            source: \"");

Write(Html.Raw(Labels.Source));

// copyFrom is written a second time with the same label; in a JavaScript object literal the later
// key wins, so the value is unchanged.
WriteLiteral("\",\r\n            copyFrom: \"");

Write(Html.Raw(Labels.CopyFrom));

WriteLiteral("\",\r\n            requiredError: \"");

// The error texts come from ErrorMessages rather than Labels, but they are written into the same
// resources object.
Write(Html.Raw(ErrorMessages.RequiredField));

WriteLiteral("\",\r\n            mappingError: \"");

Write(Html.Raw(ErrorMessages.MappingError));

WriteLiteral("\",\r\n            preview: \"");

Write(Html.Raw(Labels.PreviewAction));

WriteLiteral("\",\r\n            fileInputError: \"");

Write(Html.Raw(ErrorMessages.FileRequired));

WriteLiteral("\",\r\n            wrongFileExtension: \"");

Write(Html.Raw(ErrorMessages.WrongFileExtension));

// Keys are numeric DtsTypes values, the same form as importationFormat, so a script can look up
// the extension list for the current format. DataCapture maps to null instead of a list.
WriteLiteral("\",\r\n        };\r\n\r\n        var allowedFormatExtensions = {\r\n            \"");

Write((int)DtsTypes.Evsano);

WriteLiteral("\": [\"zip\", \"mdb\"],\r\n            \"");

Write((int)DtsTypes.DataCapture);

WriteLiteral("\": null,\r\n            \"");

Write((int)DtsTypes.Depict);

WriteLiteral("\": [\"zip\", \"xml\"],\r\n            \"");

Write((int)DtsTypes.Fieldwork1);

WriteLiteral("\": [\"zip\", \"csv\", \"txt\"],\r\n            \"");

Write((int)DtsTypes.RespondentImport);

WriteLiteral("\": [\"zip\", \"txt\"],\r\n            \"");

Write((int)DtsTypes.PapiPlus);

WriteLiteral("\": [\"zip\", \"xml\"],\r\n        };\r\n    </script>\r\n\r\n");

WriteLiteral("    ");

// The helper writes each enum to the page for client scripts. The boolean is true for the first
// two enums and false for the last two, and its meaning lives in EnumHelpers.
Write(EnumHelpers.RenderJavascriptEnum<DuplicateRecordNumbersOptions>(Html, true));

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(EnumHelpers.RenderJavascriptEnum<PinOptions>(Html, true));

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(EnumHelpers.RenderJavascriptEnum<DtsTypes>(Html, false));

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(EnumHelpers.RenderJavascriptEnum<QuestionTypesEnum>(Html, false));

WriteLiteral("\r\n");

            
            #line 80 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
    });

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 83 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
  
    // Like the scripts section, this runs only when the layout renders "styles".
    DefineSection("styles", () => {

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

Write(System.Web.Optimization.Styles.Render("~/Content/Style/Fancybox/css"));

WriteLiteral("\r\n");

            
            #line 86 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
    });

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 88 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
 // With no arguments the form posts to the current URL. Disposing the using block writes the
 // closing form tag, which is why it wraps every element up to the end.
 using (Html.BeginForm())
{
    
            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" id=\"importWizard\"");

WriteLiteral(" class=\"import-sample-wizard modernEditor compact\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 91 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
                      // Write HTML-encodes both the title resource and the DtsTypeLabel that
                      // follows it.
                      Write(Titles.ImportSample);

            
            #line default
            #line hidden
WriteLiteral(" - ");

            
            #line 91 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
                                             Write(Model.DtsTypeLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

WriteLiteral("            ");

            
            #line 92 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       Write(Html.SectionHelp());

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 94 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       // These fields are not edited on the page but must come back in the post so the model
       // binder can rebuild the task. HiddenFor prefers a value already in ModelState over the
       // model's own value, so a redisplayed form keeps the posted values.
       Write(Html.HiddenFor(x => x.ProjectId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 95 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 96 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       Write(Html.HiddenFor(x => x.TaskClassName));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 97 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       Write(Html.HiddenFor(x => x.DtsType));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 98 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       Write(Html.HiddenFor(x => x.AdaptorName));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 99 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       Write(Html.HiddenFor(x => x.SourceFileName));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 100 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       Write(Html.HiddenFor(x => x.SourceFileLabel));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 101 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       // The nested expression produces the name "ImportTaskConfiguration.Adaptor", which lets the
       // binder fill the nested configuration object on post.
       Write(Html.HiddenFor(x => x.ImportTaskConfiguration.Adaptor));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 102 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       Write(Html.HiddenFor(x => x.ImportTaskConfiguration.SourceFile));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 103 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       Write(Html.HiddenFor(x => x.ImportTaskConfiguration.SourceFilesNames));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 104 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       Write(Html.HiddenFor(x => x.ImportTaskConfiguration.FileServerPath));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 105 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       // The data map travels as a JSON string in a hidden input, so it round-trips as a single
       // text value.
       Write(Html.HiddenFor(x => x.ImportTaskConfiguration.ImportationDataMapJson));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("            ");

            
            #line 107 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
       // The same ReadOnly flag that picks the footer buttons is also passed to the attribute
       // builder for the name box.
       Write(Html.SectionTextBoxFor(x => x.Title, Labels.Name, 
            ViewHelpers.GetHtmlAttributes(Html, "input-name", Model.ReadOnly, false, null)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <hr />\r\n\r\n");

            
            #line 113 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
// The partial name comes from the enum's name, so DtsType Depict gives
// "ImportationEditors/_DepictTypeEditor". Each DtsType value needs a matching partial, otherwise
// RenderPartial throws InvalidOperationException. A value with no defined name formats as its
// number.
Html.RenderPartial("ImportationEditors/_" + @Model.DtsType + "TypeEditor", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"footer fixed\"");

WriteLiteral(">\r\n");

            
            #line 115 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
                  
                // Read-only tasks get only a Close link. Editable ones get a submit button and a
                // Cancel link, so a read-only dialog cannot post.
                if (Model.ReadOnly)
                {
                
            
            #line default
            #line hidden
WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-close\"");

// Returning the result of modalDialog.close from onclick lets that function decide whether the
// click's default action goes ahead.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 118 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
                                                                             Write(Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 119 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
                }
                else
                {
            
            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary h-submitImport button-save\"");

// WriteAttribute writes value="…" around Labels.Save and HTML-attribute-encodes the label.
WriteAttribute("value", Tuple.Create(" value=\"", 4230), Tuple.Create("\"", 4260)
, Tuple.Create(Tuple.Create("", 4238), Tuple.Create<System.Object, System.Int32>(Labels.Save, 4238), false)
);

WriteLiteral(" />\r\n");

WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-cancel\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 121 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
                                                                              Write(Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 122 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
                }
            
            
            #line default
            #line hidden
// These close the wizard and footer divs; the closing form tag comes afterward, when the using
// block disposes the form.
WriteLiteral("        </div>\r\n    </div>\r\n");

            
            #line 126 "..\..\Areas\Project\Views\Importation\ImportWizard.cshtml"
}

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
