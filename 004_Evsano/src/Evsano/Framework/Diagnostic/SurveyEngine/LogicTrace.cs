/*
 * Traces one logic step on a question by appending a message chosen by Type to the base text.
 * Pre-load and post-answer actions pick a success or failure message by Result and format it with
 * LogicObjectId.
 */
namespace Evsano.Framework.Diagnostic.SurveyEngine
{
	public class LogicTrace : GenericTrace
	{
		public enum TraceType
		{
			HideIf,
			ShowIf,
			SkipIf,
			PreLoadAction,
			PostAnswerAction
		}

		public TraceType Type { get; set; }
		public bool Result { get; set; }
		/// <summary>
		/// Ex: Action question Id, LogicConditionSet Id, etc ...
		/// </summary>
		public int LogicObjectId { get; set; }
		public int VariableId { get; set; }
		public string VariableName { get; set; }

		public LogicTrace(int questionId, string questionName, TraceType type) : base(questionId, questionName)
		{
			Type = type;
		}

		/// <summary>
		/// Type is not set here, so it stays HideIf, the enum's zero value, unless assigned later.
		/// Only SkipIf reaches the variable text in GetOutput.
		/// </summary>
		public LogicTrace(int questionId, string questionName, int variableId, string variableName) : base(questionId, questionName)
		{
			VariableId = variableId;
			VariableName = variableName;
		}

		public override string GetOutput()
		{
			string output = base.GetOutput();

			switch (Type)
			{
				case TraceType.HideIf:
					output += Traces.HideIfMessage;
					break;
				case TraceType.ShowIf:
					output += Traces.ShowIfMessage;
					break;
				case TraceType.PreLoadAction:
					output += string.Format(Result ? Traces.PreLoadActionSuccessMessage : Traces.PreLoadActionFailedMessage, LogicObjectId);
					break;
				case TraceType.PostAnswerAction:
					output += string.Format(Result ? Traces.PostAnswerActionSuccessMessage : Traces.PostAnswerActionFailedMessage, LogicObjectId);
					break;
				default:
					// SkipIf lands here and adds text only when VariableId is above 0.
					if (VariableId > 0)
					{
						output += string.Format(Traces.SkipLogicVariable, VariableName, VariableId);
					}
					break;
			}
			
			return output;
		}
	}
}
