using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Evsano.Data.SentimentAnalysis
{
    internal class RateLimiter
    {
        private readonly int maxRequestsPerSecond;
        private readonly Queue<DateTime> requestQueue;
        private readonly object @lock = new object();
        public RateLimiter(int maxRequestsPerSecond)
        {
            this.maxRequestsPerSecond = maxRequestsPerSecond;
            requestQueue = new Queue<DateTime>();
        }

        public Task WaitAsync()
        {
            var now = DateTime.UtcNow;

            lock (@lock)
            {
                // Remove any requests that were sent more than a second ago
                while (requestQueue.Count > 0 && (now - requestQueue.Peek()).TotalSeconds >= 1)
                {
                    requestQueue.Dequeue();
                }

                // If we're at the maximum rate, wait until we can send another request
                while (requestQueue.Count >= maxRequestsPerSecond)
                {
                    // Time left until the oldest counted request leaves the window; with the
                    // oldest sent 0.3 s ago, the caller sleeps 0.7 s.
                    var sleepTime = TimeSpan.FromSeconds(1) - (now - requestQueue.Peek());
                    if (sleepTime > TimeSpan.Zero)
                    {
                        // The delay blocks while the lock is held, so other callers queue behind
                        // it and are admitted one at a time.
                        Task.Delay(sleepTime).Wait();
                        now = DateTime.UtcNow;
                    }
                    else
                    {
                        // Once the oldest entry is a second old, there is room for this request.
                        break;
                    }
                }

                // Add the request to the queue
                requestQueue.Enqueue(now);
            }

            // All waiting happens before this line, so the returned task is already complete.
            return Task.CompletedTask;
        }
    }
}
