/*
 * Measures wall-clock time between named steps for profiling and renders the results as text. The
 * baseline tick is set by the constructor or by Start. Each Add records the milliseconds since the
 * baseline under a tag and then resets the baseline, so consecutive steps are timed back to back.
 * Serialize joins all recorded steps, and Stop returns the time since the last baseline.
 */
using System;
using System.Collections;

namespace Torrira.Agent
{
    /// <summary>
    /// Track how much time passed that allow message serialization for profiling purpose
    /// </summary>
    public class ElapseTime
    {
        private long m_lTick;
        private object m_Lock = new object();
        private Hashtable m_Step = new Hashtable();

        public ElapseTime()
        {
            m_lTick = DateTime.UtcNow.Ticks;
        }

        public void Start()
        {
            m_lTick = DateTime.UtcNow.Ticks;
        }

        /// <summary>
        /// Re-adding an existing tag overwrites its earlier value rather than summing it.
        /// </summary>
        public void Add(string tag)
        {
            long value = getElapse();

            if (m_Step.ContainsKey(tag))
            {
                m_Step[tag] = value;
            }
            else
            {
                m_Step.Add(tag, value);
            }
            Start();
        }

        public string Serialize()
        {
            string serialize = "";
            // Hashtable enumeration order is not insertion order, so steps may appear in any order
            // in the output.
            foreach (DictionaryEntry entry in m_Step)
            {
                string tag = (string)entry.Key;
                long value = (long)entry.Value;
                serialize = serialize + string.Format(" |{0}: {1} ms", tag, value);
            }

            return serialize;
        }

        private long getElapse()
        {
            // Ticks are 100 ns units, so dividing by 10,000 gives whole milliseconds: 25,000,000
            // ticks becomes 2500 ms. A negative span, from a clock set backwards, is clamped to 0.
            long elapse = (DateTime.UtcNow.Ticks - m_lTick) / 10000;
            if (elapse < 0)
            {
                elapse = 0;
            }
            return elapse;
        }

        public long Stop()
        {
            long value = getElapse();
            // After Stop the baseline is zero, so Start must be called before timing again.
            m_lTick = 0;

            return value;
        }
    }
}
