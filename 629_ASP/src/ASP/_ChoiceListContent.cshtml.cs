/*
 * Renders a choice list by walking Model.Choices and writing one Controls/_ChoiceListRow partial
 * per choice. Each row gets a ChoiceListRowModel holding the choice, its running position, and the
 * language, choice-logic flag and display setting shared by the whole list.
 */
namespace ASP {
    using System.Web.Mvc.Html;
    using A4Survey.Areas.Survey.Models;

    public class _Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListContent_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ChoiceListContentModel> {
        public _Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListContent_cshtml() {
        }
        /// <summary>
        /// Casts the request's application object to global_asax; if it is any other type, the cast
        /// throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 1 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListContent.cshtml"
  
    // A local of Execute, so every rendering numbers its rows from 1 again.
    int index = 1;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListContent.cshtml"
 foreach (var item in Model.Choices) {
            
            #line default
            #line hidden
            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListContent.cshtml"
// The post-increment passes the current value and then bumps it, so three choices get 1, 2 and 3.
// An empty list writes no rows, and a null Choices makes foreach throw.
Write(Html.Partial("Controls/_ChoiceListRow", new ChoiceListRowModel(item, index++, Model.Language, Model.SupportChoiceLogic, Model.ChoiceDisplay)));

            
            #line default
            #line hidden
            
            #line 9 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListContent.cshtml"
                                                                                                                                              
}

            
            #line default
            #line hidden
        }
    }
}
