/*
 * Pairs a status string with the integer id of a variable.
 */
namespace Evsano.API.DTO.AdvancedAnalytics
{
	public class DashboardQuestionStatus
	{
		#region Public Properties

		public string Status { get; set; }

		public int VariableId { get; set; }

		#endregion Public Properties
	}
}
