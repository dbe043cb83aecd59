/*
 * Adds decimal results to Random by scaling NextDouble, a value in [0, 1), into a range.
 */
using System;

namespace Evsano.Framework.Extensions
{
	public static class Random_Extensions
	{
		public static decimal NextDecimal(this Random random)
		{
			return new decimal(random.NextDouble());
		}

		public static decimal NextDecimal(this Random random, decimal minValue, decimal maxValue)
		{
			if (minValue > maxValue)
			{
				throw new ArgumentOutOfRangeException("minValue", Resources.ErrorMessages.MaxValueLowerThanMinValue);
			}

			// For example, min 10, max 20 and a draw of 0.25 give 0.25 * 10 + 10 = 12.5. Equal
			// bounds return min.
			return NextDecimal(random)*(maxValue - minValue) + minValue;
		}
	}
}
