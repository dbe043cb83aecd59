#region using
#endregion

namespace Evsano.API.Projects
{
    #region System
    #endregion

    #region Libraries
    #endregion

    #region Application
    #endregion

    /// <summary>
    /// An enumation of possible response unit values; the actual value must match the
    /// underlying int value saved in the database.
    /// </summary>
    public enum RulUnits
    {
        /// <summary>
        /// None is 0; numbering is by position, so never insert members.
        /// </summary>
        None = 0,
        Minutes,
        Days,
        Shifts,
        WeekEnds,
        HoursTimeSlots,
        Hours,
        TimeSlots
    }
}
