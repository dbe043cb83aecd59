/*
 * Feature rights as [Flags] bits, each member a distinct power of two from 0x1 up to 0x4000000, so
 * a set of features is their bitwise OR and each can be tested on its own.
 */
using System;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum FeatureFlags
    {
        /// <summary>
        /// None is 0: with [Flags], HasFlag(None) is true for any value, so test for no features by
        /// comparing with None.
        /// </summary>
        None = 0x0,
        ViewTabProjects = 0x00000001,
        ViewTabQuotasNObjectives = 0x00000002,
        ViewTabOnlineConnections = 0x00000004,
        ViewReporting = 0x00000008,
        ViewUsersAndGroups = 0x00000010,
        ModifyUsersAndGroups = 0x00000020,
        ViewSurveyConfiguration = 0x00000040,
        ModifySurveyConfiguration = 0x00000080,
        ViewDistributionConfiguration = 0x00000100,
        ModifyDistributionConfiguration = 0x00000200,
        PublishInPortal = 0x00000400,
        ViewReportingSetup = 0x00000800,
        ModifyReportingSetup = 0x00001000,
        ManageExclusionList = 0x00002000,
        ViewChangeLog = 0x00004000,
        Simulation = 0x00008000,
        APIAccess = 0x00010000,
        ViewPanel = 0x00020000,
        ViewPanelSetup = 0x00040000,
        ModifyPanelSetup = 0x00080000,
        ViewLicenses = 0x00100000,
        ModifyLicenses = 0x00200000,
        ViewDistributionLists = 0x00400000,
        ModifyDistributionLists = 0x00800000,
        /// <summary>
        /// These last three are written with fewer digits but are still single bits: 0x1000000,
        /// 0x2000000 and 0x4000000.
        /// </summary>
        TorriraMobile = 0x1000000,
        ViewPII = 0x2000000,
        ViewAdvancedAnalytics = 0x4000000,
    }
}
