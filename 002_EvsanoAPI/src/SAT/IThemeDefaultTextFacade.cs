using System.Collections.Generic;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Evsano.API.SAT
{
    /// <summary>
    /// IThemeDefaultText entity facade
    /// </summary>
    public interface IThemeDefaultTextFacade : IEntityFacade<IThemeDefaultText>
    {
        /// <summary>
        /// Gets all the ThemesDefaultText in the repository
        /// </summary>
        /// <returns></returns>
        IEnumerable<IThemeDefaultText> GetAll();

        /// <summary>
        /// Gets a ThemeDefaultText with the given item for its key
        /// </summary>
        /// <param name="_item"></param>
        /// <returns></returns>
        IThemeDefaultText GetByItem(ThemeDefaultTextItem _item);
    }
}
