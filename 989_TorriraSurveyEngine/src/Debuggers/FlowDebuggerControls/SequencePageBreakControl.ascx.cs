/*
 * Renders a page break marker in the flow debugger, labelled with the element id, e.g. "Page Break
 * (12)" for id 12.
 */
using System;


namespace Torrira.SurveyEngine.Debuggers.FlowDebuggerControls
{
    public partial class SequencePageBreakControl : BaseSequenceUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {

            LabelPageBreak.Text = $"Page Break ({SequenceElement.Id})";
            base.OnPreRender(e);
        }
    }
}
