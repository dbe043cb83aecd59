/*
 * Queued log entry carrying a message and an exception, with Execute and Anonymize acting on it.
 */
using NLog;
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
