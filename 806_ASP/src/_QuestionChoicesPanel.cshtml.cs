/*
 * Renders the choices of a question as one table, or writes nothing at all when the model has no
 * choices. The model's Display* flags decide which optional columns exist. Each flag is tested
 * once in the header and again in every row, so header cells and data cells stay aligned. Rows
 * follow the choices' Position order and show a running number from 1, the code, the text in the
 * model's language, and optional parent and open-end cells. A final cell lists the choice's
 * attributes as a comma-separated list, using a per-row flag that records whether a label has
 * already been written.
 */
namespace ASP {
    using A4Survey.Areas.Survey.Models;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.Interfaces;
    using Evsano.API.SAT;
    using Evsano.Data;
    using Evsano.Resources;
    using Evsano.Utilities;
    using System;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.WebPages;
    
    
    
    // /Areas/Survey/Views/Questionnaire/StructurePanels/_QuestionChoicesPanel.cshtml
    
    public class _Page_Areas_Survey_Views_Questionnaire_StructurePanels__QuestionChoicesPanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.QuestionChoicesPanelModel> {
        
        #line hidden
        public _Page_Areas_Survey_Views_Questionnaire_StructurePanels__QuestionChoicesPanel_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax; throws InvalidCastException for any
        /// other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Writes the table top to bottom in one pass; Write encodes values unless they are
        /// IHtmlString, while WriteLiteral emits text as given.
        /// </summary>
        public override void Execute() {
            
            #line 2 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
  
    // The null test comes first, so Count() is never called on a null collection; a null or empty
    // list produces no markup, not even the wrapper div.
    if (Model.Choices != null && Model.Choices.Count() > 0)
    {

#line default
#line hidden
            
            #line 6 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
WriteLiteral("<div");

WriteLiteral(" class=\"basic-question-panel v-basicQuestionPanel\"");

WriteLiteral(">\r\n    <table");

WriteLiteral(" class=\"basic-structure-table\"");

WriteLiteral(">\r\n        <caption>");

#line 8 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                    Write(Resources.Labels.Choices);

#line default
#line hidden
            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                 // The caption and the number, Code and Text headers
                                                 // are always present; the optional headers follow in
                                                 // the same order as the data cells in each row.
                                                 WriteLiteral("</caption>\r\n        <thead>\r\n            <tr>\r\n                <th>#</th>\r\n                <th>");

#line 11 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                       Write(Resources.Labels.Code);

#line default
#line hidden
            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                               WriteLiteral("</th>\r\n                <th>");

#line 12 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                       Write(Resources.Labels.Text);

#line default
#line hidden
            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                              WriteLiteral("</th>\r\n\r\n");

#line 14 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                         // Parent header cell; the matching data cell is written under the same
                         // flag further down, so changing one test without the other shifts every
                         // later column.
                         if (Model.DisplayParentColumn)
                        {

#line default
#line hidden
            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
WriteLiteral(" <th>");

#line 16 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                    Write(Resources.Labels.Parent);

#line default
#line hidden
            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                  WriteLiteral("</th> ");

#line 16 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                                        
                        }

#line default
#line hidden

WriteLiteral("                ");

#line 19 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                         // Open-end header, paired in the same way with the open-end cell in each
                         // row.
                         if (Model.DisplayOpenEndColumn)
                        {

#line default
#line hidden
            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
WriteLiteral(" <th>");

#line 21 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                    Write(Resources.Labels.OpenEnd);

#line default
#line hidden
            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                    WriteLiteral("</th> ");

#line 21 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                                                
                        }

#line default
#line hidden
            
            #line 22 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
WriteLiteral("                \r\n                <th>");

#line 23 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                       // The Attributes header is last and always present, matching the final cell
                       // written in every row.
                       Write(Resources.Labels.Attributes);

#line default
#line hidden
            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                    WriteLiteral("</th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n");

#line 28 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                    // Display row number, starting at 1 and raised once per row near the end of
                    // the loop body; it ignores the Position values, so positions 5, 10 and 20
                    // still show 1, 2 and 3.
                    int i = 1;

#line default
#line hidden

            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                     // Rows follow ascending Position; OrderBy is stable, so choices with equal
                     // Position keep their order from the collection.
                     foreach (IChoice choice in Model.Choices.OrderBy(c => c.Position))
                    {
                        // True for any open-end type other than None; it decides whether the size
                        // and length details are written under the open-end type name.
                        var hasOpenEnd = choice.OpenEnd != OpenEndType.None;
                        // Reset for every row and set once any attribute label is written, so that
                        // each later label in the same cell is preceded by a comma.
                        var addComma = false;

#line default
#line hidden
            
            #line 33 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
WriteLiteral("                    <tr>\r\n                        <td>");

#line 34 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                       // Writes the running counter, not the choice's Position.
                       Write(i);

#line default
#line hidden
            
            #line 34 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                         WriteLiteral("</td>\r\n                        <td>");

#line 35 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                       // Code column: the choice's Value, HTML-encoded by Write.
                       Write(choice.Value);

#line default
#line hidden
            
            #line 35 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                    WriteLiteral("</td>\r\n                        <td>");

#line 36 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                       // The text for the model's language has its HTML tags stripped by the
                       // utility and is then wrapped in Html.Raw, so whatever remains is written
                       // without further encoding.
                       Write(Html.Raw(Evsano.Utilities.Html.StripHtmlTags(choice.GetText(Model.Language), false,false)));

#line default
#line hidden
            
            #line 36 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                                                                       WriteLiteral("</td>\r\n");

#line 37 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                            if (Model.DisplayParentColumn)
                            {

#line default
#line hidden
            
            #line 39 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
WriteLiteral(" <td>");

#line 39 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                    // Parent value of the choice, placed in the column opened by the matching
                    // header cell.
                    Write(choice.ParentValue);

#line default
#line hidden
            
            #line 39 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                    WriteLiteral("</td> ");

#line 39 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                             
                            }

#line default
#line hidden

WriteLiteral("                        ");

#line 42 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                         if (Model.DisplayOpenEndColumn)
                        {

#line default
#line hidden

WriteLiteral("                            <td");

WriteLiteral(" class=\"open-end\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"first\"");

WriteLiteral(">");

#line 44 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                           // The open-end type's enum name is the resource key for
                                           // its localized label; this line runs for every choice
                                           // while the column is shown, including those of type
                                           // None, and writes nothing if no resource has that
                                           // name.
                                           Write(Resources.Types.ResourceManager.GetString(choice.OpenEnd.ToString()));

#line default
#line hidden
            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                                                                        WriteLiteral("</div>\r\n");

#line 45 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                         // Details appear only for real open ends; for None the
                                         // cell holds just the type label.
                                         if (hasOpenEnd)
                                        {

#line default
#line hidden

WriteLiteral("                                        <div>");

#line 47 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                       Write(Resources.Labels.DisplayWhenSelected);

#line default
#line hidden

WriteLiteral(": ");

#line 47 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                                Write(choice.OpenEndDisplayWhenSelected);

#line default
#line hidden

WriteLiteral("</div>\r\n");

WriteLiteral("                                        <div>");

#line 48 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                       Write(Resources.Labels.Height);

#line default
#line hidden

WriteLiteral(": ");

#line 48 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                // Height and width are each followed by a literal "
                                                                // px", whatever number the choice holds.
                                                                Write(choice.OpenEndHeight);

#line default
#line hidden

WriteLiteral(" px</div>\r\n");

WriteLiteral("                                        <div>");

#line 49 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                       Write(Resources.Labels.Width);

#line default
#line hidden

WriteLiteral(": ");

#line 49 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                               Write(choice.OpenEndWidth);

#line default
#line hidden

WriteLiteral(" px</div>\r\n");

WriteLiteral("                                        <div>");

#line 50 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                       Write(Resources.Labels.MaxLength);

#line default
#line hidden

WriteLiteral(": ");

#line 50 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                    // Max length comes before min length; both are
                                                                    // written as bare values with no unit.
                                                                    Write(choice.OpenEndMaxLength);

#line default
#line hidden

WriteLiteral("</div>\r\n");

WriteLiteral("                                        <div>");

#line 51 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                       Write(Resources.Labels.MinLength);

#line default
#line hidden

WriteLiteral(": ");

#line 51 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                    Write(choice.OpenEndMinLength);

#line default
#line hidden

WriteLiteral("</div>\r\n");

#line 52 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                        }

#line default
#line hidden

WriteLiteral("                            </td> \r\n");

#line 54 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                        }

#line default
#line hidden

WriteLiteral("                        <td>\r\n");

#line 56 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                         // The Default label needs both the column flag and the choice's own
                         // Default value; when written it is always first in the cell, so it never
                         // needs a leading comma.
                         if (Model.DisplayDefaultColumn && choice.Default)
                        {

#line default
#line hidden
            
            #line 58 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                        Write(Resources.Labels.Default);

#line default
#line hidden
            
            #line 58 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                     // From here on, every later label in this cell gets
                                                     // a comma before it.
                                                     addComma = true;

#line default
#line hidden
            
            #line 58 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                              
                        }

#line default
#line hidden
            
            #line 59 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
WriteLiteral("\r\n");

#line 60 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                         // Unlike the other attributes, Visible has no Display* flag of its own,
                         // so every visible choice lists it whenever the table is shown.
                         if (choice.Visible)
                        {
                            // A comma is written only if Default came before; a row that is both
                            // Default and Visible reads "Default , Visible" once browsers collapse
                            // the line breaks and indentation.
                            if (addComma)
                            {

#line default
#line hidden
WriteLiteral("                                     ");

WriteLiteral(",\r\n");

#line 63 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                            }

#line default
#line hidden
            
            #line 63 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                       Write(Resources.Labels.Visible);

#line default
#line hidden
            
            #line 63 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                   addComma = true;

#line default
#line hidden
            
            #line 63 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                            
                        }

#line default
#line hidden
            
            #line 64 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
WriteLiteral("\r\n");

#line 65 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                         // Exclusive shows only when both the column flag and the choice flag are
                         // set; its comma depends on whether Default or Visible was already
                         // written.
                         if (Model.DisplayExclusiveColumn && choice.Exclusive)
                        {
                            if (addComma)
                            {

#line default
#line hidden
WriteLiteral("                                     ");

WriteLiteral(",\r\n");

#line 68 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                            }

#line default
#line hidden
            
            #line 68 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                       Write(Resources.Labels.Exclusive);

#line default
#line hidden
            
            #line 68 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                      addComma = true;

#line default
#line hidden
            
            #line 68 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                               
                        }

#line default
#line hidden
            
            #line 69 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
WriteLiteral("\r\n");

#line 70 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                         // Fixed follows the same pattern, after Exclusive.
                         if (Model.DisplayFixedColumn && choice.Fixed)
                        {
                            if (addComma)
                            {

#line default
#line hidden
WriteLiteral("                                     ");

WriteLiteral(",\r\n");

#line 73 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                            }

#line default
#line hidden
            
            #line 73 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                       Write(Resources.Labels.Fixed);

#line default
#line hidden
            
            #line 73 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                              addComma = true;

#line default
#line hidden
            
            #line 73 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                       
                        }

#line default
#line hidden
            
            #line 74 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
WriteLiteral("\r\n");

#line 75 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                         // DisplayImageColumn gates both the Image label here and the Color label
                         // below; the image setting is looked up for the model's language, and the
                         // label appears when the helper's result is not MvcHtmlString.Empty.
                         if (Model.DisplayImageColumn && QuestionnaireHelpers.GetChoiceTranslatableSetting(choice, "ImageUrl", Model.Language) != MvcHtmlString.Empty)
                        {
                            if (addComma)
                            {

#line default
#line hidden
WriteLiteral("                                     ");

WriteLiteral(",\r\n");

#line 78 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                            }

#line default
#line hidden
            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                       Write(Resources.Labels.Image);

#line default
#line hidden
            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                  addComma = true;

#line default
#line hidden
            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                             
                        }

#line default
#line hidden
            
            #line 79 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
WriteLiteral("\r\n");

#line 80 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                         // The Color setting is read without a language argument, and it shares
                         // the image column's flag rather than having one of its own.
                         if (Model.DisplayImageColumn && QuestionnaireHelpers.GetChoiceSetting(choice, "Color") != MvcHtmlString.Empty)
                        {
                            if (addComma)
                            {

#line default
#line hidden
WriteLiteral("                                     ");

// This separator carries a non-breaking space, so Color is set off by a comma and a fixed space,
// unlike the earlier labels.
WriteLiteral(",&nbsp;\r\n");

#line 83 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                            }

#line default
#line hidden
            
            #line 83 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                       Write(Resources.Labels.Color);

#line default
#line hidden
            
            #line 83 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                 addComma = true;

#line default
#line hidden
            
            #line 83 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                                                                            
                        }

#line default
#line hidden

// Example: with every flag on, a choice that is Default, Visible and Exclusive but not Fixed, with
// no image or color, ends with "Default , Visible , Exclusive"; a choice with none of these set
// leaves the cell empty.
WriteLiteral("                        </td>\r\n\r\n");

#line 86 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                        // Raised before the closing row tag, so the next row shows the next
                        // number.
                        i++;

#line default
#line hidden
WriteLiteral("\r\n                    </tr>\r\n");

#line 89 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
                    }

#line default
#line hidden

// These closing tags sit inside the outer Choices check, so they are written only when the opening
// div was.
WriteLiteral("\r\n        </tbody>\r\n    </table>\r\n</div>\r\n");

#line 94 "..\..\Areas\Survey\Views\Questionnaire\StructurePanels\_QuestionChoicesPanel.cshtml"
        }

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
