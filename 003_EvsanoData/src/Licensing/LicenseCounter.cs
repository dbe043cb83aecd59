/*
 * Holds a read-only snapshot of one license counter: its type, limit, usage and remainder as
 * passed in, plus a remaining percentage worked out once in the constructor.
 */
using Evsano.API.Enums.Client;
using Evsano.Framework;
using Evsano.Model;
using Evsano.Model.ClientDatabase;

namespace Evsano.Data.Licensing
{
    public class LicenseCounter
    {
        private LicenseCounterType counterType;
        private bool isLimit;
        private CounterValue maxValue;
        private int usedValue;
        private CounterValue remainingValue;
        private int remainingPercentage;

        public LicenseCounter(LicenseCounterType counterType, CounterValue maxValue, int usedValue, CounterValue remainingValue)
        {
            this.counterType = counterType;
            this.isLimit = counterType.IsLimit();
            this.maxValue = maxValue;
            this.usedValue = usedValue;
            this.remainingValue = remainingValue;
            // Unlimited reads as 100 and a zero limit as 0, which avoids dividing by zero.
            // Otherwise the percentage is truncated, so 37 left of 150 gives 24.
            this.remainingPercentage = maxValue.IsUnlimited ? 100 : maxValue.Value == 0 ? 0 : (int)(((decimal)remainingValue.Value / (decimal)maxValue.Value) * 100);
        }

        public LicenseCounterType CounterType { get => counterType; }
        /// <summary>
        /// Category and grouping are derived from the counter type on each read, while IsLimit is
        /// fixed at construction.
        /// </summary>
        public LicenseCounterCategoryType CounterCategory { get => counterType.GetCategory(); }
        public bool IsLimit { get => isLimit; }
        public bool IsGroupedWithLimits { get => counterType.IsGroupedWithLimits(); }
        public CounterValue MaxValue { get => maxValue;}
        public int UsedValue { get => usedValue;}
        public CounterValue RemainingValue { get => remainingValue;}
        public int RemainingPercentage { get => remainingPercentage; }
    }
}
