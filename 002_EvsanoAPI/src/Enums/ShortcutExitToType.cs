/*
 * Targets after a shortcut exits, stored in a byte, from CallingQuestion 0 to QuitInterview 3.
 */
namespace Evsano.API.Enums
{
    public enum ShortcutExitToType : byte
    {
        CallingQuestion = 0,
        NextQuestion = 1,
        NextBlock = 2,
        QuitInterview = 3
    }
}
