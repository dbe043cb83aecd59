/*
 * Derives NPS figures from three stored counts; passives are whatever remains of Total.
 */
using System;

namespace Evsano.API.DTO.NpsAnalytics
{
	public class NpsStatistics
	{
		public int Total { get; set; }

		public int TotalPromoters { get; set; }

		public int TotalDetractors { get; set; }

		public int TotalPassives => Total - TotalPromoters - TotalDetractors;

		public double PercentageOfDetractors => ((TotalDetractors * 100.0) / Total);

		public double PercentageOfPromoters => ((TotalPromoters * 100.0) / Total);

		public double PercentageOfPassives => ((TotalPassives * 100.0) / Total);

		/// <summary>
		/// Gets the NPS score.
		/// </summary>
		public int Score {
			get
			{
				// A Total of zero or below returns 0 before any percentage division runs.
				if (Total <= 0)
				{
					return 0;
				}

				// Math.Round rounds halves to even: Total 8, 3 promoters, 2 detractors gives 37.5
				// - 25 = 12.5, returned as 12.
				return (int)Math.Round(PercentageOfPromoters - PercentageOfDetractors, 0);
			}
		}
	}
}
