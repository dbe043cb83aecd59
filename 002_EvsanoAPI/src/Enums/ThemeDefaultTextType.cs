/*
 * Formats of a theme's default text in a byte, numbered 0 to 3.
 */
namespace Evsano.API.Enums
{
    public enum ThemeDefaultTextType : byte
    {
        Text = 0,
        RichText = 1,
        Image = 2,
        Url = 3
    }
}
