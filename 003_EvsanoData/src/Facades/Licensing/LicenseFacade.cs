/*
 * Answers license questions for one client: whether a license is active or near expiry, which
 * features are enabled, and how much of each counter is used or left. Counter maximums come from
 * the client's Limits table for limit-type counters and from ILicenseFeatureProvider otherwise.
 * Remaining and used values are derived from that maximum. Check, Assert and Decrement build on
 * GetMaxValue and GetRemainingValue, and Decrement sends usage notifications through IEventBroker
 * when it finishes, even if it threw. One percentage threshold drives both the usage and
 * expiration notifications. The class also writes completed-case rows and exports a license's
 * audit log to a CSV file.
 */
using Evsano.API.DTO.Licenses;
using Evsano.API.Enums.Client;
using Evsano.API.Exceptions;
using Evsano.Data.Licensing;
using Torrira.Notifications.Core.DTO;
using Torrira.Notifications.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using A40Configuration = Evsano.Framework.Configuration.ConfigManager;

namespace Evsano.Data.Facades.Licensing {
    public class LicenseFacade : DataContextFacade, ILicenseFacade {
        /// <summary>
        /// Source of enabled features, non-limit counter maximums, remaining and used values,
        /// license ids and static-counter decrements.
        /// </summary>
        private ILicenseFeatureProvider licenseProvider;
        private IEventBroker notificationPublisherService;
        /// <summary>
        /// Filled by the first HasFeature call and then reused for the lifetime of this instance;
        /// it is never refreshed.
        /// </summary>
        private IEnumerable<FeatureType> enabledFeatures = null;
        /// <summary>
        /// Percentage, read once at construction; the default of 100 means usage notifications only
        /// fire at full use and expiration notices only at or past the expiry date.
        /// </summary>
        private int notificationThreshold;

        public LicenseFacade(DataContext context, Model.Client.IUnitOfWork unitOfWork, ILicenseFeatureProvider counterProvider, IEventBroker notificationPublisherService) : base(context, unitOfWork) {
            this.licenseProvider = counterProvider;
            this.notificationPublisherService = notificationPublisherService;
            this.notificationThreshold = context.Configuration.GetClientSetting<int>("LicenceNotificationThreshold", 100);
        }

        /// <summary>
        /// Determines whether has active license.
        /// </summary>
        /// <returns></returns>
        public bool HasActiveLicense() => DataContext.Config.GetClientEntities(ClientId).Licenses.AsEnumerable().Any(l => l.Active && DateTime.UtcNow < l.ExpirationDate);

        /// <summary>
        /// Determines whether has expiring license.
        /// </summary>
        /// <returns></returns>
        public bool HasExpiringLicense() => DataContext.Config.GetClientEntities(ClientId).Licenses.AsEnumerable().Any(l => l.Active && DateTime.UtcNow < l.ExpirationDate && DateTime.UtcNow.AddDays(30)>= l.ExpirationDate);

        /// <summary>
        /// Determines whether has given feature.
        /// </summary>
        /// <param name="featureType">Type of the feature.</param>
        /// <returns>
        ///   <c>true</c> if the specified feature type has feature; otherwise, <c>false</c>.
        /// </returns>
        public bool HasFeature(FeatureType featureType) {
            // Loads the provider's features only once and stores them in a hash set, so later
            // lookups are constant time but do not see license changes made after the first call.
            if (enabledFeatures == null) {
                enabledFeatures = licenseProvider.GetFeatures().ToHashSet();
            }
            return enabledFeatures.Contains(featureType);
        }

        /// <summary>
        /// Checks the counter type.
        /// </summary>
        /// <param name="counterType">Type of the counter.</param>
        /// <param name="neededValue">The needed value.</param>
        /// <returns></returns>
        public virtual bool Check(LicenseCounterType counterType, int neededValue = 1, int id = 0) {
            // Returns true without looking at usage when there is no positive client id or the
            // maximum is unlimited; GetMaxValue already treats ClientId 0 as unlimited, so this
            // test adds negative ids.
            var maxValue = GetMaxValue(counterType);

            if (ClientId <= 0 || maxValue.IsUnlimited) {
                return true;
            }

            var remainingValue = GetRemainingValue(counterType, id);
            // Remaining must be above zero as well as at least neededValue: remaining 5 with
            // needed 3 passes, remaining 2 with needed 3 fails, and remaining 0 fails even when
            // needed is 0.
            var result = remainingValue.IsUnlimited || (remainingValue.Value > 0 && remainingValue.Value >= neededValue);

            if (!result) {
                // The id argument is passed as the surveyId parameter of LogLicenseError.
                LogLicenseError(id, counterType, remainingValue.Value, neededValue);
            }

            return result;
        }

