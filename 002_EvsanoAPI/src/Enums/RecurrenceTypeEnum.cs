/*
 * Recurrence kinds numbered 1 to 6, and none holds the default 0.
 */
namespace Evsano.API.Enums
{
	public enum RecurrenceTypeEnum
	{
		OneTime = 1,
		RecurByDay = 2,
		RecurByWeek = 3,
		RecurByMonth = 4,
		RecurBasedOnClientConfiguration = 5,
		Daily = 6,
	}
}
