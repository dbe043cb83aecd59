namespace Torrira.SurveyEngine.Debuggers.FlowDebuggerControls
{
    public partial class SequenceBlockControl
    {
        protected System.Web.UI.WebControls.Label LabelBlockName;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ImageLogic;
        protected System.Web.UI.HtmlControls.HtmlGenericControl LoopPanel;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ImageLoop;
        protected System.Web.UI.WebControls.Label LabelLoopingCount;
    }
}
