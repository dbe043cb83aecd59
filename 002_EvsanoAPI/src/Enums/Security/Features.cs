using System;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum Features
    {
        /// <summary>
        /// Modify members add the bit of the matching view, so granting Modify also grants View.
        /// </summary>
        None = 0x0,
        ViewTabProjects = 0x00000001,
        ViewTabQuotasNObjectives = 0x00000002,
        ViewTabOnlineConnections = 0x00000004,
        ViewReporting = 0x00000008,
        ViewAdvancedAnalytics = 0x4000000,
        /// <summary>
        /// 0x8 + 0x400 = 0x408, so PublishInPortal carries ViewReporting.
        /// </summary>
        PublishInPortal = ViewReporting + 0x00000400,
        APIAccess = 0x00010000,
        ViewReportingSetup = 0x00000800,
        ModifyReportingSetup = ViewReportingSetup + 0x00001000,
        ViewLicenses = 0x00100000,
        /// <summary>
        /// 0x100000 + 0x200000 = 0x300000.
        /// </summary>
        ModifyLicenses = ViewLicenses + 0x00200000,
        ViewDistributionLists = 0x00400000,
        ModifyDistributionLists = ViewDistributionLists + 0x00800000,
        ManageExclusionList = 0x00002000,
        ViewUsersAndGroups = 0x00000010,
        /// <summary>
        /// 0x10 + 0x20 = 0x30; Modify carries the view bit.
        /// </summary>
        ModifyUsersAndGroups = ViewUsersAndGroups + 0x00000020,
        ViewSurveyConfiguration = 0x00000040,
        ModifySurveyConfiguration = ViewSurveyConfiguration + 0x00000080,
        ViewDistributionConfiguration = 0x00000100,
        ModifyDistributionConfiguration = ViewDistributionConfiguration + 0x00000200,
        ViewChangeLog = 0x00004000,
        Simulation = 0x00008000,
        ViewPanel = 0x00020000,
        ViewPanelSetup = 0x00040000,
        /// <summary>
        /// 0x40000 + 0x80000 = 0xC0000.
        /// </summary>
        ModifyPanelSetup = ViewPanelSetup + 0x00080000,
        TorriraMobile = 0x1000000,
        ViewPII = 0x2000000,
        ModifyUsers = 134217728,
        PII_Read = 268435456,
        SurveySimulation = 536870912,
        ViewUsers = 1073741824,
        /// <summary>
        /// The feature the portal's analytics filter asks for with AdvancedAnalytics.EditCharts (new value). Every other
        /// bit is taken: it has the sign bit, which no permission editor grants, so only administrators hold it.
        /// </summary>
        EditCharts = unchecked((int)0x80000000),
    }
}
