/*
 * Recording commands with implicit values: Stop is 0 and Start is 1.
 */
namespace Evsano.API.Enums
{
	public enum QuestionActionAudioRecordingMode : byte
	{
		Stop,
		Start
	}
}
