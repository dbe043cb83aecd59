/*
 * Renders a start or end marker in the flow debugger, labelled from FlagType before rendering.
 */
using System;


namespace Torrira.SurveyEngine.Debuggers.FlowDebuggerControls
{
    public partial class SequenceFlagControl : BaseSequenceUserControl
    {
        public enum FlagTypes { Start, End }
        public FlagTypes FlagType { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            // FlagType is Start, the enum's first member, when never set; any other value shows
            // End.
            if (FlagType == FlagTypes.Start)
            {
                FlagLabel.Text = "Start";
            }
            else//FlagType == FlagTypes.End
            {
                FlagLabel.Text = "End";
            }
            base.OnPreRender(e);
        }
    }
}
