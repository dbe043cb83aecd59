/*
 * Declares a theme category holding its themes, the other side of ITheme.ThemeCategory.
 */
namespace Evsano.API.Entities
{
    using System.Collections.Generic;

    public interface IThemeCategory : ICategory, IEntity
    {
        IEnumerable<ITheme> Themes { get; set; }
    }
}