        /// <summary>
        /// Indicates if license almost will be expired
        /// </summary>
        /// <param name="counterType">Type of the counter.</param>
        /// <param name="neededValue">The needed value.</param>
        /// <returns></returns>
        public bool CheckExpiring(LicenseCounterType counterType, int neededValue = 1, int id = 0) {
            // Returns false when there is no client, the maximum is unlimited, or the maximum is
            // 0, so those counters never count as nearly used up.
            CounterValue maxValue = GetMaxValue(counterType);
            if (ClientId <= 0 || maxValue.IsUnlimited || maxValue.Value == 0) {
                return false;
            }

            var remainingValue = GetRemainingValue(counterType, id);
            var remainingUsagePercentage = (100 - notificationThreshold) / 100M;
            // With a threshold of 80 and a maximum of 50, the factor is (100 - 80) / 100 = 0.2 and
            // the cut-off is 10, so 10 remaining gives true and 11 gives false; with the default
            // of 100, only 0 remaining gives true.
            return remainingValue.Value <= remainingUsagePercentage * maxValue.Value;
        }

        /// <summary>
        /// Asserts the counter type.
        /// </summary>
        /// <param name="counterType">Type of the counter.</param>
        /// <param name="neededValue">The needed value.</param>
        /// <exception cref="OutOfLicenseException">Not enough licenses</exception>
        public void Assert(LicenseCounterType counterType, int neededValue = 1, int id = 0) {
            // Reuses Check, so the same shortcuts and logging apply; the exception carries the
            // maximum from GetMaxValue.
            if (!Check(counterType, neededValue, id)) {
                var maxValue = GetMaxValue(counterType);
                throw new OutOfLicenseException(counterType, maxValue.Value);
            }
        }

        /// <summary>
        /// Decrements the given counter
        /// </summary>
        /// <param name="counterType">Type of the counter.</param>
        /// <param name="neededValue">The needed value.</param>
        /// <returns>The decremented value</returns>
        /// <exception cref="OutOfLicenseException">Not enough licenses</exception>
        public int Decrement(LicenseCounterType counterType, int neededValue = 1, int id = 0) {
            // Only static counters are decremented through the provider and saved. Other counters
            // that pass Check return 0 and change nothing here.
            int result = 0;
            try {
                if (Check(counterType, neededValue, id)) {
                    if (counterType.IsStatic()) {
                        result = licenseProvider.DecrementLicense(counterType, neededValue);
                        SaveChanges();
                    }
                } else {
                    // On failure the maximum is read straight from the provider rather than
                    // through GetMaxValue, so the Limits table and the ClientId shortcut are not
                    // used for the exception's value.
                    var maxValue = licenseProvider.GetMaxValue(counterType);
                    throw new OutOfLicenseException(counterType, maxValue.Value);
                }
            } finally {
                // Runs whether the decrement succeeded or threw; an exception raised here would
                // replace one already in flight.
                SendNotifications(counterType, id);
            }

            return result;
        }

        /// <summary>
        /// Gets the maximum value.
        /// </summary>
        /// <param name="counterType">Type of the counter.</param>
        /// <returns></returns>
        public virtual CounterValue GetMaxValue(LicenseCounterType counterType) {
            // ClientId 0 always gives an unlimited maximum. Any failure while reading the maximum
            // is logged and also treated as unlimited, so Check then lets the request through.
            CounterValue result = null;
            if (ClientId == 0) {
                return new CounterValue(true);
            }
            try {

                // Undefined is excluded from the Limits lookup even if IsLimit reports it, so it
                // always goes to the provider.
                if (counterType.IsLimit() && counterType != LicenseCounterType.Undefined) {
                    result = GetLimitMaxValue(counterType);
                } else {
                    result = licenseProvider.GetMaxValue(counterType);
                }
            } catch (Exception exc) {
                Torrira.Diagnostic.Logger.Error(exc);
                result = new CounterValue(true);
            }

            return result;
        }

