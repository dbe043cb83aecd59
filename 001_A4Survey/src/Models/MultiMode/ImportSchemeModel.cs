/*
 * Extends the file import model with a required scheme name.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Models.MultiMode
{
	public class ImportSchemeModel : ImportFileModel
	{
		public ImportSchemeModel()
		{
		}

		[Required]
		public string Name { get; set; }
	}
}
