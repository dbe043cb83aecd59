using Evsano.API.DTO;
using Evsano.API.Enums;
using System;

namespace Evsano.API.Projects.DTO
{
	/// <summary>
	/// Statistics for one project. The enum and flag views are computed from the raw fields on
	/// every read. An unknown Status value becomes an unnamed SurveyStatus value rather than an
	/// error. IsRole is true only for exactly "ROLE", so a null or differently cased mode gives
	/// false.
	/// </summary>
	public class StatisticsProjectDTO
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The id.</value>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets Project Id in Database to load all data using StoreProcedure P_SURVEY
		/// </summary>
		/// <value>DatabaseId</value>
		public int DatabaseId { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

		/// <summary>
		/// Project current status.
		/// </summary>
		/// <value>The status.</value>
		public int Status { get; set; }

		/// <summary>
		/// Gets the status.
		/// </summary>
		/// <value>The status.</value>
		public SurveyStatus StatusEnum => (SurveyStatus)Status;

		/// <summary>
		/// Project folder id.
		/// </summary>
		/// <value>The folder id.</value>
		public int FolderId { get; set; }

		/// <summary>
		/// Project folder name.
		/// </summary>
		/// <value>The folder name.</value>
		public string FolderName { get; set; }

		/// <summary>
		/// Project folder status.
		/// </summary>
		/// <value>The folder status.</value>
		public int FolderStatus { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [enable catI].
		/// </summary>
		/// <value><c>true</c> if [enable catI]; otherwise, <c>false</c>.</value>
		public bool EnableCATI { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [enable capi].
		/// </summary>
		/// <value><c>true</c> if [enable capi]; otherwise, <c>false</c>.</value>
		public bool EnableCAPI { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [enable cawi].
		/// </summary>
		/// <value><c>true</c> if [enable cawi]; otherwise, <c>false</c>.</value>
		public bool EnableCAWI { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [enable a4 s].
		/// </summary>
		/// <value><c>true</c> if [enable a4 s]; otherwise, <c>false</c>.</value>
		public bool EnableA4S { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is enabled pronto.
		/// </summary>
		/// <value><c>true</c> if this instance is enabled pronto; otherwise, <c>false</c>.</value>
		public bool EnablePronto { get; set; }

		/// <summary>
		/// Gets or sets the web survey id.
		/// </summary>
		/// <value>The web survey id.</value>
		public int WebSurveyId { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is enabled manual.
		/// </summary>
		/// <value><c>true</c> if this instance is enabled manual; otherwise, <c>false</c>.</value>
		public bool EnableManual { get; set; }

		/// <summary>
		/// Gets or sets the cases count.
		/// </summary>
		/// <value>The cases.</value>
		public int Cases { get; set; }

		/// <summary>
		/// Gets or sets the objective.
		/// </summary>
		/// <value>The objective.</value>
		public int? Objective { get; set; }

		/// <summary>
		/// Gets or sets the completed count.
		/// </summary>
		/// <value>The completed.</value>
		public int Completed { get; set; }

		/// <summary>
		/// Gets or sets the remaining count.
		/// </summary>
		/// <value>The remaining.</value>
		public int? Remaining { get; set; }

		/// <summary>
		/// Gets or sets the etbc count.
		/// </summary>
		/// <value>The etbc.</value>
		public int? ETBC { get; set; }

        /// <summary>
        /// Fresh sample count (not dialed yet).
        /// </summary>
        /// <value>The freshSample.</value>
        public int FreshSample { get; set; }

		/// <summary>
		/// Call Backs count.
		/// </summary>
		/// <value>The callBacksSample.</value>
		public int CallBacks { get; set; }

		/// <summary>
		/// Gets or sets the spent hours.
		/// </summary>
		/// <value>The spent hours.</value>
		public decimal? SpentHours { get; set; }

		/// <summary>
		/// Gets or sets the estimated hours left.
		/// </summary>
		/// <value>The estimated hours left.</value>
		public decimal? EstimatedHoursLeft { get; set; }

		/// <summary>
		/// Gets or sets the average time.
		/// </summary>
		/// <value>The average time.</value>
		public decimal? AverageTime { get; set; }

		/// <summary>
		/// Gets the average time formatted.
		/// </summary>
		/// <value>The average time formatted.</value>
		public string AverageTimeFormatted
		{
			// AverageTime is read as seconds and shown as a time of day. Null or negative values
			// show as 00:00:00.
			get
			{
				// The seconds are added to DateTime's minimum value so that the "HH:mm:ss" format
				// can render them. Anything past 24 hours wraps: 90061 seconds (25 h 1 m 1 s)
				// shows as "01:01:01".
				DateTime result = default(DateTime);
				// decimal.Round rounds halves to the even neighbour: 3725.5 becomes 3726 and
				// 3724.5 becomes 3724. decimal.ToInt32 throws if the rounded value is outside the
				// int range.
				result = result.AddSeconds(AverageTime == null || AverageTime < 0 ? 0 : decimal.ToInt32(decimal.Round(AverageTime.Value)));
				// Example: an average of 3725.5 seconds rounds to 3726 and shows as "01:02:06".
				return result.ToString("HH:mm:ss");
			}
		}
		/// <summary>
		/// Gets or sets the start date.
		/// </summary>
		/// <value>The start date.</value>
		public DateTime? StartDate { get; set; }

		/// <summary>
		/// Gets or sets the end date.
		/// </summary>
		/// <value>The end date.</value>
		public DateTime? EndDate { get; set; }
		/// <summary>
		/// Indicates wether a project has modules samples assigned per role or not.
		/// </summary>
		/// <value>The samples assignment mode.</value>
		public string SampleAssignmentMode { get; set; }

		/// <summary>
		/// Indicates wether a project has modules samples assigned per role or not.
		/// </summary>
		public bool IsRole => SampleAssignmentMode == "ROLE";

		/// <summary>
		/// Gets or sets the modules count.
		/// </summary>
		public int ModulesCount { get; set; }

		/// <summary>
		/// Gets or sets the permissions.
		/// </summary>
		/// <value>The permissions.</value>
		public MultiModeObjectPermissionsDTO Permissions { get; set; }
		/// <summary>
		/// User right to view CAWI Questionnaire
		/// </summary>
		/// <value><c>true</c> if [can view CAWI questionnaire]; otherwise, <c>false</c>.</value>
		public bool CanViewA4SQuestionnaire { get; set; }

		/// <summary>
		/// Gets or total Open CAWI Sessions for the project.
		/// </summary>
		/// <value>Live number of open sessions. It will be 0 if project is not open for Web</value>
		public int ActiveSessions { get; set; }

		/// <summary>
		/// MarketSight data export enabled.
		/// </summary>
		/// <value>Project is configured to export to MarketSight data.</value>
		public bool PublishInMarketSight { get; set; }


		/// <summary>
		/// MarketSight dataset Id.
		/// </summary>
		/// <value>Linked MarketSight dataset.</value>
		public string MarketSightDatasetId { get; set; }

        /// <summary>
        /// Gets or sets the root folder id of the project.
        /// </summary>
        public int RootFolderId { get; set; }
    }
}
