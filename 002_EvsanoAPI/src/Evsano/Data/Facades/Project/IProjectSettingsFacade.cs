/*
 * Declares get and update pairs for the settings groups of the project set through the inherited
 * ProjectId: callback, rules, shifts, time slots, CAPI, CATI, CAWI, manual, Pronto, quota and
 * field options. It also covers create, read, update, delete and copy-from-another-project for
 * case restrictions.
 */
using System.Collections.Generic;
using A4S = Evsano.API.Projects;
using System.Web.Configuration;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects.DTO;

namespace Evsano.Data.Facades.Project
{
    public interface IProjectSettingsFacade : IProjectDataContextFacade
    {
        /// <summary>
        /// Copies case restrictions from the project identified by sourceId into the current
        /// project.
        /// </summary>
        void CopyCaseRestrictionsFrom(int sourceId);
        int CreateCaseRestriction(CaseRestrictionDTO caseRestriction);
        void DeleteCaseRestriction(int caseRestrictionId);
        CallBackRuleSettingsDTO GetCallBackRuleSettings();
        CallBackSettingsDTO GetCallBackSettings();
        CallBackShiftSettingsDTO GetCallBackShiftSettings();
        CallBackTimeSlotSettingsDTO GetCallBackTimeSlotSettings();
        CAPISettingsDTO GetCAPISettings();
        CaseRestrictionDTO GetCaseRestriction(int caseRestrictionId);
        /// <summary>
        /// Returns all case restrictions unpaged. The overload below pages them through
        /// DataTableParamsDTO.
        /// </summary>
        IEnumerable<CaseRestrictionDTO> GetCaseRestrictions();
        DataTableResultDTO GetCaseRestrictions(DataTableParamsDTO tableParams);
        CATISettingsDTO GetCATISettings();
        CAWISettingsDTO GetCAWISettings();
        FieldOptionsDTO GetFieldOptions();
        ManualSettingsDTO GetManualSettings();
        ProntoSettingsDTO GetProntoSettings();
        /// <summary>
        /// Quota settings travel as StratumSettingsDTO in both this read and UpdateQuotaSettings.
        /// </summary>
        StratumSettingsDTO GetQuotaSettings();
        void UpdateCallBackRuleSettings(CallBackRuleSettingsDTO settings);
        void UpdateCallBackSettings(CallBackSettingsDTO settings);
        void UpdateCallBackShiftSettings(CallBackShiftSettingsDTO settings);
        /// <summary>
        /// The name says TimeSlots, while the matching read is GetCallBackTimeSlotSettings. Search
        /// for both forms.
        /// </summary>
        void UpdateCallBackTimeSlotsSettings(CallBackTimeSlotSettingsDTO settings);
        void UpdateCAPISettings(CAPISettingsDTO settings);
        /// <summary>
        /// Takes the id separately from the DTO, unlike the settings updates, which take only a
        /// DTO.
        /// </summary>
        void UpdateCaseRestriction(int caseRestrictionId, CaseRestrictionDTO caseRestriction);
        void UpdateCATISettings(CATISettingsDTO settings);
        void UpdateCAWISettings(CAWISettingsDTO settings);
        void UpdateFieldOptions(FieldOptionsDTO fieldOptions);
        void UpdateManualSettings(ManualSettingsDTO settings);
        void UpdateProntoSettings(ProntoSettingsDTO settings);
        void UpdateQuotaSettings(StratumSettingsDTO settings);
    }
}
