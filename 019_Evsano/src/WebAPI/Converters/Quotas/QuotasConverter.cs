/*
 * Converts survey stratum DTOs to API Quota objects and back, either one at a time or as
 * sequences. A null item gives null in either direction.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Enums;
using Evsano.API.WebAPI.Definition.Quotas;
using Evsano.Framework.Utilities;

namespace Evsano.WebAPI.Converters.Quotas;

public static class QuotasConverter
{
    public static Quota Convert(API.Survey.StratumDTO quota)
    {
        if (quota is null)
        {
            return null;
        }

        // Position becomes StratumId. A comma-separated Variables string is split, so "Age,Region"
        // gives ["Age","Region"], while an empty or whitespace string gives null. Missing
        // objective or completed counts stay null.
        return new Quota
        {
            Id = quota.Id,
            StratumId = quota.Position,
            Criterion = quota.Criterion,
            Variables = string.IsNullOrWhiteSpace(quota.Variables) ? null : quota.Variables.Split(','),
            Label = quota.Label,
            Status = quota.StatusEnum,
            Objective = quota.Objective is null ? null : (double?)quota.Objective.GetValueOrDefault(),
            Frequency = quota.Completed is null ? null : (double?)quota.Completed.GetValueOrDefault(),
        };
    }

    public static API.Survey.StratumDTO Convert(Quota quota)
    {
        if (quota is null)
        {
            return null;
        }
        // The label is sanitized on the way in. Objective and Frequency are cast from double to
        // int, which truncates, so 12.7 becomes 12.
        var stratumDto = new API.Survey.StratumDTO
        {
            Id = quota.Id,
            Position = quota.StratumId,
            Criterion = quota.Criterion,
            Label = InputSanitizer.SanitizeRequestInput(quota.Label),
            Status =  quota.Status is not null ? (int?)quota.Status.GetValueOrDefault():null,
            Objective =quota.Objective is not null ? (int?) quota.Objective.GetValueOrDefault() : null,
            Completed = quota.Frequency is not null ? (int?)quota.Frequency.GetValueOrDefault() : null
        };
        return stratumDto;
    }

    public static IEnumerable<API.Survey.StratumDTO> Convert(IEnumerable<Quota> quotas)
    {
        // The conversion is lazy: each element is converted only when the result is enumerated,
        // and a null element yields null.
        return quotas.Select(q => Convert(q));
    }

    public static IEnumerable<Quota> Convert(IEnumerable<API.Survey.StratumDTO> quotas)
    {
        return quotas.Select(q => Convert(q));
    }
}
