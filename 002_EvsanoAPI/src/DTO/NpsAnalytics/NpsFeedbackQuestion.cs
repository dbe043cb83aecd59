/*
 * A variable id with its name and description.
 */
namespace Evsano.API.DTO.NpsAnalytics
{
	public class NpsFeedbackQuestion
	{
		public int VariableId { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }
	}
}
