/*
 * Maps a survey folder's per-action permission settings between a request model and a
 * PermissionDTO that holds two bit masks. Each property is a PermissionLevel. ToPermissionDTO
 * folds Allow levels into the allowed mask and Deny levels into the denied mask, and
 * FromPermissionDTO reads the masks back into levels. Validate requires certain actions to have a
 * related prerequisite permission allowed before they can be allowed themselves. The two
 * conversions share no state and neither calls Validate, so the rules hold only if a caller
 * validates before converting.
 */
using Evsano.API.Enums.Security;
using Evsano.Data.Security.DTO;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Web.Http;
using Torrira;

namespace Evsano.WebAPI.Models.Definition.Survey
{
    /// <summary>
    /// No initializer sets these properties. The DefaultValue attributes only declare None as the
    /// default, and an omitted property actually keeps the enum's zero value.
    /// </summary>
    [DataContract]
    public class SurveyFolderPermissions : IValidatableObject
    {
        /// <summary>
        /// Each property is effectively tri-state. In ToPermissionDTO, Allow sets this action's
        /// flag in the allowed mask and Deny sets it in the denied mask. Any other level leaves
        /// both masks untouched.
        /// </summary>
        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel GeneralView { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel GeneralModifyStatus { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel GeneralModifySurvey { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel GeneralDeploySurvey { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel GeneralDeleteSurvey { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel EditViewQuestionnaire { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel EditModifyQuestionnaire { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel EditQuotasAndObjectives { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel EditModifyQuotas { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel EditModifyQuotaDefinition { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel TranslateView { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel TranslateModify { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel TranslateAutoTranslate { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel DistributeView { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel DistributeModify { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel DistributeImportSample { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel AnalyzeViewSurveyStatus { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel AnalyzeViewQuickResults { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel AnalyzeViewMobileOfflineActivity { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel AnalyzeViewCases { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel AnalyzeModifyRespondents { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel AnalyzeActivateDeactivateCases { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel AnalyzeDeleteCases { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel AnalyzeExportResponses { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel MobileOfflineCaseAssignmentRules { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel MobileOfflineUserQuotas { get; set; }

        [DataMember(IsRequired = false)]
        [DefaultValue(PermissionLevel.None)]
        public PermissionLevel MobileOfflineQualityControl { get; set; }

        /// <summary>
        /// Convert the custom permissions to a permission dto
        /// </summary>
        /// <param name="permissions">Custom permissions</param>
        public static PermissionDTO ToPermissionDTO(SurveyFolderPermissions permissions, int groupId, int folderId)
        {
            // The masks are built up as ulong and both start at zero. A folder whose properties
            // are all None therefore produces a DTO with two zero masks.
            ulong allowedPermissions = 0;
            ulong deniedPermissions = 0;

            // This local function captures both masks and ORs into them in place, so each call
            // adds at most one flag to one mask. Calling it twice with the same flag has no
            // further effect.
            void AddPermission(PermissionLevel level, PermissionFlags flag)
            {
                // A single level matches at most one branch, so one property never puts its flag
                // into both masks.
                if (level == PermissionLevel.Allow)
                    allowedPermissions |= (ulong)flag;
                else if (level == PermissionLevel.Deny)
                    deniedPermissions |= (ulong)flag;
            }

            // Property names and flag names do not always match; for example,
            // MobileOfflineCaseAssignmentRules uses an AnalyzeView flag. This table and the
            // initializer in FromPermissionDTO must list identical pairs, or a round trip will
            // move a setting onto a different property.
            AddPermission(permissions.GeneralView, PermissionFlags.SurveyFolder_View);
            AddPermission(permissions.GeneralModifyStatus, PermissionFlags.SurveyFolder_ModifyStatus);
            AddPermission(permissions.GeneralModifySurvey, PermissionFlags.SurveyFolder_Modify);
            AddPermission(permissions.GeneralDeploySurvey, PermissionFlags.SurveyFolder_DeploySurvey);
            AddPermission(permissions.GeneralDeleteSurvey, PermissionFlags.SurveyFolder_Delete);

            AddPermission(permissions.EditViewQuestionnaire, PermissionFlags.SurveyFolder_EditQuestionnaireView);
            AddPermission(permissions.EditModifyQuestionnaire, PermissionFlags.SurveyFolder_EditQuestionnaireModify);
            AddPermission(permissions.EditQuotasAndObjectives, PermissionFlags.SurveyFolder_EditQuotasAndObjectives);
            AddPermission(permissions.EditModifyQuotas, PermissionFlags.SurveyFolder_EditModifyQuotasAndObjectives);
            AddPermission(permissions.EditModifyQuotaDefinition, PermissionFlags.SurveyFolder_ModifyQuotasAndObjectiveDefinition);

            AddPermission(permissions.TranslateView, PermissionFlags.SurveyFolder_TranslateView);
            AddPermission(permissions.TranslateModify, PermissionFlags.SurveyFolder_TranslateModify);
            AddPermission(permissions.TranslateAutoTranslate, PermissionFlags.SurveyFolder_TranslateAutoTranslate);

            AddPermission(permissions.DistributeView, PermissionFlags.SurveyFolder_DistributeView);
            AddPermission(permissions.DistributeModify, PermissionFlags.SurveyFolder_DistributeModify);
            AddPermission(permissions.DistributeImportSample, PermissionFlags.SurveyFolder_DistributeModify_ImportSample);

            AddPermission(permissions.AnalyzeViewSurveyStatus, PermissionFlags.SurveyFolder_AnalyzeView_SurveyStatus);
            AddPermission(permissions.AnalyzeViewQuickResults, PermissionFlags.SurveyFolder_AnalyzeView_QuickResults);
            AddPermission(permissions.AnalyzeViewMobileOfflineActivity, PermissionFlags.SurveyFolder_AnalyzeView_MobileOfflineActivity);
            AddPermission(permissions.AnalyzeViewCases, PermissionFlags.SurveyFolder_AnalyzeView_Cases);
            AddPermission(permissions.AnalyzeModifyRespondents, PermissionFlags.SurveyFolder_AnalyzeViewCases_Modify);
            AddPermission(permissions.AnalyzeActivateDeactivateCases, PermissionFlags.SurveyFolder_AnalyzeViewActivateDeactivateCases);
            AddPermission(permissions.AnalyzeDeleteCases, PermissionFlags.SurveyFolder_AnalyzeViewDelete);
            AddPermission(permissions.AnalyzeExportResponses, PermissionFlags.SurveyFolder_AnalyzeViewExport);

            AddPermission(permissions.MobileOfflineCaseAssignmentRules, PermissionFlags.SurveyFolder_AnalyzeViewMobileOfflineCaseAllocationRules);
            AddPermission(permissions.MobileOfflineUserQuotas, PermissionFlags.SurveyFolder_AnalyzeViewMobileOfflineUserQuotaManagement);
            AddPermission(permissions.MobileOfflineQualityControl, PermissionFlags.SurveyFolder_MobileOfflineQualityControl);

            // The DTO identifies its target by group id and folder id, and ObjectTypeId is fixed
            // at 2 for every DTO built here. In an unchecked context, the ulong-to-long casts keep
            // the bit pattern, so a flag in the top bit appears as a negative long rather than
            // failing.
            return new PermissionDTO()
            {
                GroupId = groupId,
                ObjectId = folderId,
                ObjectTypeId = 2,
                AllowedPermissions = (long)allowedPermissions,
                DeniedPermissions = (long)deniedPermissions
            };
        }

        /// <summary>
        /// Convert the permission dto to a custom permission
        /// </summary>
        /// <param name="permissions">Permission dto</param>
        public static SurveyFolderPermissions FromPermissionDTO(PermissionDTO permissions)
        {
            // Reads one flag back out of the two masks by casting each long to PermissionFlags.
            // HasFlag is true only when every bit of the flag is set in that mask.
            PermissionLevel MapPermission(PermissionFlags flag)
            {
                // The allowed mask is checked before the denied one, so a flag present in both
                // masks reads back as Allow. A flag present in neither mask reads back as None.
                if (((PermissionFlags)permissions.AllowedPermissions).HasFlag(flag))
                    return PermissionLevel.Allow;
                if (((PermissionFlags)permissions.DeniedPermissions).HasFlag(flag))
                    return PermissionLevel.Deny;
                return PermissionLevel.None;
            }

            // Builds every property from the same flag list that ToPermissionDTO uses. If each
            // flag has its own bits, converting to a DTO and back returns each Allow and Deny
            // unchanged, and every other level comes back as None.
            return new SurveyFolderPermissions
            {
                GeneralView = MapPermission(PermissionFlags.SurveyFolder_View),
                GeneralModifyStatus = MapPermission(PermissionFlags.SurveyFolder_ModifyStatus),
                GeneralModifySurvey = MapPermission(PermissionFlags.SurveyFolder_Modify),
                GeneralDeploySurvey = MapPermission(PermissionFlags.SurveyFolder_DeploySurvey),
                GeneralDeleteSurvey = MapPermission(PermissionFlags.SurveyFolder_Delete),

                EditViewQuestionnaire = MapPermission(PermissionFlags.SurveyFolder_EditQuestionnaireView),
                EditModifyQuestionnaire = MapPermission(PermissionFlags.SurveyFolder_EditQuestionnaireModify),
                EditQuotasAndObjectives = MapPermission(PermissionFlags.SurveyFolder_EditQuotasAndObjectives),
                EditModifyQuotas = MapPermission(PermissionFlags.SurveyFolder_EditModifyQuotasAndObjectives),
                EditModifyQuotaDefinition = MapPermission(PermissionFlags.SurveyFolder_ModifyQuotasAndObjectiveDefinition),

                TranslateView = MapPermission(PermissionFlags.SurveyFolder_TranslateView),
                TranslateModify = MapPermission(PermissionFlags.SurveyFolder_TranslateModify),
                TranslateAutoTranslate = MapPermission(PermissionFlags.SurveyFolder_TranslateAutoTranslate),

                DistributeView = MapPermission(PermissionFlags.SurveyFolder_DistributeView),
                DistributeModify = MapPermission(PermissionFlags.SurveyFolder_DistributeModify),
                DistributeImportSample = MapPermission(PermissionFlags.SurveyFolder_DistributeModify_ImportSample),

                AnalyzeViewSurveyStatus = MapPermission(PermissionFlags.SurveyFolder_AnalyzeView_SurveyStatus),
                AnalyzeViewQuickResults = MapPermission(PermissionFlags.SurveyFolder_AnalyzeView_QuickResults),
                AnalyzeViewMobileOfflineActivity = MapPermission(PermissionFlags.SurveyFolder_AnalyzeView_MobileOfflineActivity),
                AnalyzeViewCases = MapPermission(PermissionFlags.SurveyFolder_AnalyzeView_Cases),
                AnalyzeModifyRespondents = MapPermission(PermissionFlags.SurveyFolder_AnalyzeViewCases_Modify),
                AnalyzeActivateDeactivateCases = MapPermission(PermissionFlags.SurveyFolder_AnalyzeViewActivateDeactivateCases),
                AnalyzeDeleteCases = MapPermission(PermissionFlags.SurveyFolder_AnalyzeViewDelete),
                AnalyzeExportResponses = MapPermission(PermissionFlags.SurveyFolder_AnalyzeViewExport),

                MobileOfflineCaseAssignmentRules = MapPermission(PermissionFlags.SurveyFolder_AnalyzeViewMobileOfflineCaseAllocationRules),
                MobileOfflineUserQuotas = MapPermission(PermissionFlags.SurveyFolder_AnalyzeViewMobileOfflineUserQuotaManagement),
                MobileOfflineQualityControl = MapPermission(PermissionFlags.SurveyFolder_MobileOfflineQualityControl),
            };
        }

        /// <summary>
        /// This is a lazy iterator, so the rules run only as the caller enumerates the results.
        /// Each failing rule yields one result naming the dependent property. Every rule has the
        /// same shape: a dependent permission set to Allow requires its prerequisite to be Allow as
        /// well. A dependent at Deny or None never fails, and a prerequisite at Deny counts the
        /// same as one at None.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Example: GeneralDeleteSurvey = Allow with GeneralView = None fails the third rule
            // below and yields one result. GeneralDeleteSurvey = Deny with GeneralView = None
            // passes all three General rules. GeneralModifyStatus is not checked against
            // GeneralView.
            if (GeneralModifySurvey == PermissionLevel.Allow && GeneralView != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow GeneralView for GeneralModifySurvey", new[] { nameof(GeneralModifySurvey) });

            if (GeneralDeploySurvey == PermissionLevel.Allow && GeneralView != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow GeneralView for GeneralDeploySurvey", new[] { nameof(GeneralDeploySurvey) });

            if (GeneralDeleteSurvey == PermissionLevel.Allow && GeneralView != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow GeneralView for GeneralDeleteSurvey", new[] { nameof(GeneralDeleteSurvey) });

            // With EditViewQuestionnaire not allowed, allowing EditModifyQuestionnaire yields a
            // result.
            if (EditModifyQuestionnaire == PermissionLevel.Allow && EditViewQuestionnaire != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow EditViewQuestionnaire for EditModifyQuestionnaire", new[] { nameof(EditModifyQuestionnaire) });

            // Quota definition depends on EditQuotasAndObjectives, and EditModifyQuotas is not
            // tied to any prerequisite here.
            if (EditModifyQuotaDefinition == PermissionLevel.Allow && EditQuotasAndObjectives != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow EditQuotasAndObjectives for EditModifyQuotaDefinition", new[] { nameof(EditModifyQuotaDefinition) });

            // The Translate and Distribute pairs follow the same view-before-modify rule.
            // TranslateAutoTranslate and DistributeImportSample are not checked against anything.
            if (TranslateModify == PermissionLevel.Allow && TranslateView != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow TranslateView for TranslateModify", new[] { nameof(TranslateModify) });

            if (DistributeModify == PermissionLevel.Allow && DistributeView != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow DistributeView for DistributeModify", new[] { nameof(DistributeModify) });

            // Four case actions share AnalyzeViewCases as their prerequisite. If it is not
            // allowed, allowing all four of them yields four separate results, one per dependent
            // property.
            if (AnalyzeModifyRespondents == PermissionLevel.Allow && AnalyzeViewCases != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow AnalyzeViewCases for AnalyzeModifyRespondents", new[] { nameof(AnalyzeModifyRespondents) });

            if (AnalyzeActivateDeactivateCases == PermissionLevel.Allow && AnalyzeViewCases != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow AnalyzeViewCases for AnalyzeActivateDeactivateCases", new[] { nameof(AnalyzeActivateDeactivateCases) });

            if (AnalyzeDeleteCases == PermissionLevel.Allow && AnalyzeViewCases != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow AnalyzeViewCases for AnalyzeDeleteCases", new[] { nameof(AnalyzeDeleteCases) });

            if (AnalyzeExportResponses == PermissionLevel.Allow && AnalyzeViewCases != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow AnalyzeViewCases for AnalyzeExportResponses", new[] { nameof(AnalyzeExportResponses) });

            // Only MobileOfflineUserQuotas depends on MobileOfflineCaseAssignmentRules.
            // MobileOfflineQualityControl and the AnalyzeView status, quick results and mobile
            // offline activity permissions have no rule here.
            if (MobileOfflineUserQuotas == PermissionLevel.Allow && MobileOfflineCaseAssignmentRules != PermissionLevel.Allow)
                yield return new ValidationResult("Must allow MobileOfflineCaseAssignmentRules for MobileOfflineUserQuotas", new[] { nameof(MobileOfflineUserQuotas) });
        }
    }
}
