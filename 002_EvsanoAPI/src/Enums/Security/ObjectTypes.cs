namespace Evsano.API.Enums.Security
{
    /// <summary>
    /// Explicit numbers, so reordering keeps stored values.
    /// </summary>
    public enum ObjectTypes
    {
        System = 0,
        Feature = 1,
        Project = 2,
        Questionnaire = 3,
        EmailInvitation = 4,
        Report = 5,
        ReportFolder = 6,
        MiningProject = 7,
        MiningProjectFolder = 8,
        Panel = 9,
        Library = 10,
        AdvancedAnalytics = 11,
        AdvanceAnalytics = 12,
        Folder = 13,
        Libraries = 14,
        Survey = 15,
        // A client setting (new value): what the portal's feature toggle filter guards.
        ClientSetting = 16,
    }
}
