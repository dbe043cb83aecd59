using Evsano.API.Enums;
using System;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.Debug
{
	/// <summary>
	/// Defaut Surevey Page
	/// </summary>
	public class Normal : Default
	{
		#region Properties
		/// <summary>
		/// Gets the Survey Mode from Page
		/// by default its to the value Production mode.
		/// </summary>
		/// <value>The survey mode from page.</value>
		public override ProjectMode PageSurveyMode
		{
			get
			{
				// Overrides Default's Preview mode, so this page runs in Debug mode.
				return ProjectMode.Debug;
			}
		}
		/// <summary>
		/// Gets a value indicating whether this instance is trace enabled.
		/// </summary>
		/// <value><c>true</c> if this instance is trace enabled; otherwise, <c>false</c>.</value>
		public override bool IsTraceEnabled
		{
			get
			{
				//To enable respondent tracing log
				return true;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Raises the <see cref="E:Load" /> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			// base.OnLoad sets the form action to Default; it is replaced after that call.
			base.OnLoad(e);
			//This is made in order to stay in debug mode after submit (Short circuit), otherwise we go to Default.aspx
			//after submission
			Form.Action = ResolveUrl("~/Debug/normal.aspx");
		}
		#endregion
	}
}
