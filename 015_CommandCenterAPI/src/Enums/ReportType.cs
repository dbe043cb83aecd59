namespace CommandCenter.API.Enums
{
    /// <summary>
    /// This enumeration corelates with the ReportType table - if you add a item to this enum list, you much also add it to the DB
    /// otherwise there will be problems
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// Numbers must match rows of the ReportType table; adding a member without a matching row
        /// breaks lookups.
        /// </summary>
        Quotas = 0,
        OpenEnd = 1,
        CrossTab = 2,
        Productivity = 3,
        Questionnaire = 4,//to check if it is a project report or a survey report
        CallResult = 5,
        Monitoring = 6,
        CapiTracking = 7,
        PauseTime = 8,
        CallInbound = 9
    }
}
