namespace Evsano.API.Enums
{
    /// <summary>
    /// Where a respondent's survey data stands for the offline (device) modes: not yet set, taken
    /// offline to a device, or brought back and synchronized. Stored as a byte in the
    /// respondent's Location.
    /// </summary>
    public enum SurveyDataAccessLocation : byte
    {
        Undefined = 0,
        Offline = 1,
        Synchronized = 2
    }
}
