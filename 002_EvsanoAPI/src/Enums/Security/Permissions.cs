/*
 * Project rights as ulong [Flags] composites: most members add one PermissionFlags bit to the
 * value of a prerequisite member, so a higher right carries the bits of the rights it depends on.
 * Checking a composite with HasFlag or (value & x) == x therefore demands every bit of the chain.
 * Addition works as OR only while the added bit is absent from the base value.
 */
using System;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum Permissions : ulong
    {
        View = (ulong)PermissionFlags.View,

        ModifyStatus = View + (ulong)PermissionFlags.ModifyStatus,

        /// <summary>
        /// ModifyStatus is 1 + 8 = 9, so Modify is 9 + 2 = 0xB: modify implies status change and
        /// view.
        /// </summary>
        Modify = ModifyStatus + (ulong)PermissionFlags.Modify,
        Delete = View + (ulong)PermissionFlags.Delete,

        /// <summary>
        /// 0xB + 0x40 = 0x4B, so deploying needs every bit of Modify.
        /// </summary>
        DeploySurvey = Modify + (ulong)PermissionFlags.DeploySurvey,

        ViewQuota = View + (ulong)PermissionFlags.ViewQuota,

        ModifyQuota = ViewQuota + (ulong)PermissionFlags.ModifyQuota,

        ModifyQuotaDefinition = ViewQuota + (ulong)PermissionFlags.ModifyQuotaDefinition,

        ViewQuestionnaire = View + (ulong)PermissionFlags.ViewQuestionnaire,

        ModifyQuestionnaire = ViewQuestionnaire + (ulong)PermissionFlags.ModifyQuestionnaire,

        ViewQuestionnaireTranslation = ViewQuestionnaire + (ulong)PermissionFlags.ViewQuestionnaireTranslation,

        ModifyQuestionnaireTranslation = ViewQuestionnaireTranslation + (ulong)PermissionFlags.ModifyQuestionnaireTranslation,

        /// <summary>
        /// The chain View, ViewQuestionnaire, the two translation bits and bit 32 gives
        /// 0x100000191.
        /// </summary>
        AutoTranslateQuestionnaire = ModifyQuestionnaireTranslation + (ulong)PermissionFlags.AutoTranslateQuestionnaire,

        /// <summary>
        /// ViewDistribution, and so ModifyDistribution at 0x3000, carries no View bit, unlike the
        /// other view members here.
        /// </summary>
        ViewDistribution = (ulong)PermissionFlags.ViewDistribution,

        ModifyDistribution = ViewDistribution + (ulong)PermissionFlags.ModifyDistribution,

        ViewRespondent = View + (ulong)PermissionFlags.ViewRespondent,
        ModifyRespondentStatus = ViewRespondent + (ulong)PermissionFlags.ModifyRespondentStatus,

        ModifyRespondent = ViewRespondent + (ulong)PermissionFlags.ModifyRespondent,
        DeleteRespondent = ViewRespondent + (ulong)PermissionFlags.DeleteRespondent,

        ImportSample = ViewQuestionnaire + (ulong)PermissionFlags.ImportSample,

        /// <summary>
        /// 0x11 | 0x4001 = 0x4011, plus 0x200000 gives 0x204011: extraction needs both
        /// questionnaire and respondent view.
        /// </summary>
        ExtractResults = (ViewQuestionnaire | ViewRespondent) + (ulong)PermissionFlags.ExtractResults,

        ModifyOpenEnd = ViewQuestionnaire + (ulong)PermissionFlags.ModifyOpenEnd, /* do not inherit from ModifyQuestionnaire */

        //The ability to hide json errors from quality control
        QualityControl = View + (ulong)PermissionFlags.QualityControl,

        ViewEmailInvitations = View + (ulong)PermissionFlags.ViewEmailInvitations,
        /// <summary>
        /// ViewEmailInvitationTemplates is declared below, which C# enums allow; 0x1000001 |
        /// 0x4000001 = 0x5000001, plus 0x2000000 gives 0x7000001.
        /// </summary>
        ModifyEmailInvitations = (ViewEmailInvitations | ViewEmailInvitationTemplates) + (ulong)PermissionFlags.ModifyEmailInvitations,

        ViewEmailInvitationTemplates = View + (ulong)PermissionFlags.ViewEmailInvitationTemplates,
        ModifyEmailInvitationTemplates = ViewEmailInvitationTemplates + (ulong)PermissionFlags.ModifyEmailInvitationTemplates,

        ViewSurveyStatus = View + (ulong)PermissionFlags.ViewSurveyStatus,
        ViewQuickResults = View + (ulong)PermissionFlags.ViewQuickResults,
        ViewOfflineActivity = View + (ulong)PermissionFlags.ViewOfflineActivity,

        CaseAssignmentRules = View + (ulong)PermissionFlags.CaseAssignmentRules,
        UserQuotas = View + (ulong)PermissionFlags.UserQuotas,

        /// <summary>
        /// All sets bits 0 to 32 except 0x00800000, the CINTDirectSample_removed bit.
        /// </summary>
        All = 0x1FF7FFFFF,
        /// <summary>
        /// These members use bits 40 to 48, above every PermissionFlags bit, so none is part of
        /// All.
        /// </summary>
        Activate = 0x10000000000,
        CanStartStopSurvey = 0x20000000000,
        Create = 0x40000000000,
        ModifyFolder = 0x80000000000,
        RemoveFolder = 0x100000000000,
        VSProjectMove = 0x200000000000,
        ViewCAPILog = 0x400000000000,
        ViewRestrictions = 0x800000000000,
        ViewUserRestrictions = 0x1000000000000,
    }
}
