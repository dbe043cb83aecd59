/*
 * Describes which items of a question were eliminated, kept or excluded, appended to the base
 * question text. GetOutput drops null and empty names. It writes nothing at all unless some
 * eliminated name remains or ItemKept is set.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Enums;
using Evsano.API.Interfaces;

namespace Evsano.Framework.Diagnostic.SurveyEngine
{
	public class EliminationTrace : GenericTrace
	{
		#region TraceType enum

		/// <summary>
		/// Members keep their explicit numbers, so EliminationLogic is 6 and Question is 7, not 4
		/// and 5. The name, not the number, goes into the messages.
		/// </summary>
		public enum TraceType
		{
			Choices,
			Rows,
			Columns,
			Variables,
			EliminationLogic = 6,
			Question = 7
		}

		#endregion

		public TraceType Type { get; set; }
		/// <summary>
		/// List of Question Item name excluded
		/// </summary>
		public string[] ItemExcluded { get; set; }
		/// <summary>
		/// List of Question Item name eliminated
		/// </summary>
		public string[] ItemEliminated { get; set; }
		/// <summary>
		/// List of Question Item name kept
		/// </summary>
		public string[] ItemKept { get; set; }

		public EliminationTrace(int questionId, string questionName, TraceType type)
			: base(questionId, questionName)
		{
			this.Type = type;
		}

		public override string GetOutput()
		{
			IEnumerable<string> items = ItemEliminated != null ? ItemEliminated.Where(item => !string.IsNullOrEmpty(item)) : Enumerable.Empty<string>();
			IEnumerable<string> excludeditems = ItemExcluded != null ? ItemExcluded.Where(item => !string.IsNullOrEmpty(item)) : Enumerable.Empty<string>();
			string output = string.Empty;

			// Excluded items alone produce no output. For example, ItemEliminated {"", "A"} with
			// an empty ItemKept gives the base text, the elimination message listing A, and the
			// kept message with Traces.None.
			if (items.FirstOrDefault() != null || ItemKept != null)
			{
				output = base.GetOutput()
					+ (items.FirstOrDefault() != null ? string.Format(Traces.EliminationMessage, Type.ToString(), string.Join(",", items)) : string.Empty)
					+ (ItemKept != null ? string.Format(Traces.EliminationKeptMessage, Type.ToString(), ItemKept.Length > 0 ? string.Join(",", ItemKept) : Traces.None) : string.Empty)
					+ (excludeditems.FirstOrDefault() != null ? string.Format(Traces.EliminationExcludedMessage, Type.ToString(), string.Join(",", excludeditems)) : string.Empty);
			}

			return output;
		}
	}
}
