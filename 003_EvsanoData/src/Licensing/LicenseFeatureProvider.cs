/*
 * Answers license questions for one client: which features are enabled, how large counter limits
 * and remaining amounts are, how much of each counter is in use, and how counters are consumed.
 * Limits, remaining values and consumption are read through the unit of work and only consider
 * licenses that are active with an expiration date later than the current UTC time. Usage figures
 * come from the data context, one query per counter type. Consumption walks counters in ascending
 * license expiration order, so the license that expires soonest is drawn on first.
 */
using Evsano.API.Enums.Client;
using Evsano.API.Interfaces.Facades;
using Evsano.Model;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.Diagnostic;

using IUnitOfWork = Evsano.Model.Client.IUnitOfWork;
namespace Evsano.Data.Licensing;

/// <summary>
/// Provides feature and usage limit information based on client-specific licenses.
/// </summary>
public class LicenseFeatureProvider : ILicenseFeatureProvider
{
    /// <summary>
    /// Used only by GetUsedValue to measure current usage.
    /// </summary>
    private DataContext context;
    /// <summary>
    /// Passed to the multimedia size query and written into every decrement log line.
    /// </summary>
    private int clientId;
    /// <summary>
    /// Source of licenses, features, counters and simulation configurations; DecrementCounter is
    /// also called on it.
    /// </summary>
    private IUnitOfWork unitOfWork;

    private readonly IAuditLogsFacade auditLogs;


    public LicenseFeatureProvider(DataContext context, IUnitOfWork unitOfWork, int clientId, IAuditLogsFacade auditLogs)
    {
        this.context = context;
        this.clientId = clientId;
        this.unitOfWork = unitOfWork;
        this.auditLogs = auditLogs;
    }

    public IEnumerable<FeatureType> GetFeatures()
    {
        // A feature is returned only when its license is active and unexpired and the feature
        // itself is enabled; no Distinct is applied, so a feature enabled on two licenses appears
        // twice.
        var features = (from license in unitOfWork.Licenses.GetQueryable()
                        join feature in unitOfWork.Features.GetQueryable() on license.Id equals feature.LicenseId
                        where license.Active && license.ExpirationDate > DateTime.UtcNow && feature.IsEnabled
                        select (FeatureType)feature.FeatureType).ToArray();
        return features;
    }

    public CounterValue GetMaxValue(LicenseCounterType counterType)
    {
        var value = new CounterValue();
        var counters = unitOfWork.Counters
                           .Where(c => c.License.Active && c.License.ExpirationDate > DateTime.UtcNow && c.CounterType == (int)counterType)
                           .ToArray();

        // With no matching counters the default CounterValue is returned unchanged.
        if (counters != null && counters.Count() > 0)
        {
            // A single unlimited counter marks the combined limit as unlimited, whatever the
            // summed value.
            value.IsUnlimited = counters.Any(c => c.IsUnlimited);
            // Counters with a null MaxValue add nothing, so maxima 10, null and 5 give 15.
            value.Value = counters.Sum(c => c.MaxValue) ?? 0;
        }

        return value;
    }

    /// <summary>
    /// id is read only for MaxStrata, MaxRespondents and MaxPanelSize; for those, an id of 0 or
    /// less leaves the count at 0, as does any counter type not listed.
    /// </summary>
    public int GetUsedValue(LicenseCounterType counterType, int id = 0)
    {
        int count = 0;
        try
        {
            switch (counterType)
            {
                case LicenseCounterType.TotalSurveys:
                    count = context.Survey.GetSurveysCount();
                    break;
                case LicenseCounterType.StartedSurveyCount:
                    count = context.Survey.GetStartedSurveysCount();
                    break;
                case LicenseCounterType.Users:
                    count = context.User.GetActiveUsersCount();
                    break;
                case LicenseCounterType.MultimediaLimitInMB:
                    // Converts bytes to whole megabytes with Math.Round's default to-even
                    // rounding, so 5,767,168 bytes (5.5 MB) gives 6.
                    count = (int)Math.Round(context.Multimedia.GetMultimediaLibrarySize(clientId, 0) / (1024.0 * 1024));
                    break;
                case LicenseCounterType.EmailInvitationsPerMonth:
                    count = context.Distribute.GetMonthlyEmailInvitationsCount();
                    break;
                case LicenseCounterType.MaxStrata:
                    if (id > 0)
                    {
                        count = context.Quota[id].GetStrataCount();
                    }

                    break;
                case LicenseCounterType.MaxRespondents:
                    if (id > 0)
                    {
                        count = context.Respondent[id].GetRespondentCount();
                    }

                    break;
                case LicenseCounterType.ConcurrentSimulationCount:
                    count = GetRunningSimulations();
                    break;

                case LicenseCounterType.Panels:
                    count = context.Panel.GetPanelsCount();
                    break;
                case LicenseCounterType.MaxPanelSize:
                    if (id > 0)
                    {
                        count = context.Panelist.GetPanelistsCount(id);
                    }

                    break;
                case LicenseCounterType.CompletedSurveys:
                    count = context.Survey.GetCompletedSurveysCount();
                    break;
            }
        }
        catch (Exception e)
        {
            // The error is logged and swallowed, so the caller receives 0.
            Logger.Error(e);
        }

        return count;
    }

    public int? GetRemainingValue(LicenseCounterType counterType)
    {
        // Sums RemainingValue over every matching counter, unlimited ones included.
        return unitOfWork.Counters.Where(c => c.License.Active && c.License.ExpirationDate > DateTime.UtcNow && (c.CounterType == (int)counterType)).Sum(c => c.RemainingValue);
    }

