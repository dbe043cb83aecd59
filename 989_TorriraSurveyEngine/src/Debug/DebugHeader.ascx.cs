using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Evsano.API;
using Torrira.StateManagement;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Debuggers;
using Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls;
using Torrira.SurveyEngine.Debuggers.FlowDebuggerControls;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.Web;
using Resources = Torrira.SurveyEngine.Web.Resources.Labels;

namespace Torrira.SurveyEngine.Debug
{
	/// <summary>
	/// Flow Debugger control.
	/// </summary>
	public class DebugHeader : System.Web.UI.UserControl
	{
		protected AnswersDebugger AnswerDebugger;
		protected Label Label_RenderTime;
		protected Label QuestionnaireDebugTitle;
		protected DebugTestMode DebugTestMode1;
		protected FlowDebugger FlowDebugger;

		#region Events
		/// <summary>
		/// Raises the <see cref="E:Load" /> event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Reads the resource manager before the labels are used; the value is thrown away.
			_ = ApplicationInformation.ResourceManager;
			QuestionnaireDebugTitle.Text = Web.Resources.Labels.QuestionnaireDebug;
		}
		#endregion
	}
}
