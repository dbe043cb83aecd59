/*
 * Loads every theme default text once when constructed and serves them by id from an in-memory
 * dictionary.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using System.Collections.Generic;
using System.Linq;
using Torrira.Diagnostic;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class MetaDataCache
    {
        private Dictionary<int, CachedThemeDefaultText> themeDefaultTexts;

        public MetaDataCache(IUnitOfWork uow)
        {
            Logger.Trace("Initializing Survey Engine Questionnaires MetaDatas");

            Logger.Trace("Initializing Survey Engine Questionnaires MetaDatas : Default Theme Texts");
            // ToDictionary throws ArgumentException on a duplicate Id, which aborts construction;
            // texts stored after construction are not seen.
            themeDefaultTexts = uow.ThemeDefaultTexts.FindAll().ToArray().Select(o => new CachedThemeDefaultText(o)).ToDictionary(o => o.Id, o => o);

            Logger.Trace("Initialization of Survey Engine Questionnaires MetaDatas Completed");

        }

        public CachedThemeDefaultText GetThemeDefaultText(int themeDefaultTextId)
        {
            CachedThemeDefaultText themeDefaultText;
            // An unknown id leaves the out value null, so callers get null rather than an
            // exception.
            themeDefaultTexts.TryGetValue(themeDefaultTextId, out themeDefaultText);
            return themeDefaultText;
        }
    }
}
