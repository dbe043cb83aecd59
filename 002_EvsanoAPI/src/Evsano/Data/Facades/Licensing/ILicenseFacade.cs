using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.Data.Licensing;

namespace Evsano.Data.Facades.Licensing
{
    /// <summary>
    /// License limits and notices for the current company. Check only reports whether enough of a
    /// counter is left, Assert throws LicenseException when there is not enough, and Decrement uses
    /// it up. The id is needed only for counters kept per apollo, active survey or VODP, and
    /// defaults to 0 for the others. Example: if Check(counterType, 5) returns false,
    /// Assert(counterType, 5) throws instead of reducing the counter, so call Assert before
    /// Decrement. The two SendNotifications overloads differ in what the caller supplies: the first
    /// looks up the counter by type and id, while the second is given the max value, used value and
    /// key directly.
    /// </summary>
    public interface ILicenseFacade
    {
        /// <summary>
        /// Whether the company has an active license
        /// </summary>
        /// <returns></returns>
        bool HasActiveLicense();

        /// <summary>
        /// Whether the company has a license that is expiring/expired
        /// </summary>
        /// <returns></returns>
        bool HasExpiringLicense();

        /// <summary>
        /// Whether the company has the specified feature
        /// </summary>
        /// <param name="featureType">The feature to check for</param>
        /// <returns></returns>
        bool HasFeature(FeatureType featureType);

        /// <summary>
        /// Checks if there is enough of the specified counter based on the specified needed value.
        /// </summary>
        /// <param name="counterType">The type of counter being checked</param>
        /// <param name="neededValue">The amount of the counter that's needed, defaults to 1</param>
        /// <param name="id">The id for the apollo, active survey, or VODP counters</param>
        /// <returns></returns>
        bool Check(LicenseCounterType counterType, int neededValue = 1, int id = 0);

        /// <summary>
        /// Checks if there is enough to expire based on the specified needed value.
        /// </summary>
        /// <param name="counterType">The type of counter being checked</param>
        /// <param name="neededValue">The amount of the counter that's needed, defaults to 1</param>
        /// <param name="id">The id for the apollo, active survey, or VODP counters</param>
        /// <returns></returns>
        bool CheckExpiring(LicenseCounterType counterType, int neededValue = 1, int id = 0);

        /// <summary>
        /// Asserts if there is enough of the specified counter based on the specified needed value.
        /// Throws LicenseException exception if not enough of the specified counter.
        /// </summary>
        /// <param name="counterType">The type of counter being checked</param>
        /// <param name="neededValue">The amount of the counter that's needed, defaults to 1</param>
        /// <param name="id">The id for the apollo, active survey, or VODP counters</param>
        void Assert(LicenseCounterType counterType, int neededValue = 1, int id = 0);

        /// <summary>
        /// Decrements the specified counter based on the needed value
        /// </summary>
        /// <param name="counterType">The counter being decremented</param>
        /// <param name="neededValue">The amount to decrement by</param>
        /// <param name="id">The id for the apollo, active survey, or VODP counters</param>
        /// <returns></returns>
        int Decrement(LicenseCounterType counterType, int neededValue = 1, int id = 0);

        /// <summary>
        /// Gets the maximum amount of the specified counter in license
        /// </summary>
        /// <param name="counterType">The counter being retrieved</param>
        /// <returns></returns>
        CounterValue GetMaxValue(LicenseCounterType counterType);

        /// <summary>
        /// Gets the used amount of the specified counter in license 
        /// </summary>
        /// <param name="counterType">The counter being retrieved</param>
        /// <param name="id">The id for the apollo, active survey, or VODP counters</param>
        /// <returns></returns>
        int GetUsedValue(LicenseCounterType counterType, int id = 0);

        /// <summary>
        /// Gets the remaining of the specified counter in license 
        /// </summary>
        /// <param name="counterType">The counter being retrieved</param>
        /// <param name="id">The id for the apollo, active survey, or VODP counters</param>
        /// <returns></returns>
        CounterValue GetRemainingValue(LicenseCounterType counterType, int id = 0);

        /// <summary>
        /// Emails all users assigned the Notified upon completion feature if the threshold is reached
        /// </summary>
        /// <param name="counterType">The counter being compared against</param>
        /// <param name="id">The id for the apollo, active survey, or VODP counters</param>
        void SendNotifications(LicenseCounterType counterType, int id = 0);
        /// <summary>
        /// Emails all users assigned the Notified upon completion feature if the threshold is reached
        /// </summary>
        /// <param name="counterType">The counter being compared against</param>
        /// <param name="maxValue">The maximum value of the counter</param>
        /// <param name="usedValue">The used value of the counter</param>
        /// <param name="key">The key to the counter being notified on</param>
        void SendNotifications(LicenseCounterType counterType, int maxValue, int usedValue, string key);
        /// <summary>
        /// Sends an email to the license holder if the license is expiring
        /// </summary>
        void SendExpirationNotifications();
        
        /// <summary>
        /// Adds a completed log for the specified case and counter type reason
        /// </summary>
        /// <param name="surveyId">The survey</param>
        /// <param name="respondentId">The respondent</param>
        /// <param name="counterType">The license counter</param>
        /// <param name="completedReason">The reason</param>
        /// <param name="licenseId">The license id</param>
        void AddCompletedCaseLog(int surveyId, int respondentId, LicenseCounterType counterType, SurveyLicenseCompletedReason completedReason, int licenseId);

        /// <summary>
        /// Updates the completed log for the specified case and counter type with the specified reason
        /// </summary>
        /// <param name="surveyId">The survey</param>
        /// <param name="respondentId">The respondent</param>
        /// <param name="counterType">The license counter</param>
        /// <param name="completedReason">The reason</param>
        void UpdateCompletedCaseLog(int surveyId, int respondentId, LicenseCounterType counterType, SurveyLicenseCompletedReason completedReason);

        /// <summary>
        /// Logs the license error
        /// </summary>
        /// <param name="surveyId">The survey</param>
        /// <param name="counterType">The license counter type</param>
        /// <param name="remainingValue">The remaining value of the counter</param>
        /// <param name="neededValue">The needed value</param>
        void LogLicenseError(int surveyId, LicenseCounterType counterType, int remainingValue, int neededValue);
        /// <summary>
        /// Gets the id of the license that holds the given counter; AddCompletedCaseLog takes this
        /// id.
        /// </summary>
        int GetLicenseId(LicenseCounterType counterType);
        /// <summary>
        /// Exports the audit logs for the given license id as a string.
        /// </summary>
        string ExportLicenseAuditLogs(int licenseId);
    }
}
