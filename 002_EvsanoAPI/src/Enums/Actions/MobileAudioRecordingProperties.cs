/*
 * Names the one MobileAudioRecording action property, Mode, with value 0.
 */
namespace Evsano.API.Enums.Actions
{
    public enum MobileAudioRecordingProperties
    {
        Mode,
    }
}
