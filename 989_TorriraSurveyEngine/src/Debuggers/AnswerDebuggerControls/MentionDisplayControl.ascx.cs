/*
 * Binds the mentions of an assigned answer to a repeater just before rendering.
 */
using Evsano.API;
using System;

namespace Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls
{
    public partial class MentionDisplayControl : System.Web.UI.UserControl
    {
        private Answer answer;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Answer must be set before prerender, since its Mentions are read without a null
            // check.
            MentionRepeater.DataSource = answer.Mentions.Values;
            MentionRepeater.DataBind();
            base.OnPreRender(e);
        }

        public Answer Answer
        {
            get { return answer; }
            set { answer = value; }
        }
    }
}
