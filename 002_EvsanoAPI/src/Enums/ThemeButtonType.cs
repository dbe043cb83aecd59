/*
 * Button styles in a byte, numbered 0 to 6; None is 0 although it is declared late.
 */
namespace Evsano.API.Enums
{
	public enum ThemeButtonType : byte
	{
		Button = 1,
		Image = 2,
		StyleWithImageForSelection = 3,
		Custom = 4,
		Regular = 5,
		None = 0,
		Standard = 6
	}
}
