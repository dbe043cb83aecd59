using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.Debug
{
	/// <summary>
	///     Represents the ServerHealth page, used by other system using the Survey Engine to validate its health.
	/// </summary>
	public class ServerHealth : DebugPage
	{
		protected Repeater ProjectsRepeater;

		#region Events
		/// <summary>
		/// Handles the Load event of the Page control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Lists every cached project for an outside health check.
			InitRepeater(ProjectsRepeater, WebProjectCacheMemoryManager.Current.ProjectCache);
		}
		#endregion

		/// <summary>
		/// Initializes the repeater.
		/// </summary>
		/// <param name="_repeater">The _repeater.</param>
		/// <param name="_cacheProjectProvider">The _cache project provider.</param>
		private void InitRepeater(Repeater _repeater, DataCollectionProjectCacheProvider _cacheProjectProvider)
		{
			var dataSource = new List<DisplayInformation>();
			var _dicEnum = _cacheProjectProvider.GetCacheEnumerator();
			while (_dicEnum.MoveNext())
			{
				// Cache entries that are not projects are skipped.
				if (_dicEnum.Value is IProject)
				{
					IProject _project = (IProject)_dicEnum.Value;
					dataSource.Add(new DisplayInformation()
					{
						IsTestProject = _dicEnum.Key.ToString().Contains("TestProject_"),
						ClientId = _project.Settings.ClientId,
						ID = _project.Settings.Id,
						Version = _project.Settings.Version,
						Name = _project.Settings.Name,
						SequenceElementCount = _project.QuestionnaireFlow.QuestionnaireSequence.ProjectedQuestionCount,
						LastActiveConnectionCount = _project.Profiling.ActivityInformation.LastActiveConnectionCount,
						LastConnectionDate = _project.Profiling.ActivityInformation.LastRespondentConnection
					});
				}
			}

			_repeater.DataSource = dataSource;
			_repeater.DataBind();
		}

		#region Nested Types
		/// <summary>
		///     Some display information about a project used by the page to display the information.
		/// </summary>
		public struct DisplayInformation
		{
			#region Properties
			/// <summary>
			///     Gets or sets a value indicating whether this instance is test project.
			/// </summary>
			/// <value><c>true</c> if this instance is test project; otherwise, <c>false</c>.</value>
			public bool IsTestProject { get; set; }

			/// <summary>
			///     Gets or sets the client id.
			/// </summary>
			/// <value>The client id.</value>
			public int ClientId { get; set; }

			/// <summary>
			///     Gets or sets the ID.
			/// </summary>
			/// <value>The ID.</value>
			public int ID { get; set; }

			/// <summary>
			///     Gets or sets the name.
			/// </summary>
			/// <value>The name.</value>
			public string Name { get; set; }

			/// <summary>
			///     Gets or sets the version.
			/// </summary>
			/// <value>The version.</value>
			public int Version { get; set; }

			/// <summary>
			///     Gets or sets the questionnisire ID.
			/// </summary>
			/// <value>The questionnaire ID.</value>
			public int QuestionnaireID { get; set; }

			/// <summary>
			///     Gets or sets the number of sequence element.
			/// </summary>
			/// <value>The number of sequence element.</value>
			public int SequenceElementCount { get; set; }

			/// <summary>
			///     Gets or sets the last active connection count.
			/// </summary>
			/// <value>The last active connection count.</value>
			public int LastActiveConnectionCount { get; set; }

			/// <summary>
			///     Gets or sets the last connection date.
			/// </summary>
			/// <value>The last connection date.</value>
			public DateTime LastConnectionDate { get; set; }

			#endregion
		}
		#endregion
	}
}
