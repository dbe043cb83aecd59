/*
 * Tallies rows from a theme import: ignored rows plus imported and invalid counts for theme
 * properties, element properties and text. Totals and IsEmpty are computed from these counters,
 * e.g. 3, 2 and 1 imported give TotalImportedRows 6, and partial results can be combined with +.
 */
using System.Data.SqlClient;
using Evsano.Data;
using Evsano.API.Client.DTO;
using Evsano.API.Enums;
using Torrira.Diagnostic;

namespace Torrira.SAT.BLL.DataServices
{
	public struct ThemeDataServiceResult
	{
		public int IgnoredRows { get; set; }
		public int ImportedThemeProperties { get; set; }
		public int InvalidThemeProperties { get; set; }
		public int ImportedThemeElementProperties { get; set; }
		public int InvalidThemeElementProperties { get; set; }
		public int ImportedThemeText { get; set; }
		public int InvalidThemeText { get; set; }
		public int TotalImportedRows => ImportedThemeProperties + ImportedThemeElementProperties + ImportedThemeText;
		public int TotalInvalidRows => InvalidThemeProperties + InvalidThemeElementProperties + InvalidThemeText;
		/// <summary>
		/// True only when nothing was ignored, imported or rejected.
		/// </summary>
		public bool IsEmpty => IgnoredRows == 0 && TotalImportedRows == 0 && TotalInvalidRows == 0;

		/// <summary>
		/// Because this is a struct, r1 arrives as a copy, so adding into it and returning it
		/// leaves both operands unchanged; each counter is summed field by field.
		/// </summary>
		public static ThemeDataServiceResult operator +(ThemeDataServiceResult r1, ThemeDataServiceResult r2)
		{
			r1.IgnoredRows += r2.IgnoredRows;

			r1.ImportedThemeProperties += r2.ImportedThemeProperties;
			r1.ImportedThemeElementProperties += r2.ImportedThemeElementProperties;
			r1.ImportedThemeText += r2.ImportedThemeText;

			r1.InvalidThemeProperties += r2.InvalidThemeProperties;
			r1.InvalidThemeElementProperties += r2.InvalidThemeElementProperties;
			r1.InvalidThemeText += r2.InvalidThemeText;

			return r1;
		}
	}
}
