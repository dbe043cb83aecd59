namespace Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls
{
    public partial class MentionDisplayControl
    {
        protected System.Web.UI.WebControls.Repeater MentionRepeater;
    }
}
