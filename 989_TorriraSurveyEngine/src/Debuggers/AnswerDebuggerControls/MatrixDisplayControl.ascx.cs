/*
 * Renders one matrix answer set through a repeater, which is bound before rendering only once the
 * Answer property has been assigned; GetMentionString formats an answer's mentions for the markup.
 */
using System;
using System.Linq;
using Evsano.API;

namespace Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls
{
    public partial class MatrixDisplayControl : System.Web.UI.UserControl
    {
        private MatrixAnswers matrixAnswers;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            if (matrixAnswers != null)
            {
                MatrixRepeater.DataSource = matrixAnswers;
                MatrixRepeater.DataBind();
            }
            base.OnPreRender(e);
        }

        public MatrixAnswers Answer
        {
            get { return matrixAnswers; }
            set { matrixAnswers = value; }
        }

        /// <summary>
        /// Get a formatted mention string for the user control
        /// </summary>
        /// <param name="answer">Answer object</param>
        public string GetMentionString(Answer answer)
        {
            // Mentions are joined with commas, each as its value followed by its open-end text in
            // brackets when that text is non-empty, e.g. values 3 and 5 with open-end x on the
            // second give "3, 5[x]".
            return string.Join(", ", answer.Mentions.Select(mention => $"{mention.Value.Value}{(mention.Value.OpenEnd?.Length > 0 ? $"[{mention.Value.OpenEnd}]" : string.Empty)}"));
        }
    }
}
