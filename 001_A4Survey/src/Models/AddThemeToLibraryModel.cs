/*
 * Holds the categories offered when adding a theme to a library, with the first category
 * preselected as the default.
 */
using Evsano.API.Library;
using System.Collections.Generic;
using System.Linq;

namespace A4Survey.Models
{
	public class AddThemeToLibraryModel
	{
		public IEnumerable<CategoryDTO> Categories { get; set; }

		public int DefaultCategoryId { get; set; }
		public string DefaultCategoryName { get; set; }

		public int ThemeId { get; set; }
		public bool UseS2 { get; set; }

		public AddThemeToLibraryModel(int clientId, int themeId, bool useS2, IEnumerable<CategoryDTO> categories)
		{
			this.Categories = categories;
			// The first category becomes the default, so an empty categories sequence makes
			// First() throw InvalidOperationException.
			this.DefaultCategoryId = this.Categories.First().Id;
			this.DefaultCategoryName = this.Categories.First().Name;
			this.ThemeId = themeId;
			this.UseS2 = useS2;
		}
	}
}
