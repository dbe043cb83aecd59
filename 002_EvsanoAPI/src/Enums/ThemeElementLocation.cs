/*
 * Placements in a byte: None is 0, then TopLeft to BottomRight take 1 to 6.
 */
namespace Evsano.API.Enums
{
    public enum ThemeElementLocation : byte
    {
        None = 0,
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomCenter = 5,
        BottomRight = 6
    }
}
