/*
 * Converts user stratum DTOs into UserQuota objects, either singly or as a lazily converted
 * sequence. A null item gives null.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.WebAPI.Definition.Quotas;

namespace Evsano.WebAPI.Converters.Quotas;

public static class UserQuotasConverter
{
    public static UserQuota Convert(API.Survey.UserStratumDTO quota)
    {
        if (quota is null)
        {
            return null;
        }

        // Id comes from the DTO's StratumId, and StratumId comes from its Position. Totals become
        // doubles, and a null total stays null. The user objective is cast directly to a nullable
        // double.
        return new UserQuota()
        {
            Id = quota.StratumId,
            StratumId = quota.Position,
            Criterion = quota.Criterion,
            Label = quota.Label,
            Variables = string.IsNullOrWhiteSpace(quota.Variables) ? null : quota.Variables.Split(','),
            Status = quota.StatusEnum,
            Objective = quota.Objective is null ? null : (double?)quota.Objective.GetValueOrDefault(),
            Frequency = quota.Completed is null ? null : (double?)quota.Completed.GetValueOrDefault(),
            UserStatus = quota.UserStatusEnum,
            UserObjective = (double?)quota.UserObjective,
            UserFrequency = quota.UserCompleted is null ? null : (double?)quota.UserCompleted.GetValueOrDefault()
        };
    }

    public static IEnumerable<UserQuota> Convert(IEnumerable<API.Survey.UserStratumDTO> quotas)
    {
        return quotas.Select(q => Convert(q));
    }
}
