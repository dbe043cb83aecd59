/*
 * Bit flags in a byte, where Both is Top | Bottom (1 + 2 = 3).
 */
using System;

namespace Evsano.API.Enums
{
	[Flags]
	public enum ThemeElementDisplayPosition : byte
	{
		None = 0,
		Top = 1,
		Bottom = 2,
		Both = 3,
		Left = 4,
		Right = 8
	}
}
