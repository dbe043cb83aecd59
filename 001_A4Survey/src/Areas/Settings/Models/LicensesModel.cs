/*
 * Holds license counters and features for display. It also records whether the deployment is SaaS
 * and whether the given user has the ModifyLicenses permission, both resolved once in the
 * constructor.
 */
using System.Collections.Generic;
using Evsano.API.Enums.Security;
using Evsano.Data;
using Evsano.Data.Licensing;
using Evsano.Framework.Configuration;

namespace A4Survey.Areas.Settings.Models
{
    public class LicensesModel
    {
        public LicensesModel(int userId)
        {
            IsSaas = ConfigManager.ApplicationConfig.IsSaaS;
            ModifyLicensesAccess = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.Features.ModifyLicenses, userId);
        }

        public bool IsSaas { get; set; }
        public bool ModifyLicensesAccess { get; set; }
        public IEnumerable<LicenseCounter> Counters { get; set; }
        public IEnumerable<LicenseFeature> Features { get; set; }
    }
}
