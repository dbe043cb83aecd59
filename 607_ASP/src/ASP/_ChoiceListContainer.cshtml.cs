/*
 * Renders a survey choice-list editor by picking one of two partial views from the model's
 * UseLargeListDisplay flag. Execute writes only the chosen partial's output into the page and
 * passes it the same ChoiceListModel unchanged.
 */
namespace ASP
{
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    ///_Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListContainer_cshtml 的类
    ///</summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListContainer_cshtml : global::System.Web.Mvc.WebViewPage<global::A4Survey.Areas.Survey.Models.ChoiceListModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListContainer_cshtml()
        {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax, so the cast throws if the
        /// running application is of another type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {
            // Reading the flag dereferences Model, so a null model fails here before any partial
            // is rendered.
            if (!this.Model.UseLargeListDisplay)
            {
                
                #line 2 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListContainer.cshtml"
                Write(Html.Partial("Controls/_ChoiceListEditor", Model));
                
                #line default
                #line hidden
                
                #line 2 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListContainer.cshtml"
                                                                         
            }
            else
            {
                
                #line 5 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListContainer.cshtml"
                // The large-list editor gets the identical model, so either editor can be swapped
                // in without changing what data it sees.
                Write(Html.Partial("Controls/_LargeChoiceListEditor", Model));
                
                #line default
                #line hidden
                
                #line 5 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListContainer.cshtml"
                                                                              
            }
        }
    }
}
#pragma warning restore 1591
