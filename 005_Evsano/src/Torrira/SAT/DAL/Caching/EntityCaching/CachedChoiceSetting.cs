/*
 * Copies a choice setting's fields and points Choice at the cached owner passed in.
 */
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedChoiceSetting: ChoiceSetting
    {
        public CachedChoiceSetting(IChoiceSetting _choiceSetting, CachedChoice _owner)
        {
            Id = _choiceSetting.Id;
            Version = _choiceSetting.Version;
            Name = _choiceSetting.Name;
            Value = _choiceSetting.Value;
            ChoiceId = _choiceSetting.ChoiceId;
            Choice = _owner;
        }
    }
}
