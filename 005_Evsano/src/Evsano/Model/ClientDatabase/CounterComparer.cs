/*
 * Compares counters only by the type and token of their counter data, acting as an equality
 * comparer for them.
 */
using System.Collections.Generic;


namespace Evsano.Model.ClientDatabase
{
	public class CounterComparer : IEqualityComparer<Counter>
	{
		public bool Equals(Counter x, Counter y)
		{
			return (x.CounterData.Type == y.CounterData.Type && x.CounterData.Token == y.CounterData.Token);
		}

		public int GetHashCode(Counter obj)
		{
			return 0;
		}
	}
}
