using System;
using System.Collections.Generic;

namespace Torrira.Common.Logging
{
    /// <summary>
    /// Adds up elapsed time per named counter for one owner type; counter names are
    /// case-insensitive because every key is stored upper-cased.
    /// </summary>
    public class VxPerformanceLogger : IDisposable
    {
        private Type ownerClassType;
        private Dictionary<string, TimeSpan> performanceCounterTimes = new Dictionary<string, TimeSpan>();
        private DateTime startTime = DateTime.Now;

        public VxPerformanceLogger(Type _ownerClassType)
        {
            // A null owner type is only written to the debug log, not rejected, so GetCounter
            // later fails when it formats the owner type.
            this.Assert(_ownerClassType != null,
                        "The input param _ownerClassType cannot be null in VxPerformanceLogger constructor");

            this.ownerClassType = _ownerClassType;
        }

        /// <summary>
        /// Sets the start time for a particular "task" that you want to measure
        /// </summary>
        public void SetStartTime()
        {
            this.startTime = DateTime.Now;
        }

        /// <summary>
        /// Gets the start time for the "task"
        /// </summary>
        /// <returns></returns>
        public DateTime GetStartTime()
        {
            return this.startTime;
        }

        /// <summary>
        /// Cumulates the elapsed time between now and the Start Time
        /// </summary>
        /// <param name="_counterName">Counter Name to add the time elapsed</param>
        public void CumulateTime(string _counterName)
        {
            // Measures from the last start time (construction, SetStartTime or a previous
            // CumulateTime) and then restarts the clock, so consecutive calls split one run into
            // back-to-back intervals; e.g. calls at 2 s and 5 s after start add 2 s and then 3 s.
            this.CumulateTime(_counterName, DateTime.Now - this.GetStartTime());

            this.SetStartTime();
        }

        /// <summary>
        /// Cumulates the time passed in
        /// </summary>
        /// <param name="_counterName">Counter Name to add the time</param>
        /// <param name="_time">Value that will be cumulated</param>
        public void CumulateTime(string _counterName, TimeSpan _time)
        {
            // An empty or null name is only logged; a null name then throws on ToUpper below.
            this.Assert(!string.IsNullOrEmpty(_counterName),
                        "The counter name should not be null in CumulateTime function");

            lock (this)
            {
                // Counters are created at zero on first use, so "Load" and "LOAD" add into the
                // same total.
                if (!this.performanceCounterTimes.ContainsKey(_counterName.ToUpper()))
                {
                    this.performanceCounterTimes.Add(_counterName.ToUpper(), new TimeSpan(0));
                }

                this.performanceCounterTimes[_counterName.ToUpper()] = this.performanceCounterTimes[_counterName.ToUpper()].Add(_time);
            }
        }

        /// <summary>
        /// Prints the counters
        /// </summary>
        public void PrintCountersToLog()
        {
            foreach (string counter in this.GetCounters())
            {
                VxLogger.Instance.LogDebug(counter);
            }
        }

        /// <summary>
        /// Get the counter as formatted strings
        /// </summary>
        /// <returns></returns>
        public List<string> GetCounters()
        {
            List<string> counters = new List<string>();
            // The dictionary is read under the same lock as CumulateTime so it cannot change while
            // the keys are enumerated; GetCounter takes the lock again, which is allowed because
            // the lock is re-entrant on the same thread.
            lock (this)
            {
                foreach (string counter in this.performanceCounterTimes.Keys)
                {
                    counters.Add(this.GetCounter(counter));
                }
            }

            return counters;
        }

        /// <summary>
        /// get one counter text
        /// </summary>
        /// <param name="_counterName"></param>
        /// <returns></returns>
        public string GetCounter(string _counterName)
        {
            lock (this)
            {
                if (this.performanceCounterTimes.ContainsKey(_counterName.ToUpper()))
                {
                    // Time is reported as total seconds with fractions, e.g. 1500 ms prints as
                    // 1.5.
                    return string.Format("ClassType: {0}; Counter: {1}; Time: {2} seconds",
                                         this.ownerClassType.ToString(), _counterName.ToUpper(),
                                         this.performanceCounterTimes[_counterName.ToUpper()].TotalSeconds);
                }
                else
                {
                    return string.Format("ClassType: {0}; Counter name {1} does not exist", this.ownerClassType, _counterName);
                }
            }
        }
        /// <summary>
        /// Implements the dispose method of IDisposable to remove all the dictionary entries
        /// </summary>
        public void Dispose()
        {
            // Only clears the totals; the object can still be used afterwards and counters start
            // again from zero.
            lock (this)
            {
                //cleanup all performance counters
                this.performanceCounterTimes.Clear();
            }
        }

        /// <summary>
        /// Failed checks never throw; they only write the message to the debug log.
        /// </summary>
        private void Assert(bool _assertCheck, string _message)
        {
            if (!_assertCheck)
            {
                VxLogger.Instance.LogDebug(_message);
            }
        }
    }
}
