/*
 * Builds view settings for a library browser from its mode: the constructor picks the icon CSS
 * classes, the category button's inline style and, for question or theme modes, the categories to
 * list.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using System.Collections.Generic;

namespace A4Survey.Models
{
    public class MyLibraryModel
    {
        public MyLibraryModel(LibraryBrowserMode browserMode, IQuestionnaireContext context)
        {
            BrowserMode = browserMode;
            IconClass = BrowserMode == LibraryBrowserMode.Survey ? "icon sprite-folders-icons" : "icon sprite-editor-icons imgCategory";
            // Theme and Survey modes get a style that hides the category button; every other mode
            // gets an empty string.
            CategoryButtonDisplay = BrowserMode != LibraryBrowserMode.Theme && BrowserMode != LibraryBrowserMode.Survey ? string.Empty : "style='display: none;'";
            // Modes other than Question and Theme leave Categories null.
            switch (browserMode)
            {
                case LibraryBrowserMode.Question:
                    Categories = context.Categories.GetQuestionCategories();
                    break;
                case LibraryBrowserMode.Theme:
                    // Theme categories come from DataContext.Current rather than the passed
                    // context.
                    Categories = DataContext.Current.Theme.GetThemeCategoriesHavingThemes();
                    break;
            }
        }

        public LibraryBrowserMode BrowserMode { get; set; }
        public IEnumerable<ICategory> Categories { get; set; }
        public string IconClass { get; set; }
        public string CategoryButtonDisplay { get; set; }
    }
}
