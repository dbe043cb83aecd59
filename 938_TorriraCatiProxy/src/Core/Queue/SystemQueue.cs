/*
 * Thread-safe FIFO of frames: Push wakes a waiting Pop through an auto-reset event, and Pop
 * returns null if no signal comes within the timeout in milliseconds.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Torrira.CatiProxy.Frame;

namespace Torrira.CatiProxy.Core.Queue
{
    public class SystemQueue
    {
        private AutoResetEvent m_Event = new AutoResetEvent(false);
        private Object m_QueueLock = new Object();
        private Queue<IFrame> m_Queue = new Queue<IFrame>();

        public void Push(IFrame Message)
        {
            lock (m_QueueLock)
            {
                m_Queue.Enqueue(Message);
                m_Event.Set();
            }
        }

        public IFrame Pop(Int32 timeout)
        {
            // check for event signal:

            if (!m_Event.WaitOne(timeout, false))
            {
                return null;
            }

            IFrame hMessage = null;

            lock (m_QueueLock)
            {
                hMessage = m_Queue.Dequeue();

                // The wait that woke this call reset the event, so it is set again while frames
                // remain; after two Pushes and one Pop, the second frame still has a signal.
                if (m_Queue.Count > 0)
                {
                    m_Event.Set();
                }
            }     
            
            return hMessage;
        }
    }
}
