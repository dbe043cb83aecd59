/*
 * Renders one table row for a StatisticsInterviewerCustomColumnDTO, or nothing at all when the
 * model is null. The row id joins "Row" with the model Id. The first cell shows Position and
 * carries hidden Id and Position inputs. Name and Value text boxes follow, then an actions cell
 * with move-down and move-up buttons. CanModify decides whether Name gets the disableable
 * attributes and whether a delete button or an empty fixed-width span closes the row.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evsano.API.Projects.DTO;
    using Resources;
    using A4Survey.Helpers;

    /// <summary>
    /// _Page_Areas_Project_Views_Home_EditorTemplates_StatisticsInterviewerCustomColumnDTO_cshtml
    /// </summary>
    public class _Page_Areas_Project_Views_Home_EditorTemplates_StatisticsInterviewerCustomColumnDTO_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.Projects.DTO.StatisticsInterviewerCustomColumnDTO>
    {
        public _Page_Areas_Project_Views_Home_EditorTemplates_StatisticsInterviewerCustomColumnDTO_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
#line 1 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
 // A null model skips the whole body, so the template writes no markup and no empty row.
 if (Model != null) {

#line default
#line hidden
WriteLiteral("    <tr");

// Builds id="Row" followed by the model Id; for example, Id 7 gives id="Row7". The Id part is
// marked as a value rather than literal text.
WriteAttribute("id", Tuple.Create(" id=\"", 103), Tuple.Create("\"", 122)
, Tuple.Create(Tuple.Create("", 108), Tuple.Create("Row", 108), true)
, Tuple.Create(Tuple.Create("", 111), Tuple.Create<System.Object, System.Int32>(Model.Id
#line 3 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
      , 111), false)
);

#line default
#line hidden
WriteLiteral(" class=\"row0\"");

WriteLiteral(">\r\n        <td>\r\n            <span");

WriteLiteral(" class=\"v-itemIndex\"");

WriteLiteral(">");

#line 5 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
                                  Write(Model.Position);

#line default
#line hidden
WriteLiteral("</span>\r\n\r\n");

WriteLiteral("            ");

#line 8 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
       // Id goes in a hidden input so that it is posted back with the form even though it is not
       // shown.
       Write(Html.HiddenFor(m => m.Id, new { @class="v-rowId"}));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

#line 9 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
       // Position is shown as text above and also stored in a hidden input, so the visible index
       // and the posted value come from the same model field.
       Write(Html.HiddenFor(m => m.Position, new { @class = "v-rowPosition" }));

#line default
#line hidden
WriteLiteral("\r\n        </td>\r\n        <td>\r\n");

WriteLiteral("            ");

#line 12 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
       // The second argument is true exactly when the row cannot be modified. Name's extra HTML
       // attributes therefore depend on CanModify.
       Write(Html.TextBoxFor(m => m.Name, Html.GetHtmlAttributesForDisableable(!Model.CanModify)));

#line default
#line hidden
WriteLiteral("\r\n        </td>\r\n        <td>\r\n");

WriteLiteral("            ");

#line 15 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
       // Value gets no CanModify check, so it is rendered the same way whether or not the row can
       // be modified.
       Write(Html.TextBoxFor(m => m.Value));

#line default
#line hidden
WriteLiteral("\r\n        </td>\r\n        <td");

WriteLiteral(" class=\"actions\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"link-button icon-only h-moveDown\"");

// The tooltip text comes from the Labels.MoveDown resource rather than a fixed string.
WriteAttribute("title", Tuple.Create(" title=\"", 670), Tuple.Create("\"", 704)
#line 17 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
, Tuple.Create(Tuple.Create("", 678), Tuple.Create<System.Object, System.Int32>(Labels.MoveDown
#line default
#line hidden
, 678), false)
);

WriteLiteral(">");

#line 17 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
                                                                                            Write(Html.RenderIcon("caret-down"));

#line default
#line hidden
WriteLiteral("</span>\r\n            <span");

WriteLiteral(" class=\"link-button icon-only h-moveUp\"");

// The move-up button mirrors move-down, using Labels.MoveUp for its title and the caret-up icon.
WriteAttribute("title", Tuple.Create(" title=\"", 801), Tuple.Create("\"", 833)
#line 18 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
, Tuple.Create(Tuple.Create("", 809), Tuple.Create<System.Object, System.Int32>(Labels.MoveUp
#line default
#line hidden
, 809), false)
);

WriteLiteral(">");

#line 18 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
                                                                                    Write(Html.RenderIcon("caret-up"));

#line default
#line hidden
WriteLiteral("</span>\r\n\r\n");

#line 20 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
             // Only rows with CanModify true get a delete button; move buttons are written for
             // every row.
             if (Model.CanModify) {

#line default
#line hidden
WriteLiteral("                <span");

WriteLiteral(" class=\"link-button icon-only h-deleteRow\"");

WriteAttribute("title", Tuple.Create(" title=\"", 987), Tuple.Create("\"", 1019)
#line 21 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
, Tuple.Create(Tuple.Create("", 995), Tuple.Create<System.Object, System.Int32>(Labels.Delete
#line default
#line hidden
, 995), false)
);

WriteLiteral(">");

#line 21 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
                                                                                        Write(Html.RenderIcon("close"));

#line default
#line hidden
WriteLiteral("</span>\r\n");

#line 22 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
            } else {

#line default
#line hidden
// In place of the delete button, an empty link-button span with a fixed 10px width is written.
WriteLiteral("                <span");

WriteLiteral(" class=\"link-button\"");

WriteLiteral(" style=\"width: 10px;\"");

WriteLiteral("></span>\r\n");

#line 24 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
            }

#line default
#line hidden
// Closes the actions cell and the row that was opened inside the null check.
WriteLiteral("        </td>\r\n    </tr>\r\n");

#line 28 "..\..\Areas\Project\Views\Home\EditorTemplates\StatisticsInterviewerCustomColumnDTO.cshtml"
}

#line default
#line hidden

        }
    }
}

#pragma warning restore 1591
