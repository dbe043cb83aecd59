/*
 * Renders one sequence block in the flow debugger: its encoded name, a logic marker, and for
 * looping blocks a loop panel with a progress count. Clicking the skip link transfers the
 * respondent to the block.
 */
using System;

using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

using System.Web.Security.AntiXss;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.Debuggers.FlowDebuggerControls
{
    public partial class SequenceBlockControl : BaseSequenceUserControl
    {
        public SequenceBlock SequenceBlock
        {
            // The explicit cast throws if SequenceElement is not a SequenceBlock.
            get { return (SequenceBlock)SequenceElement; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {

            LabelBlockName.Text = AntiXssEncoder.HtmlEncode(SequenceElement.Name,false);

            /* Looping */
            LabelLoopingCount.Visible = SequenceBlock.IsLooping;
            LoopPanel.Visible = SequenceBlock.IsLooping;

            /* Skip Logic */
            if (SequenceBlock.HasSkipLogic)
            {
                ImageLogic.Visible = true;
            }


            if (RespondentContext.Current.CurrentPage != null && SequenceBlock.IsLooping)
            {
                // Shows the value from GetBlockMatrix over MaxLoopSize, e.g. 2 and 5 give "2/5".
                LabelLoopingCount.Text = $"{CurrentSession.GetBlockMatrix(SequenceElement.Id)}/{SequenceBlock.MaxLoopSize}";
            }
            base.OnPreRender(e);
        }

        protected void LinkButtonToSkip_Click(object sender, EventArgs e)
        {
            // Passes the block id with true as the second argument, where the question control
            // passes false.
            SurveyHttpContext.Current.Transfer(SequenceElement.Id, true, true);
        }

    }
}
