/*
 * Before rendering, marks as active each sequence question control in the placeholder whose
 * element belongs to the current page. It then registers a startup script that scrolls to the link
 * of that page's first question.
 */
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.SessionManagement;
using System;
using System.Linq;
using System.Web.UI;

namespace Torrira.SurveyEngine.Debuggers.FlowDebuggerControls
{
    public partial class FlowDebugger : UserControl
    {
        private IRespondentSession session;

        protected override void OnPreRender(EventArgs e)
        {
            // Comparing with true makes a missing current page count as no match, so no control is
            // activated.
            foreach (SequenceQuestionControl control in FlowPlaceHolder.Controls.OfType<SequenceQuestionControl>().Where(o => RespondentContext.Current.CurrentPage?.QuestionIds.Contains(o.SequenceElement.Id) == true))
            {
                control.Active = true;
            }

            if (RespondentContext.Current.CurrentPage != null && RespondentContext.Current.CurrentPage.QuestionIds.Count > 0)
            {
                Page.ClientScript.RegisterStartupScript(typeof(FlowDebugger), "AutoFocus", $"var scrollToElement = $('.sequenceElementLink[name=\"{RespondentContext.Current.CurrentPage.QuestionIds[0]}\"]').get(0); if (scrollToElement) scrollToElement.scrollIntoView(true);", true);
            }
        }
    }
}
