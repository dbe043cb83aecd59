/*
 * Compares features only by the type and token of their feature data, acting as an equality
 * comparer for them.
 */
using System.Collections.Generic;

namespace Evsano.Model.ClientDatabase
{
	public class FeatureComparer : IEqualityComparer<Feature>
	{
		public bool Equals(Feature x, Feature y)
		{
			return (x.FeatureData.Type == y.FeatureData.Type && x.FeatureData.Token == y.FeatureData.Token);
		}

		public int GetHashCode(Feature obj)
		{
			return 0;
		}
	}
}
