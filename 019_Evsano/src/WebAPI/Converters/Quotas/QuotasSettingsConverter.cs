/*
 * Maps quota settings between the survey DTO and the API model in both directions, copying four
 * fields. The DTO's ClosedStrataRule corresponds to the model's ClosedUserStrataRule, and a null
 * input returns null.
 */
using Evsano.API.Enums;
using Evsano.API.WebAPI.Definition.Quotas;

namespace Evsano.WebAPI.Converters.Quotas;
public static class QuotasSettingsConverter
{
    public static QuotaSettings Convert(API.Survey.QuotaSettingsDTO settings)
    {
        if (settings is null)
        {
            return null;
        }

        return new QuotaSettings
        {
            Active = settings.Active,
            InPercent = settings.InPercent,
            Synchronize = settings.Synchronize,
            ClosedUserStrataRule = settings.ClosedStrataRule
        };
    }

    public static API.Survey.QuotaSettingsDTO Convert(QuotaSettings settings)
    {
        if (settings is null)
        {
            return null;
        }

        return new API.Survey.QuotaSettingsDTO
        {
            Active = settings.Active,
            InPercent = settings.InPercent,
            Synchronize = settings.Synchronize,
            ClosedStrataRule = settings.ClosedUserStrataRule
        };
    }


}
