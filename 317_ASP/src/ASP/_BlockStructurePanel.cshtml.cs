/*
 * Renders an HTML panel describing one questionnaire block, and writes nothing at all when the
 * model has no block. The panel can show the block's skip-logic condition and its settings
 * (default look and feel, looping and a randomization table), each only when the matching flag in
 * Model.Options is on. It then shows either an empty-block message, or a question count followed
 * by every visible item drawn through the "_BlockStructureItemPanel" partial in Position order.
 * Model.OpenQuestions decides which items are drawn and whether each starts opened. Markup is
 * emitted by WriteLiteral and Write in strict sequence, so each block of opening tags must be
 * matched by the closing tags written later in the same branch.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Linq;
    using System.Web.Mvc.Html;
    using Evsano.API.Entities;
    using A4Survey.Areas.Survey.Models;
    
    #line hidden
    
    /// <summary>
    ///Class to produce the template output
    ///</summary>
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
    public class _Page_Areas_Survey_Views_Questionnaire__BlockStructurePanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.QuestionnaireBlockStructureModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire__BlockStructurePanel_cshtml()
        {
        }

        #line hidden
        #line 1 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
        /// <summary>
        /// Casts the current request's application object to global_asax, so it throws
        /// InvalidCastException if the running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        #line default
        #line hidden
        
        /// <summary>
        /// Model itself must be non-null, because the first step reads Model.Block. When Block is
        /// null the method returns without writing any output.
        /// </summary>
        public override void Execute()
        {
            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
            if (Model.Block != null)
            {
    
            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"v-block-structure-content\"");

WriteLiteral(">\r\n\r\n");

            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
            // Needs both the DisplaySkipLogic option and an actual SkipLogic object on the block;
            // if either is missing, the "hide if" row is left out entirely.
            if (Model.Options.DisplaySkipLogic && Model.Block.SkipLogic != null)
            {
    
            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"simple-item\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                         Write(Resources.Labels.HideIf);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <span");

WriteLiteral(" class=\"value\"");

WriteLiteral(">");

            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                          // The condition text comes from QuestionnaireHelpers and is turned into
                          // a plain string before Write, so Razor HTML-encodes it rather than
                          // emitting it as markup.
                          Write(A4Survey.Helpers.QuestionnaireHelpers.GetSkipLogicTextualCondition(Model.Block.SkipLogic).ToString());

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n");

            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("          \r\n    \r\n");

            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
            // Only the settings rows and the randomization table depend on DisplayBlockSettings.
            // The questions container further down is written whenever a block exists.
            if (Model.Options.DisplayBlockSettings)
            {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"simple-item\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 26 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                         Write(Resources.Labels.UseDefaultLookAndFeel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <span");

WriteLiteral(" class=\"value\"");

WriteLiteral(">");

            
            #line 27 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                          Write(Model.DefaultTheme ? Resources.Labels.Yes : Resources.Labels.No);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"simple-item\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 30 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                         Write(Resources.Titles.Looping);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <span");

WriteLiteral(" class=\"value\"");

WriteLiteral(">");

            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                          // Shows the "None" label when looping is off. Otherwise it fills the
                          // LoopingContent format with MaxLoopSize, so a MaxLoopSize of 5 replaces
                          // the format's first placeholder with 5.
                          Write(!Model.LoopingEnabled ? Resources.Labels.None : string.Format(Resources.InlineTexts.LoopingContent, Model.MaxLoopSize));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>    \r\n");

            
            #line 33 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                // A null or empty Randomizations sequence skips the whole table, caption and
                // headers included. Count() walks the full sequence just to test for emptiness.
                if (Model.Randomizations != null && Model.Randomizations.Count() > 0)
                {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"logic-container\"");

WriteLiteral(">\r\n\r\n                    <table");

WriteLiteral(" class=\"basic-structure-table\"");

WriteLiteral(">\r\n                        <caption>");

            
            #line 38 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                           Write(Resources.Titles.QuestionsRandomizations);

            
            #line default
            #line hidden
WriteLiteral("</caption>\r\n                        <thead>\r\n                            <tr>\r\n" +
"                                <th>#</th>\r\n                                <th>");

            
            #line 41 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                               Write(Resources.Labels.StartQuestion);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                                <th>");

            
            #line 42 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                               Write(Resources.Labels.EndQuestion);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                                <th>");

            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                               Write(Resources.Labels.Pattern);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                            </tr>\r\n                        </thead>\r\n    " +
"                    <tbody>\r\n");

            
            #line 47 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                            // Row numbers start at 1. The post-increment on each row writes the
                            // current value before advancing it, so three randomizations are
                            // numbered 1, 2 and 3.
                            int branchCount = 1;
                            foreach (var randomization in Model.Randomizations)
                            {

            
            #line default
            #line hidden
WriteLiteral("                            <tr>\r\n                                <td>");

            
            #line 50 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                               Write(branchCount++);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                <td>");

            
            #line 51 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                               // Both StartQuestion and EndQuestion must be set on every
                               // randomization, or reading Name throws while the table is half
                               // written.
                               Write(randomization.StartQuestion.Name);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                <td>");

            
            #line 52 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                               Write(randomization.EndQuestion.Name);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                <td>");

            
            #line 53 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                               // The pattern's string form is used as a key into the Types
                               // resources. ResourceManager.GetString returns null for an unknown
                               // key, so an unmapped pattern leaves this cell blank.
                               Write(Resources.Types.ResourceManager.GetString(randomization.RandomizationPattern.ToString()));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                            </tr>\r\n");

            
            #line 55 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                            }
                        
            
            #line default
            #line hidden
WriteLiteral("                        </tbody>\r\n                    </table>\r\n            \r\n    " +
"            </div>\r\n");

            
            #line 60 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                }

            
            #line default
            #line hidden
            
            #line 61 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
            }

            
            #line default
            #line hidden
// The questions container is opened for every non-null block and is closed just before the outer
// div at the end.
WriteLiteral("    \r\n        <div");

WriteLiteral(" class=\"questions-container v-questionsContainer\"");

WriteLiteral(" style=\"display:block;\"");

WriteLiteral(">\r\n");

            
            #line 63 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
            // Block.Items must be non-null. An empty sequence takes the message branch, and no
            // count or item list is written.
            if (Model.Block.Items.Count() == 0)
            {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"v-blockEmpty\"");

WriteLiteral(">\r\n                <p");

WriteLiteral(" class=\"no-items-text\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 66 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
               // Html.Raw writes BlockIsEmpty unencoded, so any markup inside that resource text
               // is rendered as HTML.
               Write(Html.Raw(Resources.Labels.BlockIsEmpty));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </p>\r\n            </div>\r\n");

            
            #line 69 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
            }
            else
            {
                

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"structure-header-count embedded v-questions-count\"");

WriteLiteral(">");

            
            #line 71 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                                                                                                                                              // Only items of type Question are counted, so other
                                                                                                                                              // item kinds such as page breaks are drawn below but
                                                                                                                                              // left out of this number.
                                                                                                                                              Write(string.Format(Resources.Titles.QuestionsCount, Model.Block.Items.OfType<Torrira.SAT.DAL.Entities.Question>().Count()));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"block-questions-container\"");

WriteLiteral(">\r\n");

            
            #line 73 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                    // Items are drawn in ascending Position order, whatever order Block.Items
                    // holds them in.
                    foreach (var item in Model.Block.Items.OrderBy(x => x.Position))
                    {
                        // When OpenQuestions is null every item starts opened. Otherwise an item
                        // starts opened if its Id is in the set or the set contains 0, so 0 means
                        // "open everything that gets drawn".
                        bool itemOpened = Model.OpenQuestions != null
                                ? (Model.OpenQuestions.Contains(item.Id) || Model.OpenQuestions.Contains(0))
                                : true;
                        // Choosing what to draw uses a different rule from choosing what starts
                        // opened: an item is drawn only if OpenQuestions is null, contains its Id,
                        // or the item is a page break. For OpenQuestions {7}, item 7 is drawn
                        // opened, item 8 is skipped, and a page break with Id 3 is drawn closed.
                        // For {0}, only page breaks and any item whose Id is 0 are drawn, and each
                        // of them starts opened.
                        if (Model.OpenQuestions == null || Model.OpenQuestions.Contains(item.Id) || item is IPageBreak)
                        {
                            
            
            #line default
            #line hidden
            
            #line 85 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                       // Each drawn item gets its own QuestionnaireQuestionStructureModel carrying
                       // the item, its opened flag and the same Options, so the partial follows
                       // the same display flags as this panel.
                       Write(Html.Partial("_BlockStructureItemPanel", new QuestionnaireQuestionStructureModel(item, itemOpened, Model.Options)));

            
            #line default
            #line hidden
            
            #line 85 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
                                                                                                                                               
                        }
                    }

            
            #line default
            #line hidden
// Closes the block-questions container opened before the loop; this is reached only in the
// non-empty branch.
WriteLiteral("\r\n                </div>\r\n");

            
            #line 88 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
            }

            
            #line default
            #line hidden
// Closes the questions container and then the outer block-structure div, both opened earlier in
// this same non-null-block branch.
WriteLiteral("        </div>\r\n    </div>\r\n");

            
            #line 91 "..\..\Areas\Survey\Views\Questionnaire\_BlockStructurePanel.cshtml"
}

            
            #line default
            #line hidden
        }
    }
}

#pragma warning restore 1591
