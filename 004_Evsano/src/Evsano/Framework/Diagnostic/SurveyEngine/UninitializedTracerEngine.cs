/*
 * A tracer engine that is never enabled: added traces are discarded and GetTraces returns an empty
 * string.
 */
using Evsano.API.Interfaces;
using Evsano.Framework.Interfaces.Diagnostics.SurveyEngine;

namespace Evsano.Framework.Diagnostic.SurveyEngine
{
	public class UninitializedTracerEngine : ITracerEngine
	{
		public bool IsEnabled
		{
			get
			{
				return false;
			}
		}

		public void Add(IDebugTrace trace)
		{

		}

		public string GetTraces()
		{
			return string.Empty;
		}
	}
}
