using System;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.Test
{
	/// <summary>
	/// Print Test page
	/// </summary>
	public class Print : SurveyPage
	{
		#region Properties
		/// <summary>
		/// Gets a value indicating whether xsl transformed for report.
		/// </summary>
		/// <value><c>true</c> if [report mode]; otherwise, <c>false</c>.</value>
		public override bool ReportMode
		{
			// Always true, so this page is rendered in report form.
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets the Survey Mode from Page
		/// by default its to the value Production mode.
		/// </summary>
		/// <value>The survey mode from page.</value>
		public override Evsano.API.Enums.ProjectMode PageSurveyMode
		{
			get
			{
				// The print page runs in Test mode, whatever the request asks for.
				return Evsano.API.Enums.ProjectMode.Test;
			}
		}
		#endregion

		#region Overridden Methods
		/// <summary>
		/// Raises the <see cref="E:Load" /> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}
		#endregion
	}
}
