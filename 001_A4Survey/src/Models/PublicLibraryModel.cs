/*
 * Prepares the public library browser for one mode. It picks the icon CSS and decides whether the
 * category button is hidden. Categories come from the public content context for questions and
 * themes, and from the public survey folders for surveys.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.Data;
using System.Collections.Generic;

namespace A4Survey.Models
{
	public class PublicLibraryModel
	{
		public PublicLibraryModel(LibraryBrowserMode browserMode)
		{
			BrowserMode = browserMode;

			IconClass = BrowserMode == LibraryBrowserMode.Survey ? "icon sprite-folders-icons" : "icon sprite-editor-icons imgCategory";
			// The value is an inline style attribute that hides the button in Theme and Survey
			// modes, and is empty in other modes.
			CategoryButtonDisplay = BrowserMode == LibraryBrowserMode.Theme || BrowserMode == LibraryBrowserMode.Survey ? "style='display: none;'" : string.Empty;

			var libraryContext = Torrira.SAT.BLL.ContextProvider.GetPublicContentContext();

			// A mode not listed here leaves Categories null.
			switch (BrowserMode)
			{
				case LibraryBrowserMode.Question:
					Categories = libraryContext.GetQuestionCategories();
					break;

				case LibraryBrowserMode.Theme:
					Categories = libraryContext.GetThemeCategories();
					break;

				case LibraryBrowserMode.Survey:
					Categories = DataContext.Current.Survey.GetPublicFolders();
					break;
			}
		}

		public LibraryBrowserMode BrowserMode { get; set; }

		public IEnumerable<ICategory> Categories { get; set; }

		/// <summary>
		/// The CSS class that determines the icon shown next to the category.
		/// </summary>
		public string IconClass { get; set; }

		public string CategoryButtonDisplay { get; set; }
	}
}
