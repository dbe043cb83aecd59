namespace Torrira.SurveyEngine.Debuggers.FlowDebuggerControls
{
    public partial class FlowDebugger
    {
        protected System.Web.UI.WebControls.Label Label_FlowDebugger;
        protected System.Web.UI.WebControls.PlaceHolder FlowPlaceHolder;
    }
}
