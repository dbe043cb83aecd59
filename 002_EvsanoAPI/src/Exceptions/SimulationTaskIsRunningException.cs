/*
 * Carries no data; Message always returns the fixed SimulationTaskIsRunning resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class SimulationTaskIsRunningException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.SimulationTaskIsRunning;
            }
        }
    }
}
