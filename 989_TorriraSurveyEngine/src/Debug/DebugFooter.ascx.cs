using System;
using Torrira.SurveyEngine.Debuggers;

namespace Torrira.SurveyEngine.Debug
{
	/// <summary>
	/// Flow Debugger control.
	/// </summary>
	public class DebugFooter : System.Web.UI.UserControl
	{
		/// <summary>
		/// Declared for the markup control; the load handler does nothing.
		/// </summary>
		protected LogOutputDebugger LogOutputDebugger;

		#region Events
		/// <summary>
		/// Raises the <see cref="E:Load" /> event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected void Page_Load(object sender, EventArgs e)
		{

		}
		#endregion

	}
}
