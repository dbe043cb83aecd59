/*
 * Moves events that the driver delivers on its own threads onto one background thread, which calls
 * each client's ExecuteProntoEvent in arrival order. The events queue is also the monitor that
 * guards the queue, the client list and the stop flag. Callers pair getInstance with
 * releaseInstance; the last release stops the worker once it has dispatched what is still queued.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Torrira.ProntoEventClient
{
    /// <summary>
    /// Hands the events that the driver delivers on its own threads to one worker thread, which
    /// runs each client's ExecuteProntoEvent in arrival order. One worker serves the process: every
    /// getInstance is paired with a releaseInstance, and the last release stops it.
    /// </summary>
    public class MarshalerWorker
    {
        private static readonly object instanceLock = new object();
        private static MarshalerWorker instance;
        private static int references;

        private readonly Queue<KeyValuePair<ProntoEventClient, IntPtr>> events = new Queue<KeyValuePair<ProntoEventClient, IntPtr>>();
        private readonly List<ProntoEventClient> clients = new List<ProntoEventClient>();
        private readonly Thread thread;
        private bool stopping;

        private MarshalerWorker()
        {
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "ProntoEventMarshaler";
            thread.Start();
        }

        public static MarshalerWorker getInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                    instance = new MarshalerWorker();
                // Each getInstance needs its own releaseInstance: after two gets, the first
                // release only lowers the count to 1.
                references++;
                return instance;
            }
        }

        public static void releaseInstance()
        {
            lock (instanceLock)
            {
                if (instance == null || --references > 0)
                    return;
                instance.Stop();
                // A later getInstance starts a fresh worker thread.
                instance = null;
            }
        }

        public void AddClientElement(ProntoEventClient _client)
        {
            lock (events)
                clients.Add(_client);
        }

        /// <summary>Events still queued for the client are freed, not dispatched.</summary>
        public void RemoveClientElement(ProntoEventClient _client)
        {
            List<IntPtr> dropped = new List<IntPtr>();
            lock (events)
            {
                clients.Remove(_client);
                int n = events.Count;
                // Rotates the queue once through, which keeps the order of the others: A1 B1 A2
                // without A leaves B1, with A1 and A2 dropped.
                for (int i = 0; i < n; i++)
                {
                    KeyValuePair<ProntoEventClient, IntPtr> e = events.Dequeue();
                    if (e.Key == _client)
                        dropped.Add(e.Value);
                    else
                        events.Enqueue(e);
                }
            }
            // Freed outside the lock so producers and the worker are not held up; an event the
            // worker already took still runs.
            foreach (IntPtr e in dropped)
                _client.DeleteEvent(e);
        }

        public void AddMarshalElement(ProntoEventClient _client, IntPtr _event)
        {
            lock (events)
            {
                events.Enqueue(new KeyValuePair<ProntoEventClient, IntPtr>(_client, _event));
                Monitor.Pulse(events);
            }
        }

        private void Stop()
        {
            lock (events)
            {
                stopping = true;
                Monitor.Pulse(events);
            }
        }

        private void Run()
        {
            while (true)
            {
                KeyValuePair<ProntoEventClient, IntPtr> e;
                lock (events)
                {
                    // The loop rechecks after every wake-up, because Wait can return with nothing
                    // to do.
                    while (events.Count == 0 && !stopping)
                        Monitor.Wait(events);
                    // Returns only when the queue is empty, so a stop still lets queued events run
                    // first.
                    if (events.Count == 0)
                        return;
                    e = events.Dequeue();
                }
                // Runs outside the lock so AddMarshalElement never waits on a handler; an
                // exception is swallowed and does not end the thread.
                try
                {
                    e.Key.ExecuteProntoEvent(e.Value);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
