using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Enums;
using Evsano.API.Services;
using Evsano.API.SAT;
using Evsano.API.Entities;
using Newtonsoft.Json;
using Evsano.API.Exceptions;
using Evsano.API.DTO;
using Evsano.API.Library;
using Resources;
using Evsano.API.DTO.Themes.V2;
using Evsano.API.Themes;
using Torrira.SAT.DAL.Entities;
using Evsano.Data.DataGrid;

namespace Evsano.Data.Facades.Questionnaire
{
    /// <summary>
    /// Represents the facade for the themes
    /// </summary>
    public class ThemeFacade : DataContextFacade, IThemeFacade
    {
        const string DefaultCategory = "Default Themes";

        private IUnitOfWork UnitOfWork { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThemeFacade" /> class
        /// </summary>
        /// <param name="context">The context</param>
        public ThemeFacade(DataContext context, IUnitOfWork unitOfWork)
            : base(context)
        {
            UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Gets the theme
        /// </summary>
        /// <param name="id">The id</param>
        /// <returns>The <see cref="ITheme"/></returns>
        public ITheme GetTheme(int id)
        {
            var theme = UnitOfWork.Themes.FindById(id);

            return theme;
        }

        /// <summary>
        /// Tests if a theme with the given name already exists.
        /// </summary>
        /// <param name="name">Theme name</param>
        /// <returns>True if exists, false if not</returns>
        public bool HasTheme(string name)
        {
            return UnitOfWork.Themes.GetQueryable().Any(t => t.Name == name);
        }

        /// <summary>
        /// Updates theme's properties.
        /// </summary>
        /// <param name="categoryId">Category Id</param>
        /// <param name="name">Name</param>
        /// <param name="themeId">Theme Id</param>
        public void UpdateThemeProperties(int categoryId, string name, int themeId)
        {
            ITheme theme = GetTheme(themeId);
            ThemeCategory category = UnitOfWork.Categories.OfType<ThemeCategory>().FirstOrDefault(f => f.Id == categoryId);
            if ((theme != null) && (category != null))
            {
                // Moving a theme into the default category is silently ignored, and so is the
                // rename. A missing theme or category is ignored as well.
                if (category.Name != DefaultCategory)
                {
                    theme.Name = name;
                    theme.ThemeCategoryId = categoryId;
                    theme.ThemeCategory = category;
                    UnitOfWork.SaveChanges();
                }
            }
        }


        /// <summary>
        /// Returns theme categories (excluding default)
        /// </summary>
        /// <returns></returns>
        public IQueryable<CategoryDTO> GetCategories(bool includeDefault = false)
        {
            // The default category is left out unless includeDefault is true, and the results are
            // always ordered by name.
            return UnitOfWork.Categories.OfType<ThemeCategory>().Where(c => includeDefault || c.Name != DefaultCategory).OrderBy(c => c.Name).Select(c => new CategoryDTO()
            {
                Id = c.Id,
                ContextId = c.ContextId,
                Name = c.Name
            });
        }

        /// <summary>
        /// Creates a category if it does not already exist.
        /// </summary>
        /// <param name="name">Category name</param>
        /// <returns>The created category</returns>
        public CategoryDTO GetOrCreateCategory(string name)
        {
            // This match ignores case, so "Blue" returns an existing "blue" category instead of
            // creating a new one. CreateCategory and UpdateCategoryName compare names exactly.
            var category = UnitOfWork.Categories.OfType<ThemeCategory>().FirstOrDefault(c => c.Name.ToLower() == name.ToLower());
            if (category == null)
            {
                category = new ThemeCategory()
                {
                    Name = name
                };
                UnitOfWork.Categories.Add(category);
                UnitOfWork.SaveChanges();
            }
            return new CategoryDTO()
            {
                Id = category.Id,
                ContextId = category.ContextId,
                Name = category.Name
            };
        }

        /// <summary>
        /// Creates a theme category.
        /// </summary>
        /// <param name="name">Theme category name</param>
        public void CreateCategory(string name)
        {
            // The name check and the insert are separate round trips, so the check alone cannot
            // stop two concurrent creates with the same name.
            if (UnitOfWork.Categories.OfType<ThemeCategory>().Any(c => c.Name == name))
            {
                throw new ItemAlreadyExistsException();
            }

            UnitOfWork.Categories.Add(new ThemeCategory()
            {
                Name = name
            });
            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Deletes multiple theme categories.
        /// </summary>
        /// <param name="categoryIds">Ids of Categories</param>
        public void DeleteCategories(int[] categoryIds)
        {
            // Each category is saved on its own, so a failure partway through leaves the earlier
            // deletions already committed.
            foreach (var categoryId in categoryIds)
            {
                DeleteCategory(categoryId);
            }
        }

        /// <summary>
        /// Deletes a theme category.
        /// </summary>
        /// <param name="categoryId">Id of category</param>
        public void DeleteCategory(int categoryId)
        {
            ThemeCategory category = UnitOfWork.Categories.OfType<ThemeCategory>().FirstOrDefault(f => f.Id == categoryId);
            if (category != null)
            {
                // The default category can never be deleted or renamed; the request is ignored
                // without any error.
                if (category.Name != DefaultCategory)
                {
                    UnitOfWork.Categories.Remove(category);
                    UnitOfWork.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Updates the theme category name.
        /// </summary>
        /// <param name="categoryId">Category Id</param>
        /// <param name="name">Name</param>
        public void UpdateCategoryName(int categoryId, string name)
        {
            var category = UnitOfWork.Categories.OfType<ThemeCategory>().FirstOrDefault(f => f.Id == categoryId);
            if (category != null)
            {
                if (category.Name != DefaultCategory)
                {
                    // The category itself is excluded from the duplicate check, so saving it under
                    // its current name does not throw.
                    if (UnitOfWork.Categories.OfType<ThemeCategory>().Any(c => c.Id != categoryId && c.Name == name))
                    {
                        throw new ItemAlreadyExistsException();
                    }

                    category.Name = name;
                    UnitOfWork.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Updates the themes' category.
        /// </summary>
        /// <param name="themeIds">Ids of Themes</param>
        /// <param name="categoryId">Id of category</param>
        public void UpdateThemesCategory(int[] themeIds, int categoryId)
        {
            foreach (var themeId in themeIds)
            {
                UpdateThemeCategory(themeId, categoryId);
            }
        }

        /// <summary>
        /// Updates the theme's category.
        /// </summary>
        /// <param name="themeId">Id of Theme</param>
        /// <param name="categoryId">Id of category</param>
        public void UpdateThemeCategory(int themeId, int categoryId)
        {
            ITheme theme = GetTheme(themeId);
            ThemeCategory category = UnitOfWork.Categories.OfType<ThemeCategory>().FirstOrDefault(f => f.Id == categoryId);
            if ((theme != null) && (category != null))
            {
                if (category.Name != DefaultCategory)
                {
                    theme.ThemeCategoryId = categoryId;
                    theme.ThemeCategory = category;
                    UnitOfWork.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Deletes multiple themes from library.
        /// </summary>
        /// <param name="itemIds">Ids of Themes</param>
        public void DeleteLibraryThemes(int[] itemIds)
        {
            foreach (var themeId in itemIds)
            {
                DeleteLibraryTheme(themeId);
            }
            // DeleteLibraryTheme only marks themes for removal, and this single save commits all
            // of them together.
            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Deletes a theme from library.
        /// </summary>
        /// <param name="themeId">Id of Theme</param>
        void DeleteLibraryTheme(int themeId)
        {
            // Ids that do not belong to a library theme are skipped. Themes with no category can
            // be deleted, but themes in the default category are kept.
            ILibraryTheme theme = GetTheme(themeId) as ILibraryTheme;
            if (theme != null)
            {
                if ((theme.ThemeCategory == null) || (theme.ThemeCategory.Name != DefaultCategory))
                {
                    UnitOfWork.Themes.Remove(theme);
                }
            }
        }

        /// <summary>
        /// Gets a list of the library themes in the system.
        /// </summary>
        /// <returns>Queryable DTOs</returns>
        public IEnumerable<LibraryThemeDTO> GetLibraryThemes(bool useS2, int? categoryId = null)
        {
            return UnitOfWork.Themes.OfType<LibraryTheme>()
                .Where(t => t.UseS2 == useS2 && (categoryId == null || t.ThemeCategoryId == categoryId))
                .Select(t => new LibraryThemeDTO()
                {
                    Id = t.Id,
                    Name = t.Name,
                    CategoryId = t.ThemeCategoryId ?? 0,
                    Category = t.ThemeCategory.Name,
                    ClientId = t.ContextId
                }).ToArray();
        }

        public DataTableResultDTO<LibraryThemeDTO> GetLibraryThemes(DataTableParamsDTO tableParams)
        {
            // When the useS2 quick filter is absent, library themes of both kinds are listed.
            bool? useS2 = DataTableHelper.GetQuickFilterParam<bool?>(tableParams, "useS2");

            var query = UnitOfWork.Themes.OfType<LibraryTheme>()
                .Where(t => !useS2.HasValue || t.UseS2 == useS2)
                .Select(t => new LibraryThemeDTO()
                {
                    Id = t.Id,
                    Name = t.Name,
                    ClientId = t.ContextId,
                    UseS2 = t.UseS2,
                    Category = t.ThemeCategory != null ? t.ThemeCategory.Name : null,
                    CategoryId = t.ThemeCategory != null ? t.ThemeCategory.Id : 0,
                    ThumbnailUrl = ""
                });

            // Sorting, paging and filtering are delegated to DataTableHelper, with "Id" given as
            // the key column.
            return DataTableHelper.GetDataTableResult(tableParams, query, false, "Id", true);
        }

        /// <summary>
        /// Gets a list of the theme categories in the system containing themes for the current user.
        /// </summary>
        /// <returns>Queryable DTOs</returns>
        public System.Collections.Generic.IEnumerable<ICategory> GetThemeCategoriesHavingThemes()
        {
            // Only categories that hold at least one theme are returned, ordered by name.
            return UnitOfWork.Categories.OfType<ThemeCategory>()
                .Where(x => x.Themes.Count() > 0)
                .OrderBy(category => category.Name).ToArray();
        }

        public ILibraryTheme AddThemeToLibrary(int themeId, string name, int? categoryId, bool useS2, int userId)
        {
            var theme = GetTheme(themeId);
            return AddThemeToLibrary(theme, name, categoryId, useS2, userId);
        }

        /// <summary>
        /// Adds the theme to the library.
        /// </summary>
        /// <param name="theme">Theme</param>
        /// <param name="name">Name</param>
        /// <param name="categoryId">Category Id</param>
        /// <param name="useS2">UseS2</param>
        /// <returns>The added theme</returns>
        public ILibraryTheme AddThemeToLibrary(ITheme theme, string name, int? categoryId, bool useS2, int userId)
        {
            // A library theme with the same name is replaced and never duplicated. The removal and
            // the add are saved together in one SaveChanges.
            ILibraryTheme libraryTheme = UnitOfWork.Themes.OfType<LibraryTheme>().FirstOrDefault(t => t.Name == name);
            if (libraryTheme != null)
            {
                UnitOfWork.Themes.Remove(libraryTheme);
            }

            libraryTheme = theme.ToLibraryTheme();

            // The new library theme is stamped with the facade's ClientId rather than the context
            // of the source theme.
            libraryTheme.ContextId = ClientId;
            libraryTheme.Name = name;
            libraryTheme.ThemeCategoryId = categoryId;
            libraryTheme.UseS2 = useS2;
            libraryTheme.CreatedBy = userId;
            libraryTheme.CreationDate = DateTime.UtcNow;

            UnitOfWork.Themes.Add(libraryTheme);

            UnitOfWork.SaveChanges();

            return libraryTheme;
        }

        /// <summary>
        /// Copies a theme.
        /// </summary>
        /// <param name="sourceId">Source Theme Id</param>
        /// <param name="destinationId">Destination Theme Id</param>
        /// <param name="language">Language</param>
        public void CopyTheme(int sourceId, int destinationId, string language, int userId)
        {
            var source = UnitOfWork.Themes.FindById(sourceId);
            if (source != null)
            {
                // Texts and element properties are removed back to front because each Remove can
                // shrink the collection being indexed. A missing destination id throws here.
                var destination = UnitOfWork.Themes.FindById(destinationId);
                // Remove text and element properties of the destination
                for (int i = destination.ThemeTexts.Count() - 1; i >= 0; i--)
                {
                    UnitOfWork.LocalizableTexts.Remove(destination.ThemeTexts.ElementAt(i));
                }
                for (int i = destination.ThemeElementProperties.Count() - 1; i >= 0; i--)
                {
                    UnitOfWork.ThemeElementProperties.Remove(destination.ThemeElementProperties.ElementAt(i));
                }
                // Copy the source values to the destination
                destination.CopyFromTheme(source, destination.Questionnaire?.Languages, language);
                destination.Name = source.Name;
                
                destination.LastModificationDate = DateTime.UtcNow;
                destination.LastModifiedBy = userId;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Gets a collection with all the theme default texts.
        /// </summary>
        /// <param name="useS2"></param>
        /// <returns>Collection of <see cref="IThemeDefaultText"/> items</returns>
        public IEnumerable<IThemeDefaultText> GetThemeDefaultTexts(bool useS2)
        {
            // The result is materialized with ToArray so callers can enumerate it more than once
            // without querying again.
            return UnitOfWork.ThemeDefaultTexts.FindWhere(t => t.UseS2 == useS2).ToArray();
        }

        /// <summary>
        /// Gets the default text given its theme item type.
        /// </summary>
        /// <param name="item">Theme item</param>
        /// <param name="useS2">Is this for S2 theme</param>
        /// <returns>The text.</returns>
        public IThemeDefaultText GetDefaultTextByItem(ThemeDefaultTextItem item, bool useS2 = false)
        {
            return UnitOfWork.ThemeDefaultTexts.FindWhere(x => x.UseS2 == useS2 && x.Item == (byte)item).FirstOrDefault();
        }

        /// <summary>
        /// Check if the theme is used with S2
        /// </summary>
        /// <param name="theme">Theme</param>
        /// <returns>True if the theme is used for S2</returns>
        public bool IsS2Theme(ITheme theme)
        {
            // Library themes carry their own UseS2 flag, while other themes take it from their
            // questionnaire's questionnaire. A null theme, or a missing link anywhere in that
            // chain, yields false.
            return (theme is ILibraryTheme ? (theme as ILibraryTheme)?.UseS2 : theme?.Questionnaire?.Questionnaire?.UseS2) ?? false;
        }

        /// <summary>
        /// Gets the texts for a given theme.
        /// </summary>
        /// <param name="theme">Theme to get the texts from.</param>
        /// <returns>Dictionary of the texts.</returns>
        private IDictionary<string, IDictionary<string, string>> GetThemeTexts(ITheme theme, bool useS2)
        {
            var defaultTexts = DataContext.Current.Theme.GetThemeDefaultTexts(useS2);

            // Languages come from the questionnaire when the theme belongs to one; a theme with no
            // questionnaire falls back to the distinct languages already present in its stored
            // texts.
            var themeLanguages = theme.Questionnaire != null ?
                theme.Questionnaire.Languages.Select(l => l.Language) :
                theme.ThemeTexts.Select(t => t.Language).Distinct();

            return defaultTexts.ToDictionary(g => g.Name, g =>
            {
                // Texts translations
                var themeLanguageTexts = theme.ThemeTexts.Where(t => t.ThemeDefaultTextId == g.Id);
                // When no stored translation exists for this default text, one entry per theme
                // language is built from the resource string "TranslateTheme_{Name}Text" in that
                // culture. For a text named "Title" and languages "en" and "fr", that gives two
                // lookups of "TranslateTheme_TitleText". Once any stored translation exists,
                // resources are not consulted for that text at all.
                var texts = themeLanguageTexts.Count() == 0 ?
                    themeLanguages.ToDictionary(l => l, l => Types.ResourceManager.GetString(string.Format("TranslateTheme_{0}Text", g.Name), new System.Globalization.CultureInfo(l, false))).Compact() :
                    themeLanguageTexts.ToDictionary(l => l.Language, l => l.Text).Compact();

                // A default text that ends up with no entries maps to null, and the outer Compact
                // drops it, so the editor only receives names that carry at least one text.
                if (texts.Count <= 0)
                {
                    return null;
                }

                return texts;
            }).Compact();
        }

        /// <summary>
        /// Gets a Theme suitable for manipulation in the theme editor
        /// </summary>
        /// <param name="themeId">Theme's Id</param>
        /// <returns><see cref="ThemeDTO"/></returns>
        public ThemeDTO GetThemeForEditor(int themeId)
        {
            // The lookup uses the same Version 0 rule as UpdateTheme. When no theme matches, theme
            // is null and the next line throws a null reference exception.
            var theme = UnitOfWork.Themes.GetQueryable().FirstOrDefault(t => t.Version == 0 && t.Id == themeId);
            // Blank or whitespace-only settings are returned as null rather than as an empty
            // dictionary.
            IDictionary<string, object> themeSettings = string.IsNullOrWhiteSpace(theme.SettingsJSON) ? null : JsonConvert.DeserializeObject<IDictionary<string, object>>(theme.SettingsJSON);
            return new ThemeDTO()
            {
                Id = themeId,
                Name = theme.Name,
                Settings = themeSettings,
                TranslatedTexts = GetThemeTexts(theme, true)
            };
        }

        /// <summary>
        /// Updates a theme.
        /// </summary>
        /// <param name="theme">Theme to be updated.</param>
        /// <param name="themeId">Theme's Id</param>
        public void UpdateTheme(int themeId, ThemeDTO theme, int userId)
        {
            // Only themes with Version 0 can be edited. Any other version, or an unknown id, makes
            // this method do nothing.
            var oTheme = UnitOfWork.Themes.GetQueryable().FirstOrDefault(t => t.Version == 0 && t.Id == themeId);
            if (oTheme != null)
            {
                // A theme without a category can be edited, but a theme in the built-in default
                // category is never changed.
                if ((oTheme.ThemeCategory == null) || (oTheme.ThemeCategory.Name != DefaultCategory))
                {
                    oTheme.SettingsJSON = JsonConvert.SerializeObject(theme.Settings);
                    oTheme.LastModifiedBy = userId;
                    oTheme.LastModificationDate = DateTime.UtcNow;

                    // The editor only works with the S2 default texts, so any stored text whose
                    // default text is absent from the submitted dictionary is removed. Submitting
                    // an empty TranslatedTexts therefore clears every S2 text of the theme.
                    foreach (var defaultText in DataContext.Current.Theme.GetThemeDefaultTexts(true))
                    {
                        if (theme.TranslatedTexts.ContainsKey(defaultText.Name))
                        {
                            // Each pair is a language key mapped to its text, and it is written
                            // through SetThemeText for that default text.
                            foreach (KeyValuePair<string, string> ele in theme.TranslatedTexts[defaultText.Name])
                            {
                                oTheme.SetThemeText(defaultText, ele.Key, ele.Value);
                            }
                        }
                        else
                        {
                            foreach (var text in oTheme.ThemeTexts.Where(x => x.ThemeDefaultTextId == defaultText.Id).ToArray())
                            {
                                UnitOfWork.LocalizableTexts.Remove(text);
                            }
                        }
                    }
                    UnitOfWork.SaveChanges();
                }
            }
        }
    }
}