        /// <summary>
        /// Uses the first Limits row whose CounterType matches; when there is no such row, the
        /// counter is treated as unlimited.
        /// </summary>
        private CounterValue GetLimitMaxValue(LicenseCounterType counterType) {
            var result = DataContext.Config.GetClientEntities(ClientId).Limits.Where(l => l.CounterType == (int)counterType).Select(l => new CounterValue {
                IsUnlimited = l.IsUnlimited,
                Value = l.Value
            }).FirstOrDefault();

            return result ?? new CounterValue(true);
        }

        /// <summary>
        /// Gets the used value.
        /// </summary>
        /// <param name="counterType">Type of the counter.</param>
        /// <returns></returns>
        public int GetUsedValue(LicenseCounterType counterType, int id = 0) {
            // For a static, limited counter, used is derived as maximum minus the provider's
            // remaining value: a maximum of 100 with 30 remaining gives 70, and a null remaining
            // counts as 0, giving 100. Other counters use the provider's used count for the id.
            // Errors are logged and give 0.
            int result = 0;
            try {
                CounterValue maxValue = GetMaxValue(counterType);
                if (counterType.IsStatic() && !maxValue.IsUnlimited) {
                    result = maxValue.Value - (licenseProvider.GetRemainingValue(counterType) ?? 0);
                } else {
                    result = licenseProvider.GetUsedValue(counterType, id);
                }
            } catch (Exception exc) {
                Torrira.Diagnostic.Logger.Error(exc);
            }
            return result;
        }

        /// <summary>
        /// Gets the remaining value.
        /// </summary>
        /// <param name="counterType">Type of the counter.</param>
        /// <returns></returns>
        public CounterValue GetRemainingValue(LicenseCounterType counterType, int id = 0) {
            // Cases are checked in order: an unlimited maximum gives unlimited, a maximum of 0
            // gives 0, static counters ask the provider, and the rest compute maximum minus used,
            // which calls GetMaxValue again through GetUsedValue.
            var maxValue = GetMaxValue(counterType);
            CounterValue result = new CounterValue();
            try {
                if (maxValue.IsUnlimited) {
                    result.IsUnlimited = true;
                } else if (maxValue.Value == 0) {
                    result.Value = 0;
                } else if (counterType.IsStatic()) {
                    result.Value = licenseProvider.GetRemainingValue(counterType) ?? 0;
                } else {
                    result.Value = maxValue.Value - GetUsedValue(counterType, id);
                }

                // Maximum minus used can go below zero, for example a maximum of 10 with 12 used
                // gives -2, which is clamped to 0 so Check simply fails.
                if (result.Value < 0) {
                    result.Value = 0; // trying do avoid negative count, it seems to occur when applying changes on items
                }
            } catch (Exception exc) {
                Torrira.Diagnostic.Logger.Error(exc);
                // On any error callers see an unlimited counter instead of an exception.
                result.IsUnlimited = true; // trying to avoid deleting all menu items
            }

            return result;
        }

