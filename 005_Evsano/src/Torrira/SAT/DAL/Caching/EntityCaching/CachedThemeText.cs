/*
 * Copies a theme text and links it to the cached theme. ThemeId comes from the owner, not from the
 * source.
 */
using System;
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;


namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedThemeText : ThemeText
    {

        public CachedThemeText(BaseQuestionnaireCache cache,IThemeText themeText, CachedTheme owner)
        {
            Id = themeText.Id;
            Version = themeText.Version;
            ThemeId = owner.Id;
            Theme = owner;
            Language = themeText.Language;
            ThemeDefaultTextId = themeText.ThemeDefaultTextId;
            Text = themeText.Text;

            // The default text is resolved from cache metadata only when metadata is present.
            // Otherwise ThemeDefaultText keeps its default, and only ThemeDefaultTextId is set.
            if (cache.MetaData != null)
            {
                ThemeDefaultText = cache.MetaData.GetThemeDefaultText(themeText.ThemeDefaultTextId);
            }
        }


        public override Theme Theme { get; set; }
    }
}
