/*
 * Declares the contract for questionnaire themes: saving them into a library under a name and
 * optional category, managing categories, listing library themes plainly or as paged table
 * results, and editing or copying themes. Many members take a useS2 flag choosing between two
 * theme variants.
 */
using Evsano.API.DTO.Themes.V2;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Library;
using Evsano.API.DTO;
using Evsano.API.Themes;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.Data.Facades.Questionnaire
{
    public interface IThemeFacade
    {
        /// <summary>
        /// Both overloads return the library entry; one takes a stored theme's id, the other a
        /// theme object, plus the acting user's id.
        /// </summary>
        ILibraryTheme AddThemeToLibrary(int themeId, string name, int? categoryId, bool useS2, int userId);
        ILibraryTheme AddThemeToLibrary(ITheme theme, string name, int? categoryId, bool useS2, int userId);
        CategoryDTO GetOrCreateCategory(string name);
        void CreateCategory(string name);
        void DeleteCategories(int[] categoryIds);
        void DeleteCategory(int categoryId);
        void DeleteLibraryThemes(int[] itemIds);
        IQueryable<CategoryDTO> GetCategories(bool includeDefault = false);
        IEnumerable<LibraryThemeDTO> GetLibraryThemes(bool useS2, int? categoryId = null);
        DataTableResultDTO<LibraryThemeDTO> GetLibraryThemes(DataTableParamsDTO tableParams);
        ITheme GetTheme(int id);
        bool HasTheme(string name);
        IEnumerable<ICategory> GetThemeCategoriesHavingThemes();
        void UpdateCategoryName(int categoryId, string name);
        void UpdateThemeCategory(int themeId, int categoryId);
        void UpdateThemeProperties(int categoryId, string name, int themeId);
        void UpdateThemesCategory(int[] themeIds, int categoryId);
        bool IsS2Theme(ITheme theme);
        IEnumerable<IThemeDefaultText> GetThemeDefaultTexts(bool useS2);
        IThemeDefaultText GetDefaultTextByItem(ThemeDefaultTextItem item, bool useS2 = false);

        /// <summary>
        /// Editor round trip: read a theme as a DTO, then write it back by id for a user.
        /// </summary>
        ThemeDTO GetThemeForEditor(int themeId);
        void UpdateTheme(int themeId, ThemeDTO theme, int userId);

        void CopyTheme(int sourceId, int destinationId, string language, int userId);
    }
}
