/*
 * Timer actions in a byte, numbered 0 to 5, with None at 0.
 */
namespace Evsano.API.Enums
{
	public enum TimerAction : byte
	{
		None = 0,
		EnableNavigation = 1,
		AutoAdvance = 2,
		DisplayMessage = 3,
		TerminateSurvey = 4,
		FollowCustomMessage = 5
	}
}
