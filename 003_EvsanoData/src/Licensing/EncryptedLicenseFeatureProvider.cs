/*
 * Answers a client's licensing questions from license, feature and counter rows reached through
 * the unit of work: which features are on, how large a counter's limit is, how much is used and
 * left, and charging usage against a counter. Features and counters count only under an active
 * license whose expiration lies ahead. GetRemainingValue, DecrementLicense and GetLicenseId share
 * GetCounters, which orders counters by that expiration, so the earliest-expiring license is
 * charged and reported first. Usage is not stored in counters but counted live from the client's
 * data context. After a decrement, the counter's JSON is encrypted back into its Data column.
 */
using Evsano.API.Enums.Client;
using Torrira.Diagnostic;
using Torrira.Util;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Model;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

using IUnitOfWork = Evsano.Model.Client.IUnitOfWork;
namespace Evsano.Data.Licensing
{
    public class EncryptedLicenseFeatureProvider : ILicenseFeatureProvider
    {
        /// <summary>
        /// The client whose usage GetUsedValue counts outside Dev mode; it is also written into the
        /// decrement log lines.
        /// </summary>
        private int clientId;

        /// <summary>
        /// Comparers are built once per provider and reused by the Distinct calls, so rows the
        /// comparer treats as equal collapse into one.
        /// </summary>
        private CounterComparer counterComparer;
        private FeatureComparer featureComparer;
        private IUnitOfWork unitOfWork;


        public EncryptedLicenseFeatureProvider(IUnitOfWork unitOfWork, int clientId)
        {
            this.clientId = clientId;
            this.unitOfWork = unitOfWork;
            counterComparer = new CounterComparer();
            featureComparer = new FeatureComparer();
        }
        public IEnumerable<FeatureType> GetFeatures()
        {
            // The database side keeps only features that carry data and belong to active,
            // unexpired licenses. ToArray ends the query, so the next filter runs in memory on
            // FeatureData.
            var joined = unitOfWork.Licenses.GetQueryable()
                .Join(unitOfWork.Features.GetQueryable(), license => license.Id, feature => feature.LicenseId, (license, feature) => new { license, feature })
                .Where(h__TransparentIdentifier0 => h__TransparentIdentifier0.license.Active && h__TransparentIdentifier0.license.ExpirationDate > DateTime.UtcNow && !string.IsNullOrEmpty(h__TransparentIdentifier0.feature.Data)).Select(h__TransparentIdentifier0 => h__TransparentIdentifier0.feature)
                .ToArray();
            // A feature also needs its own Enabled flag and an Expiration in the future, apart
            // from its license's dates. Duplicates, as FeatureComparer judges them, are dropped
            // before the types are taken.
            var decryptedFeatures = joined.Where(feature =>
            {
                return feature.FeatureData.Enabled && feature.FeatureData.Expiration > DateTime.UtcNow && feature.FeatureData.Enabled;
            }).Distinct(featureComparer).ToArray();

            var resultFeatures = decryptedFeatures.Select(x => x.FeatureData.Type);
            return resultFeatures.ToArray();
        }

        public CounterValue GetMaxValue(LicenseCounterType counterType)
        {
            CounterValue result = new CounterValue();
            // Filters in the database on license state, counter type and non-empty Data, and loads
            // the License with each counter. After ToArray it checks the type and expiration held
            // in CounterData in memory.
            var joined = unitOfWork.Counters
                            .Where(c => c.License.Active && c.License.ExpirationDate > DateTime.UtcNow && c.CounterType == (int)counterType && !string.IsNullOrEmpty(c.Data))
                            .Include("License")
                            .ToArray()
                            .Where(c => {
                                return c.CounterData.Type == counterType && c.CounterData.Expiration > DateTime.UtcNow;
                            }).Distinct(counterComparer);
            // The filtered sequence is lazy over the array, so Count, Any and Sum each rerun the
            // in-memory filter without querying again. One unlimited counter makes the whole value
            // unlimited, while Value still sums every MaxValue and treats null as 0: limits 100,
            // null and 50 give 150. With no counters the default CounterValue is returned.
            if (joined != null && joined.Count() > 0)
            {
                result.IsUnlimited = joined.Any(c => c.CounterData.Unlimited);
                result.Value = joined.Sum(c => c.CounterData.MaxValue).GetValueOrDefault();
            }
            return result;
        }