        /// <summary>
        /// Adds the completed case log.
        /// </summary>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="respondentId">The respondent identifier.</param>
        /// <param name="counterType">Type of the counter.</param>
        /// <param name="completedReason">The completed reason.</param>
        public void AddCompletedCaseLog(int surveyId, int respondentId, LicenseCounterType counterType,
            SurveyLicenseCompletedReason completedReason, int licenseId) {
            // Writes the row and saves it at once on the client entities; SurveyName stays null
            // when no survey has that id, and the row is still added.
            var unitOfWork = DataContext.Config.GetClientEntities(ClientId);

            var surveyName = unitOfWork.Surveys.FirstOrDefault(s => s.Id == surveyId)?.Name;

            var completedCase = new Model.ClientDatabase.CompletedCase {
                CompletedDate = DateTime.UtcNow,
                LicenseCounterType = (int)counterType,
                RespondentId = respondentId,
                SurveyLicenseCompletedReason = (int)completedReason,
                SurveyId = surveyId,
                SurveyName = surveyName,
                LicenseId = licenseId
            };

            unitOfWork.CompletedCases.Add(completedCase);
            unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Updates the completed case log;
        /// </summary>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="respondentId">The respondent identifier.</param>
        /// <param name="counterType">Type of the counter.</param>
        /// <param name="completedReason">The completed reason.</param>
        public void UpdateCompletedCaseLog(int surveyId, int respondentId, LicenseCounterType counterType, SurveyLicenseCompletedReason completedReason) {
            // Updates the first row matching respondent, survey and counter type, resetting its
            // date to now and replacing its reason. A missing row is only logged as a warning, and
            // any exception is logged and not rethrown.
            var unitOfWork = DataContext.Config.GetClientEntities(ClientId);

            try {
                var completedCase = unitOfWork.CompletedCases.FirstOrDefault(c => c.RespondentId == respondentId &&
                    c.SurveyId == surveyId && c.LicenseCounterType == (int)counterType);
                if (completedCase != null) {
                    completedCase.CompletedDate = DateTime.UtcNow;
                    completedCase.SurveyLicenseCompletedReason = (int)completedReason;
                    unitOfWork.SaveChanges();
                } else {
                    Torrira.Diagnostic.Logger.Warning((int)counterType, "UpdateCompletedCaseLog",
                        $"Update completed case log not found (surveyId: {surveyId}, respondentId: {respondentId}, counterType: {counterType})");
                }
            } catch (Exception e) {
                Torrira.Diagnostic.Logger.Error((int)counterType, "UpdateCompletedCaseLog",
                    e, $"Update completed case log failed (surveyId: {surveyId}, respondentId: {respondentId}, counterType: {counterType})");
            }
        }

        /// <summary>
        /// Log license error
        /// </summary>
        /// <param name="surveyId"></param>
        /// <param name="counterType"></param>
        /// <param name="remainingValue"></param>
        /// <param name="neededValue"></param>
        public void LogLicenseError(int surveyId, LicenseCounterType counterType, int remainingValue, int neededValue) {
            // Sends the counter type both as its number and as its name, along with the current
            // ClientId.
            Torrira.Diagnostic.Logger.LogLicenseError(surveyId, ClientId, (int)counterType, counterType.ToString(), remainingValue, neededValue);
        }

        /// <summary>
        /// Gets the license identifier.
        /// </summary>
        /// <param name="counterType">Type of the counter.</param>
        /// <returns></returns>
        public int GetLicenseId(LicenseCounterType counterType) {
            return licenseProvider.GetLicenseId(counterType);
        }

        /// <summary>
        /// Send notifications about dynamic license increase
        /// </summary>
        /// <param name="counterType">Type of the counter.</param>
        /// <param name="id">The identifier.</param>
        public void SendNotifications(LicenseCounterType counterType, int id = 0) {
            // The notification key is "item_id_{id}" when id is positive and empty otherwise, so
            // per-item usage can be told apart from client-wide usage.
            int maxValue = GetMaxValue(counterType).Value;
            int usedValue = GetUsedValue(counterType, id);
            string key = id > 0 ? $"item_id_{id}" : string.Empty;

            SendNotifications(counterType, maxValue, usedValue, key);
        }

        /// <summary>
        /// Sends the notifications.
        /// </summary>
        /// <param name="counterType">Type of the license counter.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="usedValue">The used value.</param>
        /// <param name="key"></param>
        public void SendNotifications(LicenseCounterType counterType, int maxValue, int usedValue, string key) {
            // Float division, then truncation toward zero: 45 used of 50 gives 90, and 1 used of 3
            // gives 33.33, stored as 33.
            int licensesUsage = (int)(((float)usedValue / (float)maxValue) * 100);

            if (licensesUsage >= notificationThreshold) {
                // The event value joins the percentage and the maximum with a pipe, for example
                // "90|50".
                string[] values = { licensesUsage.ToString(), maxValue.ToString() };
                string eventValue = string.Join("|", values);

                if (licensesUsage >= 100) {
                    // At 100% or more the key gets "max" appended, for example "item_id_7max", or
                    // just "max" when there is no id.
                    key += "max";
                }

                // The group name is the name of NotificationGroupType.Acuity, and the type name is
                // the name of the counter type.
                EventDTO licenceEvent = new EventDTO(
                    ClientId.ToString(),
                    eventValue,
                    Enum.GetName(typeof(Evsano.API.Enums.NotificationGroupType), Evsano.API.Enums.NotificationGroupType.Acuity),
                    Enum.GetName(typeof(LicenseCounterType), counterType),
                    key
                );

                notificationPublisherService.CreateNotification(licenceEvent);
            }
        }

        /// <summary>
        /// Sends the expiration notifications.
        /// </summary>
        public void SendExpirationNotifications() {
            // One event per license returned by GetLicensesNearToExpired. Its value is
            // "daysRemaining|licenseId", and its key is "Expired" only for licenses already past
            // expiry.
            foreach (var expiredLicense in GetLicensesNearToExpired()) {
                string[] values = { expiredLicense.DaysRemaining.ToString(), expiredLicense.LicenceId.ToString() };
                string eventValue = string.Join("|", values);

                var EventDTO = new EventDTO(
                    ClientId.ToString(),
                    eventValue,
                    groupName: "Licence",
                    typeName: "Expiration",
                    key: expiredLicense.IsExpired ? "Expired" : string.Empty
                );

                notificationPublisherService.CreateNotification(EventDTO);
            }
        }

        /// <summary>
        /// A license whose expiration date falls on the date of DateTime.MaxValue is skipped as
        /// never expiring. Any error is logged, and the licenses gathered so far are still
        /// returned.
        /// </summary>
        private IEnumerable<LicenceExpirationDTO> GetLicensesNearToExpired() {
            var unitOfWork = DataContext.Config.GetClientEntities(ClientId);
            var res = new List<LicenceExpirationDTO>();

            try {
                // Get all actives licenses
                var activeLicenses = unitOfWork.Licenses.Where(l => l.Active).ToArray();
                
                foreach (var license in activeLicenses) {
                    if (license.ExpirationDate.Date != DateTime.MaxValue.Date) {
                        int totalDays = (license.ExpirationDate - license.IssueDate).Days;
                        // TimeSpan.Days truncates toward zero, so half a day left gives 0, and the
                        // license then counts as expired.
                        int daysRemaining = (license.ExpirationDate - DateTime.UtcNow).Days;

                        if (totalDays == 0) {
                            // Prevents division by zero when a license is issued and expires on
                            // the same day.
                            totalDays = 1;
                        }

                        // Percentage of the license period that has elapsed, in integer
                        // arithmetic: a 100-day license with 15 days left gives 100 - 1500 / 100 =
                        // 85, which passes a threshold of 80. A past expiry gives over 100, so it
                        // always passes; its days are reported through Math.Abs.
                        var percentage = 100 - ((daysRemaining * 100) / totalDays);

                        if (percentage >= notificationThreshold) {
                            res.Add(new LicenceExpirationDTO {
                                LicenceId = license.Id,
                                DaysRemaining = Math.Abs(daysRemaining),
                                IsExpired = (daysRemaining <= 0)
                            });
                        }
                    }
                }
            } catch (Exception exc) {
                Torrira.Diagnostic.Logger.Error(exc);
            }

            return res;
        }

        /// <summary>
        /// Creates or overwrites "AuditLogs_License{licenseId}.csv" in the configured temp folder
        /// and returns only the file name, so callers must combine it with the same folder. On
        /// failure the error is logged, the writer is closed, and the name is still returned even
        /// though the file may be empty or partial.
        /// </summary>
        public string ExportLicenseAuditLogs(int licenseId) {
            string fileName = $"AuditLogs_License{licenseId}.csv";
            var streamWriter = new StreamWriter(new FileStream(Path.Combine(A40Configuration.ApplicationConfig.GetString("TempFolder", "C:\\Windows\\Temp\\Torrira"), fileName), FileMode.Create, FileAccess.ReadWrite), Encoding.UTF8);
            try {
                using (var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                    using (var cmd = new SqlCommand("A4S_sp_GetLicenseAuditLogs", conn)) {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // CommandTimeout is in seconds, so the default allows 900 seconds for the
                        // audit query.
                        cmd.CommandTimeout = A40Configuration.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        cmd.Parameters.AddWithValue("@licenseId", licenseId);
                        conn.Open();

                        var reader = cmd.ExecuteReader();
                        // Writes the reader's rows to the file with a comma as the delimiter.
                        Evsano.Framework.Utilities.CsvHelper.GenerateCSV(reader, streamWriter, ",", true);
                    }
                }
            } catch (Exception exc) {
                Torrira.Diagnostic.Logger.Error(exc);
                streamWriter.Close();
            }
            return fileName;
        }
    }
}
