/*
 * Represents a stratum with an id, an expression string and five integer counters, where equality
 * is decided by the id alone.
 */
using System;

namespace Evsano.API.SurveyEngine
{
    public class Stratum : IEquatable<Stratum>
    {
        /// <summary>
        /// All five counters start at 0.
        /// </summary>
        public Stratum(int id, string expression)
            : this(id, expression, 0, 0, 0, 0, 0)
        { }
        /// <summary>
        /// This overload sets Unused to the quota and Status to 0; for example, quota 50 gives
        /// Unused 50.
        /// </summary>
        public Stratum(int id, string expression, int quota, int online, int frequency)
            : this(id, expression, quota, online, frequency, quota, 0)
        { }
        public Stratum(int id, string expression, int quota, int online, int frequency, int unused)
            : this(id, expression, quota, online, frequency, unused, 0)
        { }
        public Stratum(int id, string expression, int quota, int online, int frequency, int unused, int status)
        {
            this.Id = id;
            this.Expression = expression;
            this.Quota = quota;
            this.Online = online;
            this.Frequency = frequency;
            this.Unused = unused;
            this.Status = status;
        }
        public int Id { get; set; }
        public string Expression { get; set; }
        public virtual int Quota { get; set; }
        public virtual int Frequency { get; set; }
        public virtual int Online { get; set; }
        public virtual int Unused { get; set; }
        public virtual int Status { get; set; }

        public bool Equals(Stratum other)
        {
            // Only Id is compared, so strata with equal ids but different expressions or counts
            // are equal. EqualityComparer<Stratum>.Default calls this method.
            return this.Id.Equals(other.Id);
        }
    }
}