        public int GetUsedValue(LicenseCounterType counterType, int id = 0)
        {
            int used = 0;
            try
            {
                // In Dev mode usage is summed over every client the system context lists;
                // otherwise only this provider's client is counted.
                IEnumerable<int> clientIds = ConfigManager.ApplicationConfig.ApplicationMode.HasFlag(ApplicationMode.Dev) ? Evsano.Data.DataContext.System.GetClients().Select(c => c.Id).ToArray() : new[] { clientId };
                foreach (var id1 in clientIds)
                {
                    var context = Data.DataContext.Get(id1);
                    switch (counterType)
                    {
                        case LicenseCounterType.TotalSurveys:
                            used += context.Survey.GetSurveysCount();
                            break;
                        case LicenseCounterType.ActiveSurveys:
                            used += context.Survey.GetStartedSurveysCount();
                            break;
                        case LicenseCounterType.Users:
                            used += context.User.GetActiveUsersCount();
                            break;
                        case LicenseCounterType.NumberOfCompletedResponses:
                            used += context.Survey.GetCompletedSurveysCount();
                            break;
                        case LicenseCounterType.MultimediaContentSize:
                            // Library size is in bytes and is reported in whole megabytes:
                            // 10,485,760 bytes gives 10. Math.Round rounds halves to even, so 2.5
                            // MB becomes 2.
                            used += (int)Math.Round((double)context.Multimedia.GetMultimediaLibrarySize(id1, 0) / 1024 / 1024);
                            break;
                        case LicenseCounterType.EmailInvitations:
                            used += context.Distribute.GetMonthlyEmailInvitationsCount();
                            break;
                        // Quota, respondent and panel-size counters are per item: id selects the
                        // quota, the survey (which must exist) or the panelists to count. With id
                        // 0 they add nothing.
                        case LicenseCounterType.NumberOfQuotas:
                            if (id > 0)
                                used += context.Quota[id].GetStrataCount();
                            break;
                        case LicenseCounterType.MaxRespondents:
                            if (id > 0 && context.Survey.SurveyExists(id))
                                used += context.Respondent[id].GetRespondentCount();
                            break;
                        case LicenseCounterType.MaxSimulations:
                            used += GetRunningSimulations(id1);
                            break;
                        case LicenseCounterType.Panels:
                            used += context.Panel.GetPanelsCount();
                            break;
                        case LicenseCounterType.MaxPanelSize:
                            if (id > 0)
                                used += context.Panelist.GetPanelistsCount(id);
                            break;

                        // Counter types without a case add nothing to the total.
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and the total gathered so far is returned, so an error
                // partway through the clients gives a lower count instead of an exception.
                Logger.Error(ex);
            }
            return used;
        }

        public int? GetRemainingValue(LicenseCounterType counterType)
        {
            // Sums Remaining over this type's counters whose own data shows the type and an
            // expiration ahead, after merging duplicates with CounterComparer.
            return GetCounters(counterType, unitOfWork)
                    .ToArray()
                    .Where(c => {
                        return c.CounterData.Type == counterType && c.CounterData.Expiration > DateTime.UtcNow;
                    })
                    .Distinct(counterComparer).Sum(c => c.CounterData.Remaining);
        }

        public int DecrementLicense(LicenseCounterType counterType, int value)
        {
            var counters = GetCounters(counterType, unitOfWork).ToArray();
            // Counters arrive ordered by license expiration, so the earliest-expiring limited
            // counter with enough left takes the whole amount; the amount is never split. With
            // Remaining 3 and 10 and a value of 5, the first is skipped and the second drops to 5.
            // If no counter can cover the value, nothing changes.
            var firstCounter = counters.Where(cr => !cr.CounterData.Unlimited && cr.CounterData.Remaining - value >= 0).FirstOrDefault();
            if (firstCounter != null)
            {
                Logger.Info($"Decrement License EncryptedLicenseFeatureProvider {firstCounter.LicenseId}, ClientId {clientId}, CounterType {counterType} by {value}, Current CounterData.Remaining {firstCounter.CounterData.Remaining}");
                firstCounter.CounterData.Remaining -= value;
                Logger.Info($"Decrement License EncryptedLicenseFeatureProvider {firstCounter.LicenseId}, ClientId {clientId}, New CounterData.Remaining {firstCounter.CounterData.Remaining}");
                // Data is the stored form, so the changed CounterData is serialized to JSON and
                // encrypted back into it. No save is made here.
                firstCounter.Data = Encrypter.Encrypt(JsonConvert.SerializeObject(firstCounter.CounterData), ClientLicenseKeys.ENCRYPTION_KEY, ClientLicenseKeys.ENCRYPTION_VECTOR);
            }
            // Returns the license of the earliest-expiring counter of this type, whether or not it
            // was charged, or -1 when there is none.
            return counters.Any() ? counters.First().LicenseId : -1;
        }

        public int GetLicenseId(LicenseCounterType counterType)
        {
            var counters = GetCounters(counterType, unitOfWork).ToArray();
            // Gives the same earliest-expiring license id that DecrementLicense reports, without
            // changing anything; -1 when no counter matches.
            return counters.Any() ? counters.First().LicenseId : -1;
        }

        /// <summary>
        /// A deferred query joining licenses to counters. It keeps active, unexpired licenses and
        /// counters of the type that have data, ordered by license expiration ascending so callers
        /// take the earliest-expiring first.
        /// </summary>
        private IEnumerable<Counter> GetCounters(LicenseCounterType counterType, IUnitOfWork unitOfWork)
        {
            return unitOfWork.Licenses
                .Join(unitOfWork.Counters, l => l.Id, c => c.LicenseId, (l, c) => new { l, c })
                .Where(h__TransparentIdentifier0 => !string.IsNullOrEmpty(h__TransparentIdentifier0.c.Data) && h__TransparentIdentifier0.l.Active && h__TransparentIdentifier0.c.CounterType == (int)counterType && h__TransparentIdentifier0.l.ExpirationDate > DateTime.UtcNow).OrderBy(h__TransparentIdentifier0 => h__TransparentIdentifier0.l.ExpirationDate)
                .Select(h__TransparentIdentifier0 => h__TransparentIdentifier0.c);
        }
        private int GetRunningSimulations(int clientId)
        {
            try
            {
                // Counts simulation configurations in the Running state through this provider's
                // unit of work; a failure is logged and counts as 0.
                return unitOfWork.SimulationConfigurations.Where(s => s.State == (int)Evsano.API.Exceptions.SurveySimulator.SimulationExecutionState.Running).Count();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return 0;
        }
    }
}
