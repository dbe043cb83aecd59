/*
 * Copies one theme element property into a cache-side instance owned by a cached theme.
 */
using Evsano.API.Entities;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedThemeElementProperty : ThemeElementProperty
    {
        public CachedThemeElementProperty(IThemeElementProperty elementProperty, CachedTheme owner)
        {
            Id = elementProperty.Id;
            Version = elementProperty.Version;
            // ThemeId and Theme come from the owner, not the source, so the child points at the
            // cached theme.
            ThemeId = owner.Id;
            Theme = owner;
            ThemeElementType = elementProperty.ThemeElementType;
            Name = elementProperty.Name;
            Value = elementProperty.Value;
        }

        public override Theme Theme
        {
            get;
            set;  
        }
    }
}
