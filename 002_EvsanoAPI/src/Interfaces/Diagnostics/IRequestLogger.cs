/*
 * Paired calls: RequestStart returns an item that RequestEnd later takes back.
 */
using Torrira.Diagnostic;

namespace Evsano.API.Interfaces.Diagnostics
{
    public interface IRequestLogger
    {
        ILoggerQueueItem RequestStart();
        void RequestEnd(ILoggerQueueItem loggerItem);
    }
}
