using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Evsano.Framework.Diagnostic.SurveyEngine;

namespace Torrira.SurveyEngine.Debuggers
{
	/// <summary>
	/// Output panel of the debug page (~/Debuggers/LogOutputDebugger.ascx): the survey engine traces
	/// (logic, randomization and elimination traces) gathered while the page was built.
	/// </summary>
	public class LogOutputDebugger : UserControl
	{
		protected TextBox LogTextBox;

		protected override void OnPreRender(EventArgs e)
		{
			LogTextBox.Text = Tracer.GetTraces();
			base.OnPreRender(e);
		}
	}
}
