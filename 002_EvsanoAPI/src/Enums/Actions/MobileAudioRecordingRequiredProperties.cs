/*
 * Names the one required MobileAudioRecording property, Mode, with value 0.
 */
namespace Evsano.API.Enums.Actions
{
    public enum MobileAudioRecordingRequiredProperties
    {
        Mode,
    }
}
