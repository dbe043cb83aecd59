namespace CommandCenter.API.Enums
{
    /// <summary>
    /// The Directory Server page kinds of a project's modules (KIND_PROJECT_* of the directory
    /// client): a module item has the page kind of its channel, whose page type tells its kind of
    /// module (see CawiModuleType, CapiModuleType, ProntoModuleType).
    /// </summary>
    public enum ProjectKind : uint
    {
        ProntoProject = 1001,
        // The web kind holds both the CAWI and the CATI (interviewer web) modules.
        CawiProject = 1002,
        CatiProject = 1002,
        AcdDailing = 1003,
        CapiProject = 1005,
        A4SOutboundProject = 1007,
        ManualProject = 1008,
        AcdManualDailing = 1009
    }

    /// <summary>Page types of a web (CawiProject) module.</summary>
    public enum CawiModuleType
    {
        CawiSurvey = 1,
        CawiSmsDelivery = 2
    }

    /// <summary>Page types of a CAPI (CapiProject) module.</summary>
    public enum CapiModuleType
    {
        CapiWindows = 1,
        CapiBlackberry = 2
    }
}
