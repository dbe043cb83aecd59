/*
 * On page load, renders each element of Mentions as one MentionRepeater item.
 */
using System;
using System.Web.UI.WebControls;

namespace Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls
{
    public partial class MentionDisplayControl : BaseAnswerDebuggerControl
    {
        private void Page_Load(object sender, EventArgs e)
        {
            MentionRepeater.DataSource = Mentions;
            // There is no IsPostBack check, so each call rebinds from Mentions as it is at that
            // moment.
            MentionRepeater.DataBind();
        }
    }
}
