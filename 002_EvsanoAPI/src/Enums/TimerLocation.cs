/*
 * Timer placements in a byte: Left 0, Center 1 and Right 2.
 */
namespace Evsano.API.Enums
{
    public enum TimerLocation : byte
    {
        Left = 0,
        Center = 1,
        Right = 2
    }
}
