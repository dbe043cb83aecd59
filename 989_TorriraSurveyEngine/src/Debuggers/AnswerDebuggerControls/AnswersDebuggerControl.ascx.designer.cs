namespace Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls
{
    public partial class AnswersDebugger
    {
        protected System.Web.UI.WebControls.Label Label_AnswerTitle;
        protected System.Web.UI.WebControls.Repeater AnswersRepeater;
    }
}
