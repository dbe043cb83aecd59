namespace Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls
{
    public partial class MatrixDisplayControl
    {
        protected System.Web.UI.WebControls.Repeater MatrixRepeater;
    }
}
