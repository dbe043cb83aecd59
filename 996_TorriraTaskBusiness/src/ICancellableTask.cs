/*
 * Declares two task contracts: one with start, stop and blocking joins, and one started with a
 * cancellation token.
 */
using System.Threading;

namespace Torrira.Task.Business
{
    public interface ITask
    {
        void Start();

        void Stop();

        void Join();

        void Join(int milisecondsTimeout);

        void Join(System.TimeSpan timeout);
    }

    public interface ICancellableTask
    {
        void Start(CancellationToken executingTask);

        void Cancel();
    }
}
