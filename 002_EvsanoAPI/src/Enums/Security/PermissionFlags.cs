/*
 * Project rights as single [Flags] bits over a ulong, one per member from 0x1 up to 0x100000000;
 * Permissions builds its composite values from these bits.
 */
using System;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum PermissionFlags : ulong
    {
        View = 0x00000001,
        Modify = 0x00000002,
        Delete = 0x00000004,
        ModifyStatus = 0x00000008,
        ViewQuestionnaire = 0x00000010,
        ModifyQuestionnaire = 0x00000020,
        DeploySurvey = 0x00000040,
        ViewQuestionnaireTranslation = 0x00000080,
        ModifyQuestionnaireTranslation = 0x00000100,
        ViewQuota = 0x00000200,
        ModifyQuota = 0x00000400,
        ModifyQuotaDefinition = 0x00000800,
        ViewDistribution = 0x00001000,
        ModifyDistribution = 0x00002000,
        ViewRespondent = 0x00004000,
        ModifyRespondent = 0x00008000,
        DeleteRespondent = 0x00010000,
        ModifyRespondentStatus = 0x00020000,
        CaseAssignmentRules = 0x00040000,
        UserQuotas = 0x00080000,
        ImportSample = 0x00100000,
        ExtractResults = 0x00200000,
        /* The ability to see open-end / verbatim results
		 * without modifying the questionnaire
		 * modify permission implies this permission */
        ModifyOpenEnd = 0x00400000,
        CINTDirectSample_removed = 0x00800000,
        ViewEmailInvitations = 0x01000000,
        ModifyEmailInvitations = 0x02000000,
        ViewEmailInvitationTemplates = 0x04000000,
        ModifyEmailInvitationTemplates = 0x08000000,
        ViewOfflineActivity = 0x10000000,
        ViewSurveyStatus = 0x20000000,
        ViewQuickResults = 0x40000000,
        /// <summary>
        /// 0x80000000 is bit 31, beyond the positive range of int.
        /// </summary>
        QualityControl = 0x80000000,
        /// <summary>
        /// This is bit 32, which needs the ulong backing; a 32-bit enum could not hold it.
        /// </summary>
        AutoTranslateQuestionnaire = 0x100000000,
    }
}
