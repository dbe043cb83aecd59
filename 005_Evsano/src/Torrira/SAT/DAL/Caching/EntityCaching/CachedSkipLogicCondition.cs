/*
 * Presents one skip-logic condition as a cache-side copy: the constructor copies the scalar fields
 * of a source condition and attaches the given parent skip logic. The evaluated variable is kept
 * only as an id and is resolved through the shared questionnaire cache whenever it is read.
 * Assigning that variable and asking for copies both throw, so instances stay read-only.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using System;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedSkipLogicCondition : ISkipLogicCondition
    {
        /// <summary>
        /// Shared questionnaire cache used to resolve VariableToEvaluateId on each read.
        /// </summary>
        private BaseQuestionnaireCache cache;

        public int Id { get; set; }
        public int Version { get; set; }
        public byte OperatorType { get; set; }
        public OperatorType Operator { get; set; }
        public string Value { get; set; }
        public int ShortcutId { get; set; }
        public int VariableToEvaluateId { get; set; }
        public ISkipLogic SkipLogic { get; set; }

        public CachedSkipLogicCondition(BaseQuestionnaireCache _cache, ISkipLogic _parent, ISkipLogicCondition _copy)
        {
            cache = _cache;
            Id = _copy.Id;
            Version = _copy.Version;
            OperatorType = _copy.OperatorType;
            Operator = _copy.Operator;
            Value = _copy.Value;
            ShortcutId = _copy.ShortcutId;
            SkipLogic = _parent;
            VariableToEvaluateId = _copy.VariableToEvaluateId;
        }

        public IVariable VariableToEvaluate
        {
            get
            {
                // No reference is stored, so each read goes through LoadCachedVariable, which
                // returns null for an id of zero or less and may load and cache the variable from
                // the database.
                return EntityCachingHelper.LoadCachedVariable(cache, VariableToEvaluateId);
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }

        public string VariableName
        {
            get
            {
                // Reads VariableToEvaluate twice, so the lookup runs twice; the result is null
                // when the id is unset or unknown.
                if (VariableToEvaluate == null)
                    return null;
                else
                    return VariableToEvaluate.Name;
            }
        }

        public IEntity CreateCopy()
        {
            throw new PropertyNotCachedException("CachedSkipLogicCondition.CreateCopy");
        }

        public IEntity CreateDeepCopy()
        {
            throw new PropertyNotCachedException("CachedSkipLogicCondition.CreateDeepCopy");
        }
    }
}
