/*
 * Pairs a task id with the token source used to cancel it.
 */
using System.Threading;

namespace Torrira.Task.Business
{
    public class ExecutingSystemTask
    {
        public int Id { get; set; }
        public CancellationTokenSource Token { get; set; }
    }
}
