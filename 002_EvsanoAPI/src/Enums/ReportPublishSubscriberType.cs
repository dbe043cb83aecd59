/*
 * A report subscriber is either a user (1) or a group (2).
 */
namespace Evsano.API.Enums
{
	public enum ReportPublishSubscriberType
	{
		User = 1,
		Group = 2
	}
}
