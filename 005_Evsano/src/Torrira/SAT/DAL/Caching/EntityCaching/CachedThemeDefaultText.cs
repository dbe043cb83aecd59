/*
 * Copies the id, name, item, type fields and UseS2 flag of a theme default text into a cache-side
 * instance, with no cache or relations involved.
 */
using Evsano.API.Entities;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedThemeDefaultText : ThemeDefaultText
    {
        public CachedThemeDefaultText(IThemeDefaultText themeDefaultText)
        {
            Id = themeDefaultText.Id;
            Name = themeDefaultText.Name;
            Item = themeDefaultText.Item;
            Type = themeDefaultText.Type;
            TypeEnum = themeDefaultText.TypeEnum;
            UseS2 = themeDefaultText.UseS2;
        }
    }
}
