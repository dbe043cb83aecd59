/*
 * Byte-backed simulation states numbered 0 to 6 in order, with Error pinned to 7.
 */
namespace Evsano.API.Exceptions.SurveySimulator
{
    public enum SimulationExecutionState : byte
    {
        Idle,
        Initializing,
        Running,
        Completed,
        Paused,
        Stopped,
        Failed,
        Error = 7,
    }
}
