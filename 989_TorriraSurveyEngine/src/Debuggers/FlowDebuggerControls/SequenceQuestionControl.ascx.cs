/*
 * Renders one question of the flow in the debugger: its encoded name, markers for no-render,
 * inactive, skip logic, actions and answered state, and a link that transfers the respondent to
 * the question. Active and RespondentAnswered must be set before prerender; FlowDebugger sets
 * Active.
 */
using System;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using System.Web.Security.AntiXss;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.Debuggers.FlowDebuggerControls
{
    public partial class SequenceQuestionControl : BaseSequenceUserControl
    {
        public SequenceQuestion SequenceQuestion
        {
            get { return (SequenceQuestion)SequenceElement; }
        }

        public bool Active { get; set; }
        public bool RespondentAnswered { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            LabelQuestionName.Text = AntiXssEncoder.HtmlEncode(SequenceElement.Name,false);
            ImageNoRender.Visible = SequenceQuestion.HasNoRender;
            ImageInactive.Visible = !SequenceQuestion.IsActive;
            ImageLogic.Visible = SequenceQuestion.HasSkipLogic;
            LinkButtonToSkip.Attributes.Add("data-variable-name", AntiXssEncoder.HtmlEncode(SequenceQuestion.Name,false));
            // The name attribute holds the element id, which the FlowDebugger startup script
            // selects to scroll the current page's first question into view.
            LinkButtonToSkip.Attributes.Add("name", SequenceElement.Id.ToString());
            ImageAction.Visible = SequenceQuestion.HasPreActions || SequenceQuestion.HasPostActions;
            // Active adds a second class, e.g. "sequenceQuestion active".
            sequenceQuestionContainer.Attributes.Add("class", "sequenceQuestion" + (Active ? " active" : string.Empty));
            ImageAnswered.Visible = RespondentAnswered;
            base.OnPreRender(e);
        }

        protected void LinkButtonToSkip_Click(object sender, EventArgs e)
        {
            SurveyHttpContext.Current.Transfer(SequenceElement.Id, false, true);
        }
    }
}
