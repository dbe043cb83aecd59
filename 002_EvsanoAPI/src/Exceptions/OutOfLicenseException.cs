/*
 * Builds its message from a resource keyed by the counter type, formatted with the maximum and
 * remaining values, both of which default to 0.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class OutOfLicenseException : ApplicationException
    {
        private Enums.Client.LicenseCounterType counterType;
        private int maxValue;
        private int remainingValue;

        public OutOfLicenseException(Enums.Client.LicenseCounterType counterType, int maxValue = 0, int remainingValue = 0)
        {
            this.counterType = counterType;
            this.maxValue = maxValue;
            this.remainingValue = remainingValue;
        }

        public override string Message
        {
            get
            {
                string key = $"License_{counterType}";
                // An enum member X yields the key License_X. When no such resource exists,
                // GetString returns null and the member name itself becomes the format string.
                return string.Format(Resources.Exceptions.ResourceManager.GetString(key) ?? counterType.ToString(), this.maxValue, this.remainingValue);
            }
        }
    }
}
