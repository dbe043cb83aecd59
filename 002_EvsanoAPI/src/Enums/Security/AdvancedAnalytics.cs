using System;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum AdvancedAnalytics
    {
        /// <summary>
        /// Set above every other flag, so it combines with any of them.
        /// </summary>
        AccessAdvancedAnalytics = 0x10000000,

        ViewDashboard = 0x00000010,
        /// <summary>
        /// 0x30 is View plus bit 0x20, so granting Create also grants View.
        /// </summary>
        CreateDashboard = 0x00000030,
        /// <summary>
        /// 0x50 is View plus bit 0x40, so granting Modify also grants View without Create.
        /// </summary>
        ModifyDashboard = 0x00000050,

        ViewNpsDashboard = 0x00000100,
        /// <summary>
        /// 0x300 holds the view bit 0x100 plus its own bit.
        /// </summary>
        CreateNpsDashboard = 0x00000300,
        ModifyNpsDashboard = 0x00000500,

        ViewTextHighlighterDashboard = 0x00001000,
        /// <summary>
        /// 0x3000 holds the view bit 0x1000 plus its own bit.
        /// </summary>
        CreateTextHighlighterDashboard = 0x00003000,
        ModifyTextHighlighterDashboard = 0x00005000,

        ViewImageHeatMapDashboard = 0x00010000,
        /// <summary>
        /// 0x30000 holds the view bit 0x10000 plus its own bit.
        /// </summary>
        CreateImageHeatMapDashboard = 0x00030000,
        ModifyImageHeatMapDashboard = 0x00050000,

        /// <summary>
        /// Its bit 0x80000 overlaps none of the view or create bits.
        /// </summary>
        ShowAdvancedAnalyticsWithoutLicense = 0x00080000,
        ViewConversationDriversDashboard = 0x00100000,
        ViewEngagementDashboard = 0x00200000,
        ViewSentimentDashboard = 0x00400000,
        /// <summary>
        /// Markers the portal's analytics filter reads (new values; no permission editor grants their bits):
        /// CanAccessPanelist asks for the panelist view right, EditCharts for the EditCharts feature.
        /// </summary>
        CanAccessPanelist = 0x20000000,
        EditCharts = 0x40000000,
    }
}
