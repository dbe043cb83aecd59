using Evsano.API.Interfaces;
using Evsano.Framework.Interfaces.Diagnostics.SurveyEngine;

namespace Evsano.Framework.Diagnostic.SurveyEngine
{
	/// <summary>
	/// Static facade for survey logic traces; until Initialize is called, every call goes to a
	/// no-op engine.
	/// </summary>
	public class Tracer
	{
		private static ITracerEngine tracerEngine;

		private static ITracerEngine TracerEngine
		{
			get
			{
				// Lazily falls back to the no-op engine, so callers never receive a null engine.
				if (tracerEngine == null)
				{
					tracerEngine = new UninitializedTracerEngine();
				}
				
				return tracerEngine;
			}
		}
	

		/// <summary>
		/// Passing null resets to the no-op engine on the next access.
		/// </summary>
		public static void Initialize(ITracerEngine tracer)
		{
			tracerEngine = tracer;
		}

		/// <summary>
		/// Checks to see if the current engine is enabled for tracing.
		/// </summary>
		public static bool IsEnabled
		{
			get
			{
				return TracerEngine.IsEnabled;
			}
		}

		/// <summary>
		/// Adds a trace object to the current traces
		/// </summary>
		/// <param name="trace">The reason why we want to store the trace</param>
		public static void Add(IDebugTrace trace)
		{
			TracerEngine.Add(trace);
		}

		/// <summary>
		/// Gets the outputted string version of the current traces
		/// </summary>
		public static string GetTraces()
		{
			return TracerEngine.GetTraces();
		}
	}
}
