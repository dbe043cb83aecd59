/*
 * Builds a cache-side copy of a translatable variable setting. Its scalar fields are copied, the
 * owning CachedVariable is kept directly, and the setting definition is taken from the shared
 * cache or added to it. Both navigation setters throw.
 */
using System.Xml.Serialization;
using Evsano.API.SAT;
using Torrira.SAT.DAL.Entities;
using System;
using Torrira.SAT.DAL.Repositories;
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedTranslatableVariableSetting : TranslatableVariableSetting
    {
        private CachedVariable variable;
        private CachedVariableSettingDefitinion variableSettingDefinition;

        /// <summary>
        /// Leaves the variable and definition fields null, so both getters return null for an
        /// instance built this way.
        /// </summary>
        public CachedTranslatableVariableSetting()
        {
        }

        public CachedTranslatableVariableSetting(BaseQuestionnaireCache _cache, CachedVariable _variable, ITranslatableVariableSetting _variableSetting)
        {
            Id = _variableSetting.Id;
            Version = _variableSetting.Version;
            VariableId = _variableSetting.VariableId;
            variable = _variable;
            Language = _variableSetting.Language;
            Text = _variableSetting.Text;
            variableSettingDefinition = LoadCachedVariableSettingDefinition(_cache, _variableSetting);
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

        public override Variable Variable
        {
            get
            {
                return this.variable;
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }

        /// <summary>
        /// Looks up the definition by the id on the source's VariableSettingDefinition object,
        /// which therefore must be non-null. On a miss that same object is handed to
        /// CacheVariableSettingDefinition and its result is returned.
        /// </summary>
        private CachedVariableSettingDefitinion LoadCachedVariableSettingDefinition(BaseQuestionnaireCache _cache,ITranslatableVariableSetting _variableSetting)
        {
            CachedVariableSettingDefitinion variableDefinition = _cache.GetVariableSettingDefinitionById(_variableSetting.VariableSettingDefinition.Id);
            if (variableDefinition == null)
            {
                variableDefinition = _cache.CacheVariableSettingDefinition(_variableSetting.VariableSettingDefinition);
            }
            return variableDefinition;
        }

    }
}
