/*
 * Renders one numbered area marker for the evaluator image view as a pair of nested divs. The
 * outer div carries the model's Position, Top, Left, Width and Height in data- attributes for
 * client-side code to read, and the inner div shows Position as visible text. Literal markup goes
 * out through WriteLiteral unchanged, while each model value goes through Write, which
 * HTML-encodes it. The page is therefore exactly the sequence of these calls, in order.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Dynamic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
    using Evsano;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
    using TelvoTia;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
    using TelvoTia.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
    
    #line default
    #line hidden
    
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    /// <summary>
    /// View page typed to EvaluatorImageAreaModel. Model is the instance passed in when this
    /// partial is rendered, and every Write below reads it, so a null model throws on the first
    /// property access.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_ReservedControls__EvaluatorImageArea_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.EvaluatorImageAreaModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_ReservedControls__EvaluatorImageArea_cshtml()
        {
        }
        /// <summary>
        /// Returns the running application object cast to global_asax; the cast throws
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Each call appends to the response in order, so every opening quote written by one
        /// WriteLiteral is closed by a later one after the value is written.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"area v-area\"");

WriteLiteral(" data-index=\"");

            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
                   // data-index and data-originalindex both receive Position, so they start out
                   // equal; any later difference between them can only come from code acting on
                   // the rendered page.
                   Write(Model.Position);

WriteLiteral("\"");

WriteLiteral(" data-originalindex=\"");

            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
                                                               Write(Model.Position);

WriteLiteral("\"");

WriteLiteral(" data-top=\"");

            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
                                                                                    // Top, Left, Width and Height are written in their
                                                                                    // default string form; if they are non-integer
                                                                                    // numbers, the decimal separator follows the current
                                                                                    // culture.
                                                                                    Write(Model.Top);

WriteLiteral("\"");

WriteLiteral(" data-left=\"");

            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
                                                                                                      Write(Model.Left);

WriteLiteral("\"");

WriteLiteral(" data-width=\"");

            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
                                                                                                                                Write(Model.Width);

WriteLiteral("\"");

WriteLiteral(" data-height=\"");

            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
                                                                                                                                                         Write(Model.Height);

WriteLiteral("\"");

WriteLiteral(" >\r\n    <div");

WriteLiteral(" class=\"v-areaText\"");

WriteLiteral(">");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_EvaluatorImageArea.cshtml"
                                    // Position is repeated as the label text inside the area, so
                                    // the visible number matches data-index when the page is
                                    // rendered.
                                    Write(Model.Position);

WriteLiteral("</div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
