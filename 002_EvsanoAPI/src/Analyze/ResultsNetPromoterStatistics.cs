/*
 * Holds Net Promoter counts and derives neutrals, percentages and the score from them; only Total,
 * TotalPromoters and TotalDetractors are stored, so every other value is recomputed on each read.
 */
using System;

namespace Evsano.API.Analyze
{
    public class ResultsNetPromoterStatistics
    {
        public ResultsNetPromoterStatistics()
        {

        }

        public int Total { get; set; }

        public int TotalPromoters { get; set; }

        public int TotalDetractors { get; set; }

        public int TotalNeutrals
        {
            get
            {
                return this.Total - this.TotalPromoters - this.TotalDetractors;
            }
        }

        public double PercentageOfDetractors
        {
            get
            {
                // Division is in double, so a Total of 0 yields NaN or infinity here rather than
                // an exception.
                return ((double)this.TotalDetractors) * 100 / this.Total;
            }
        }

        public double PercentageOfPromoters
        {
            get
            {
                return ((double)this.TotalPromoters) * 100 / this.Total;
            }
        }

        public double PercentageOfNeutral
        {
            get
            {
                return ((double)this.TotalNeutrals) * 100 / this.Total;
            }
        }

        public int Score
        {
            get
            {
                // Score returns 0 for an empty or negative Total before any percentage is read.
                if(this.Total <= 0)
                {
                    return 0;
                }

                // Promoter minus detractor percentage, rounded with Math.Round's default to-even
                // rule: 5 and 4 out of 8 gives 62.5 - 50 = 12.5, which rounds to 12.
                return (int) Math.Round(this.PercentageOfPromoters - this.PercentageOfDetractors, 0);
            }
        }
    }
}
