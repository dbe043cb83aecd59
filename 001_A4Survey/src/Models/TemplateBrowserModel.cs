/*
 * Builds the template browser's data. Categories are passed through as given, and each theme
 * becomes an item with a thumbnail. Themes come from the session user's recent templates or, when
 * there are none, from the public library's themes. Each theme is tagged My Library when its
 * client id is 0 or the session's client, and Public Library otherwise. It is kept only when a
 * theme lookup finds it.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using A4Survey.StateManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.SAT.BLL;
using Evsano.API.Themes;
using A4Survey.Helpers;

namespace A4Survey.Models 
{   
    public class TemplateBrowserModel
    {
        public TemplateBrowserModel(IEnumerable<ICategory> categories, IEnumerable<ICategory> publicCategories, string language)
        {
            // Lazy defers creating the public content context until .Value is first read, which
            // happens only on the fallback or the public lookup below.
            var publicContext = new Lazy<IQuestionnairePublicContentContext>(() => ContextProvider.GetPublicContentContext());
            // One timestamp is shared by every thumbnail built here.
            var timeStamp = DateTime.Now.Ticks.ToString();

            //LS-17449: Implement object for the Template Browser 
            Categories = categories;
            PublicCategories = publicCategories;
            IEnumerable<LibraryThemeDTO> userThemes = DataContext.Current.User.GetUserRecentTemplates(A4Survey.StateManagement.Context.Current.Session.User.Id);
            if (userThemes.Count() == 0)
            {
                userThemes = publicContext.Value.GetThemesIdAndName(null);
            }
            Items = new List<BrowserLibraryItemDTO>();
            foreach (var item in userThemes)
            {
                ThemePreviewZoneSource source;
                if (item.ClientId == 0 || item.ClientId == A4Survey.StateManagement.Context.Current.Session.ClientId)
                    source = ThemePreviewZoneSource.MyLibrary;
                else
                    source = ThemePreviewZoneSource.PublicLibrary;
                // A My Library theme is kept when the client's themes contain it. Failing that, or
                // for a public theme, the public library lookup decides.
                if ((source == ThemePreviewZoneSource.MyLibrary && DataContext.Current.Theme.GetTheme(item.Id) != null) || publicContext.Value.GetThemeById(item.Id) != null)
                {

                    // The public-library flag tells the thumbnail helper which library the theme
                    // comes from.
                    string thumbnail = A4Survey.Helpers.LookAndFeelHelpers.CreateThumbnail(A4Survey.StateManagement.Context.Current.Session.ClientId, item.Id, 0, source == ThemePreviewZoneSource.PublicLibrary, language, timeStamp,false);

                    BrowserLibraryItemDTO ithemes = new BrowserLibraryItemDTO
                    {
                        Name = item.Name,
                        ThemeId = item.Id,
                        ThemeSource = source.ToString(),
                        ThumbnailUrl = thumbnail
                    };
                    
                    Items.Add(ithemes);
                }
            }    
        }

        public IEnumerable<ICategory> Categories { get; set; }
        public IEnumerable<ICategory> PublicCategories{ get; set; }
        public List<BrowserLibraryItemDTO> Items { get; set; }
    }
}
