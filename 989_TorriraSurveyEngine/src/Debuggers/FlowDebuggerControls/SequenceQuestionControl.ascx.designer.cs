namespace Torrira.SurveyEngine.Debuggers.FlowDebuggerControls
{
    public partial class SequenceQuestionControl
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl sequenceQuestionContainer;
        protected System.Web.UI.WebControls.LinkButton LinkButtonToSkip;
        protected System.Web.UI.WebControls.Label LabelQuestionName;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ImageNoRender;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ImageInactive;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ImageAnswered;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ImageLogic;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ImageAction;
    }
}
