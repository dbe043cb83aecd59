/*
 * Reuses TimeSlotStatus values, so Inactive is 0, Active is 1 and CounterFull is 2 (GridOut). It
 * adds All as -1.
 */
namespace Evsano.API.Projects
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

	/// <summary>
	/// Timeslot mode.
	/// </summary>
	public enum TimeSlotModeEnum
	{
		All = -1,
		Inactive = TimeSlotStatus.Inactive,
		Active = TimeSlotStatus.Active,
		CounterFull = TimeSlotStatus.GridOut
	}
}
