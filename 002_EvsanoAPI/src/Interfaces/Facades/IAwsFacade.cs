/*
 * Declares region queries: all region names and a default one.
 */
using System.Collections.Generic;

namespace Evsano.API.Interfaces.Facades
{
    public interface IAwsFacade
    {
        IEnumerable<string> GetRegions();

        string GetDefaultRegion();
    }
}
