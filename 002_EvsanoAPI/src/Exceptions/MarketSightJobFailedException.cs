/*
 * Formats the id into a resource string once, at construction. The static Throw helper always
 * throws a new instance and never returns.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class MarketSightJobFailedException : ApplicationException
    {
        public MarketSightJobFailedException(string id)
            : base(string.Format(Resources.Exceptions.MarketSightJobFailed, id))
        {
            this.Id = id;
        }
        public string Id { get; }
        public static void Throw(string id)
        {
            throw new MarketSightJobFailedException(id);
        }
    }
}
