/*
 * Advanced-analytics rights as [Flags] bits: each dashboard kind owns one hex digit, with view,
 * create and modify on that digit's 0x1, 0x2 and 0x4 bits, so ViewNpsDashboard |
 * ModifyNpsDashboard is 0x500; ShowAdvancedAnalyticsWithoutLicense takes 0x8 of the 0x10000 digit
 * and AccessAdvancedAnalytics stands apart at 0x10000000.
 */
using System;

namespace Evsano.API.Enums.Security
{
    [Flags]
    public enum AdvancedAnalyticsFlags
    {
        AccessAdvancedAnalytics = 0x10000000,

        ViewDashboard = 0x00000010,
        CreateDashboard = 0x00000020,
        ModifyDashboard = 0x00000040,

        ViewNpsDashboard = 0x00000100,
        CreateNpsDashboard = 0x00000200,
        ModifyNpsDashboard = 0x00000400,

        ViewTextHighlighterDashboard = 0x00001000,
        CreateTextHighlighterDashboard = 0x00002000,
        ModifyTextHighlighterDashboard = 0x00004000,

        ViewImageHeatMapDashboard = 0x00010000,
        CreateImageHeatMapDashboard = 0x00020000,
        ModifyImageHeatMapDashboard = 0x00040000,

        ShowAdvancedAnalyticsWithoutLicense = 0x00080000
    }
}