    /// <summary>
    /// Email invitations and SMS credits may be split across several counters, while every other
    /// type must fit entirely inside one counter; the result is a license id, or -1.
    /// </summary>
    public int DecrementLicense(LicenseCounterType counterType, int value)
    {
        if (counterType == LicenseCounterType.EmailInvitations || counterType == LicenseCounterType.SMSCreditsCounter)
        {
            var counters = GetCounters(counterType, unitOfWork)
                                          .ToArray();
            var _value = value;
            // Counters that are unlimited, have a negative remainder or have no remainder are
            // skipped, because a null RemainingValue fails the >= 0 test.
            foreach (var cr in counters.Where(cr =>
                                            cr.IsUnlimited == false &&
                                            (cr.RemainingValue >= 0)
                                            ))
            {
                if (_value == 0)
                {
                    break;
                }
                if (cr.RemainingValue.HasValue)
                {
                    var current = cr.RemainingValue.Value;
                    // Example: taking 120 from counters holding 50 then 100 zeroes the first,
                    // leaves 70 to take, and lowers the second to 30 through DecrementCounter.
                    if (current <= _value)
                    {
                        Logger.Info($"Decrement License LicenseFeatureProvider {cr.LicenseId}, ClientId {clientId}, CounterType {counterType} by {current}, Current RemainingValue {current}");
                        cr.RemainingValue = 0;
                        Logger.Info($"Decrement License LicenseFeatureProvider {cr.LicenseId}, ClientId {clientId}, New RemainingValue {cr.RemainingValue.Value}");

                        // Whatever this counter could not cover carries on to the next counter.
                        _value -= current;
                    }
                    else
                    {
                        Logger.Info($"Decrement License LicenseFeatureProvider {cr.LicenseId}, ClientId {clientId}, CounterType {counterType} by {_value}, Current RemainingValue {current}");
                        unitOfWork.DecrementCounter(cr, _value, auditLogs);
                        Logger.Info($"Decrement License LicenseFeatureProvider {cr.LicenseId}, ClientId {clientId}, New RemainingValue {cr.RemainingValue.Value}");

                        _value = 0;
                    }
                }
            }
            // The id returned is that of the soonest-expiring counter's license, whichever
            // counters were actually drawn on, and it does not show whether the whole amount was
            // covered.
            if (counters.Any() == false)
            {
                return -1;
            }
            else return counters.First().LicenseId;
        }
        else
        {
            // Takes the soonest-expiring limited counter able to absorb the whole value; a null
            // RemainingValue makes the subtraction null, so such counters never match.
            var counter = GetCountersQuery(counterType, unitOfWork)
                                          .FirstOrDefault(cr =>
                                                        cr.IsUnlimited == false &&
                                                        (cr.RemainingValue - value >= 0)
                                                       );

            if (counter != null)
            {
                Logger.Info($"Decrement License LicenseFeatureProvider {counter.LicenseId}, ClientId {clientId}, CounterType {counterType} by {value}, Current RemainingValue {counter.RemainingValue.Value}");
                unitOfWork.DecrementCounter(counter, value, auditLogs);
                Logger.Info($"Decrement License LicenseFeatureProvider {counter.LicenseId}, ClientId {clientId}, New RemainingValue {counter.RemainingValue.Value}");

                return counter.LicenseId;
            }
        }
        // Reached when no single counter can cover the value; nothing is decremented.
        return -1;
    }

    /// <summary>
    /// Returns the license of the soonest-expiring active counter of this type, or -1 when none
    /// exists.
    /// </summary>
    public int GetLicenseId(LicenseCounterType counterType)
    {
        var counters = GetCounters(counterType, unitOfWork)
                                      .ToArray();

        if (counters.Any() == false)
        {
            return -1;
        }
        else return counters.First().LicenseId;
    }

    private IEnumerable<Counter> GetCounters(LicenseCounterType counterType, IUnitOfWork unitOfWork)
    {
        // Exposes the same query as a sequence; callers materialize it with ToArray before
        // filtering in memory.
        return GetCountersQuery(counterType, unitOfWork);
    }

    private IQueryable<Counter> GetCountersQuery(LicenseCounterType counterType, IUnitOfWork unitOfWork)
    {
        // The ascending ExpirationDate ordering is what lets both decrement paths and GetLicenseId
        // treat the first counter as the soonest to expire.
        return unitOfWork.Licenses
                   .Join(
                      unitOfWork.Counters,
                      l => l.Id,
                      c => c.LicenseId,
                      (l, c) => new
                      {
                          l,
                          c
                      }
                   )
                   .Where(h =>
                      h.l.Active == true &&
                      h.c.CounterType == (int)counterType &&
                      h.l.ExpirationDate > DateTime.UtcNow
                   )
                   .OrderBy(h => h.l.ExpirationDate)
                   .Select(h => h.c);
    }

    private int GetRunningSimulations()
    {
        try
        {
            // Counts configurations whose state equals Running; on a failure the error is logged
            // and 0 is returned, matching the fallback in GetUsedValue.
            return unitOfWork.SimulationConfigurations.Count(s => s.State == (int)Evsano.API.Exceptions.SurveySimulator.SimulationExecutionState.Running);
        }
        catch (Exception e)
        {
            Logger.Error(e);
        }

        return 0;
    }
}
