using Evsano.API.Interfaces;

namespace Evsano.Framework.Interfaces.Diagnostics.SurveyEngine
{
    /// <summary>
    /// Collects the traces that Tracer is handed.
    /// </summary>
    public interface ITracerEngine
    {
        bool IsEnabled { get; }

        void Add(IDebugTrace trace);

        string GetTraces();
    }
}
