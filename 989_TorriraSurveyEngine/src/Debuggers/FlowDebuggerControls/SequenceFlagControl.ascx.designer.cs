namespace Torrira.SurveyEngine.Debuggers.FlowDebuggerControls
{
    public partial class SequenceFlagControl
    {
        protected System.Web.UI.WebControls.Panel PanelFlag;
        protected System.Web.UI.WebControls.Label FlagLabel;
    }
}
