/*
 * Holds one survey engine trace: a question id and name, plus a message read from the Traces
 * resources by name. GetOutput, which ToString returns, adds the base question message only when
 * QuestionId is above 0, then appends any message.
 */
using Evsano.API.Interfaces;

namespace Evsano.Framework.Diagnostic.SurveyEngine
{
	public class GenericTrace : IDebugTrace
	{
		public int QuestionId { get; set; }
		public string QuestionName { get; set; }
		public string Message { get; set; }

		public GenericTrace() { }

		public GenericTrace(string messageName, params object[] args)
			: this(0, string.Empty, messageName, args)
		{
		}

		public GenericTrace(int questionId, string questionName) 
			: this(questionId, questionName, string.Empty)
		{
		}

		public GenericTrace(int questionId, string questionName, string messageName, params object[] args)
		{
			QuestionId = questionId;
			QuestionName = questionName;
			if (!string.IsNullOrEmpty(messageName))
			{
				Message = Traces.ResourceManager.GetString(messageName);

				// With no args, the resource string is kept as it is, braces included, rather than
				// passed to string.Format.
				if (args.Length > 0)
				{
					Message = string.Format(Message, args);
				}
			}
		}

		public virtual string GetOutput()
		{
			string result = string.Empty;

			if (QuestionId > 0)
			{
				result = string.Format(Traces.BaseMessage, QuestionName, QuestionId);
			}
			result += (string.IsNullOrEmpty(Message) ? string.Empty : Message);

			return result;
		}

		public override string ToString()
		{
			return GetOutput();
		}
	}
}
