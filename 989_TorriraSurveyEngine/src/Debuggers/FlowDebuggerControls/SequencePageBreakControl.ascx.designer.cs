namespace Torrira.SurveyEngine.Debuggers.FlowDebuggerControls
{
    public partial class SequencePageBreakControl
    {
        protected System.Web.UI.WebControls.Label LabelPageBreak;
    }
}
