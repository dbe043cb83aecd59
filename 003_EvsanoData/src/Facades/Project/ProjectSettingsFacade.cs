/*
 * Reads and writes a project's settings through the command center's REST endpoints under
 * projects/{ProjectId}/settings. Most settings come as get and update pairs on a single URL. The
 * get deserializes the JSON body with Json.NET, or returns a new default DTO when the body is null
 * or empty. The update PUTs the whole DTO back to that same URL. Case restrictions differ: they
 * form a collection with paged and plain listing, single read, create, update, delete and copy
 * from another project. Their plain reads return null instead of a default on an empty reply.
 */
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evsano.Data.Facades.Project
{
    /// <summary>
    /// Keeps no fields of its own; every method builds one URL and makes one proxy call with the
    /// inherited project id and token.
    /// </summary>
    public class ProjectSettingsFacade : ProjectDataContextFacade, IProjectSettingsFacade
    {
        /// <summary>
        /// Takes the concrete MultiModeContext, not an interface, and only hands it to the base
        /// class.
        /// </summary>
        public ProjectSettingsFacade(Evsano.Data.MultiModeContext context)
            : base(context)
        {

        }

        /// <summary>
        /// Callers get a default-constructed FieldOptionsDTO, not null, when the body is empty;
        /// passing that object to the update would send its default values.
        /// </summary>
        public FieldOptionsDTO GetFieldOptions()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/settings/fieldoptions", Token, false);

            return (string.IsNullOrEmpty(jsonResult)) ? new FieldOptionsDTO() : JsonConvert.DeserializeObject<FieldOptionsDTO>(jsonResult);
        }

        public void UpdateFieldOptions(FieldOptionsDTO fieldOptions)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/settings/fieldoptions", Token, fieldOptions);
        }

        /// <summary>
        /// Paged listing of the same collection that the plain overload below reads in full.
        /// </summary>
        public Evsano.API.DTO.DataTableResultDTO GetCaseRestrictions(Evsano.API.DTO.DataTableParamsDTO tableParams)
        {
            var url = $"projects/{ProjectId}/settings/caserestrictions";
            return CommandCenterProxy.ExecuteDataTableRequest<CaseRestrictionDTO>(url, Token, tableParams, null);
        }

        /// <summary>
        /// Returns null rather than an empty sequence on an empty reply, so callers must check
        /// before enumerating.
        /// </summary>
        public IEnumerable<CaseRestrictionDTO> GetCaseRestrictions()
        {
            var url = $"projects/{ProjectId}/settings/caserestrictions";
            var jsonResult = CommandCenterProxy.ExecuteGetRequest(url, Token, false);
            return (string.IsNullOrEmpty(jsonResult)) ? null : JsonConvert.DeserializeObject<IEnumerable<CaseRestrictionDTO>>(jsonResult);
        }

        /// <summary>
        /// Also returns null on an empty reply, unlike the settings getters further down.
        /// </summary>
        public CaseRestrictionDTO GetCaseRestriction(int caseRestrictionId)
        {
            var url = $"projects/{ProjectId}/settings/caserestrictions/{caseRestrictionId}";
            var jsonResult = CommandCenterProxy.ExecuteGetRequest(url, Token, false);
            return (string.IsNullOrEmpty(jsonResult)) ? null : JsonConvert.DeserializeObject<CaseRestrictionDTO>(jsonResult);
        }

        /// <summary>
        /// The POST result is not read, and the method returns 0 whatever id the server assigns.
        /// </summary>
        public int CreateCaseRestriction(CaseRestrictionDTO caseRestriction)
        {
            var url = $"projects/{ProjectId}/settings/caserestrictions";
            CommandCenterProxy.ExecutePostRequest(url, Token, caseRestriction,false);
            return 0;
        }

        /// <summary>
        /// The restriction id in the URL comes from the argument, independent of any id inside the
        /// DTO.
        /// </summary>
        public void UpdateCaseRestriction(int caseRestrictionId, CaseRestrictionDTO caseRestriction)
        {
            var url = $"projects/{ProjectId}/settings/caserestrictions/{caseRestrictionId}";
            CommandCenterProxy.ExecutePutRequest(url, Token, caseRestriction);
        }

        public void DeleteCaseRestriction(int caseRestrictionId)
        {
            var url = $"projects/{ProjectId}/settings/caserestrictions/{caseRestrictionId}";
            CommandCenterProxy.ExecuteDeleteRequest(url, Token, null);
        }

        /// <summary>
        /// A bodyless PUT that names this project in the path and the source project in the query,
        /// so sourceId 7 gives .../caserestrictions/copy?sourceProjectId=7.
        /// </summary>
        public void CopyCaseRestrictionsFrom(int sourceId)
        {
            var url = $"projects/{ProjectId}/settings/caserestrictions/copy?sourceProjectId={sourceId}";
            CommandCenterProxy.ExecutePutRequest(url, Token);
        }

        /// <summary>
        /// CATI, CAPI, CAWI, Pronto and manual settings follow one pattern: a GET to
        /// settings/{mode} with a default DTO on an empty reply, and a PUT of the whole DTO to that
        /// same path.
        /// </summary>
        public CATISettingsDTO GetCATISettings()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/settings/cati", Token, false);

            return string.IsNullOrEmpty(jsonResult) ? new CATISettingsDTO() : JsonConvert.DeserializeObject<CATISettingsDTO>(jsonResult);
        }

        public void UpdateCATISettings(CATISettingsDTO settings)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/settings/cati", Token, settings);
        }

        public CAPISettingsDTO GetCAPISettings()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/settings/capi", Token, false);

            return string.IsNullOrEmpty(jsonResult) ? new CAPISettingsDTO() : JsonConvert.DeserializeObject<CAPISettingsDTO>(jsonResult);
        }

        public void UpdateCAPISettings(CAPISettingsDTO settings)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/settings/capi", Token, settings);
        }

        public CAWISettingsDTO GetCAWISettings()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/settings/cawi", Token, false);

            return string.IsNullOrEmpty(jsonResult) ? new CAWISettingsDTO() : JsonConvert.DeserializeObject<CAWISettingsDTO>(jsonResult);
        }

        public void UpdateCAWISettings(CAWISettingsDTO settings)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/settings/cawi", Token, settings);
        }

        public ProntoSettingsDTO GetProntoSettings()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/settings/pronto", Token, false);
            return string.IsNullOrEmpty(jsonResult) ? new ProntoSettingsDTO() : JsonConvert.DeserializeObject<ProntoSettingsDTO>(jsonResult);
        }

        public void UpdateProntoSettings(ProntoSettingsDTO settings)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/settings/pronto", Token, settings);
        }

        public ManualSettingsDTO GetManualSettings()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/settings/manual", Token, false);

            return string.IsNullOrEmpty(jsonResult) ? new ManualSettingsDTO() : JsonConvert.DeserializeObject<ManualSettingsDTO>(jsonResult);
        }

        public void UpdateManualSettings(ManualSettingsDTO settings)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/settings/manual", Token, settings);
        }

        /// <summary>
        /// Callback settings are split into the base object plus rules, shifts and time slots, each
        /// at its own path under settings/callback; every part is read and written separately, so
        /// updating one does not send the others.
        /// </summary>
        public CallBackSettingsDTO GetCallBackSettings()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/settings/callback", Token, false);
            return string.IsNullOrEmpty(jsonResult) ? new CallBackSettingsDTO() : JsonConvert.DeserializeObject<CallBackSettingsDTO>(jsonResult);
        }

        public void UpdateCallBackSettings(CallBackSettingsDTO settings)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/settings/callback", Token, settings);
        }

        public CallBackRuleSettingsDTO GetCallBackRuleSettings()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/settings/callback/rules", Token, false);
            return string.IsNullOrEmpty(jsonResult) ? new CallBackRuleSettingsDTO() : JsonConvert.DeserializeObject<CallBackRuleSettingsDTO>(jsonResult);
        }

        public void UpdateCallBackRuleSettings(CallBackRuleSettingsDTO settings)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/settings/callback/rules", Token, settings);
        }

        public CallBackShiftSettingsDTO GetCallBackShiftSettings()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/settings/callback/shifts", Token, false);
            return string.IsNullOrEmpty(jsonResult) ? new CallBackShiftSettingsDTO() : JsonConvert.DeserializeObject<CallBackShiftSettingsDTO>(jsonResult);
        }

        public void UpdateCallBackShiftSettings(CallBackShiftSettingsDTO settings)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/settings/callback/shifts", Token, settings);
        }

        public CallBackTimeSlotSettingsDTO GetCallBackTimeSlotSettings()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/settings/callback/timeslots", Token, false);
            return string.IsNullOrEmpty(jsonResult) ? new CallBackTimeSlotSettingsDTO() : JsonConvert.DeserializeObject<CallBackTimeSlotSettingsDTO>(jsonResult);
        }

        public void UpdateCallBackTimeSlotsSettings(CallBackTimeSlotSettingsDTO settings)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/settings/callback/timeslots", Token, settings);
        }

        /// <summary>
        /// Quota settings travel as StratumSettingsDTO at settings/quotas, with the get and the
        /// update sharing that path and the default-on-empty rule.
        /// </summary>
        public StratumSettingsDTO GetQuotaSettings()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/settings/quotas", Token, false);
            return string.IsNullOrEmpty(jsonResult) ? new StratumSettingsDTO() : JsonConvert.DeserializeObject<StratumSettingsDTO>(jsonResult);
        }
        
        public void UpdateQuotaSettings(StratumSettingsDTO settings)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/settings/quotas", Token, settings);
        }
    }
}
