/*
 * On page load, renders each entry of Answer.Values as one MatrixRepeater item.
 */
using System;
using System.Web.UI.WebControls;

namespace Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls
{
    public partial class MatrixDisplayControl : BaseAnswerDebuggerControl
    {
        private void Page_Load(object sender, EventArgs e)
        {
            MatrixRepeater.DataSource = Answer.Values;
            // Without this call the DataSource is only set, and the repeater builds no items from
            // it.
            MatrixRepeater.DataBind();
        }
    }
}
