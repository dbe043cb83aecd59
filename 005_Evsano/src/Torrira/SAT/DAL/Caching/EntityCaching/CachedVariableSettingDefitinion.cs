/*
 * Copies the id, name, translatable flag and type of a variable setting definition into a
 * cache-side instance used by cached settings.
 */
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedVariableSettingDefitinion : VariableSettingDefinition
    {
        public CachedVariableSettingDefitinion(BaseQuestionnaireCache _cache, IVariableSettingDefinition _variableSettingDefinition)
        {
            Id = _variableSettingDefinition.Id;
            Name = _variableSettingDefinition.Name;
            Translatable = _variableSettingDefinition.Translatable;
            Type = _variableSettingDefinition.Type;
        }
    }
}
