/*
 * Builds a cache-side copy of a plain variable setting. It copies the value fields, keeps the
 * owning CachedVariable, and uses a cached setting definition taken from or added to the
 * questionnaire cache. Replacing the definition throws.
 */
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedVariableSetting : VariableSetting
    {
        private CachedVariable variable;
        private CachedVariableSettingDefitinion variableSettingDefinition;

        public CachedVariableSetting(BaseQuestionnaireCache _cache,CachedVariable _variable, IVariableSetting _variableSetting)
        {
            Id = _variableSetting.Id;
            Version = _variableSetting.Version;
            VariableId = _variableSetting.VariableId;
            variable = _variable;
            Value = _variableSetting.Value;
            variableSettingDefinition = LoadCachedVariableSettingDefinition(_cache, _variableSetting);
            // Set after the definition is resolved, so the stored id matches the definition object
            // this instance returns.
            VariableSettingDefinitionId = variableSettingDefinition.Id;
        }


        public override VariableSettingDefinition VariableSettingDefinition
        {
            get
            {
                return variableSettingDefinition;
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }

        private CachedVariableSettingDefitinion LoadCachedVariableSettingDefinition(BaseQuestionnaireCache _cache, IVariableSetting _variableSetting)
        {
            // Looks up by VariableSettingDefinitionId, and only on a miss caches the source's
            // VariableSettingDefinition object.
            CachedVariableSettingDefitinion variableDefinition = _cache.GetVariableSettingDefinitionById(_variableSetting.VariableSettingDefinitionId);
            if (variableDefinition == null)
            {
                variableDefinition = _cache.CacheVariableSettingDefinition(_variableSetting.VariableSettingDefinition);
            }
            return variableDefinition;
        }
    }
}
