/*
 * Language selector styles in a byte: Dropdown 1 and Hyperlink 2, with 0 naming none.
 */
namespace Evsano.API.Enums
{
	public enum ThemeLanguageSelectorType : byte
	{
		Dropdown = 1,
		Hyperlink = 2
	}
}
