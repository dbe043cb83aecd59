using System.Collections.Generic;
using System.Linq;
using Evsano.API.Interfaces;
using Evsano.Framework.Interfaces.Diagnostics.SurveyEngine;
using Torrira.StateManagement;

namespace Evsano.Framework.Diagnostic.SurveyEngine
{
	/// <summary>
	/// The survey engine's tracer once the application starts it: the traces of the survey logic
	/// are kept in the given state (the current request's context), for the debug pages to show.
	/// </summary>
	public class DebugTracer : ITracerEngine
	{
		private const string TracesKey = "SurveyEngine_DebugTraces";

		private readonly IStateProvider state;

		public DebugTracer(IStateProvider state)
		{
			this.state = state;
		}

		public bool IsEnabled
		{
			get
			{
				return true;
			}
		}

		public void Add(IDebugTrace trace)
		{
			var traces = state.GetValue<List<IDebugTrace>>(TracesKey);
			if (traces == null)
			{
				traces = new List<IDebugTrace>();
				state.SetValue(TracesKey, traces);
			}
			traces.Add(trace);
		}

		public string GetTraces()
		{
			var traces = state.GetValue<List<IDebugTrace>>(TracesKey);
			return traces == null ? string.Empty : string.Join("\n", traces.Select(trace => trace.GetOutput()));
		}
	}
}
