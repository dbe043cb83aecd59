namespace Torrira.Agent
{
    /// <summary>
    /// Pronto module types the project selection treats apart: a parent module whose assignment gives
    /// the real type, and the CATI types that keep their own interviewing module. The codes follow
    /// the Pronto module types (1 to 16, 99).
    /// </summary>
    public enum ProjectType
    {
        MOBILE_PARENT_ASSIGN = 17,
        CATI_CaseManagement = 18,
        CATI_MultiCalling = 19
    }
}
