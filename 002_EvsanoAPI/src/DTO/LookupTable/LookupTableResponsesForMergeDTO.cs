using System;

namespace Evsano.API.DTO.LookupTable
{
	/// <summary>
	/// DTO Class used to send the data to c# code.
	/// </summary>
	[Serializable]
	public class LookupTableResponsesForMergeDTO
	{
		public int VariableId { get; set; }
		public string VariableName { get; set; }
		/// <summary>
		/// Source column for the merge.
		/// </summary>
		public string ColumnName { get; set; }

		public int SurveyId { get; set; }

		public int QuestionId { get; set; }
	}
}
