/*
 * Declares a queued log entry: message, exception, anonymizing and execution.
 */
using System;

namespace Torrira.Diagnostic
{
    public interface ILoggerQueueItem
    {
        void Execute();
        string Message { get; }
        Exception Exception { get; }
        void Anonymize();
    }
}
