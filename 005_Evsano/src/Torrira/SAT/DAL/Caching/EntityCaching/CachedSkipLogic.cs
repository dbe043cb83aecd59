/*
 * Snapshots a skip logic rule so that one object can serve as variable, choice, question setting
 * and choice display logic. The constructor copies the id, version, syntax and types, and wraps
 * each condition in a CachedSkipLogicCondition owned by this instance. The three-argument
 * constructor also records a question id. Variable, Choice and Question throw
 * NotSupportedException on both get and set.
 */
using System;
using System.Collections.Generic;
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedSkipLogic : SkipLogic, IVariableSkipLogic, IChoiceSkipLogic, IQuestionSettingSkipLogic, IChoiceDisplayLogic
    {
        private List<CachedSkipLogicCondition> conditions;
        private Int32 questionId;

        public CachedSkipLogic(BaseQuestionnaireCache _cache, ISkipLogic _skipLogic)
        {
            Id = _skipLogic.Id;
            Version = _skipLogic.Version;
            Syntax = _skipLogic.Syntax;
            ConditionType = _skipLogic.ConditionType;
            SyntaxType = _skipLogic.SyntaxType;

            conditions = new List<CachedSkipLogicCondition>();
            foreach (ISkipLogicCondition c in _skipLogic.SkipLogicConditions)
            {
                // Conditions are built in source order, each with this instance as its parent.
                conditions.Add(new CachedSkipLogicCondition(_cache, this, c));
            }
        }
        /// <summary>
        /// Runs the two-argument constructor first and then sets questionId. An instance built with
        /// the two-argument constructor alone returns the default 0 from QuestionId.
        /// </summary>
        public CachedSkipLogic(BaseQuestionnaireCache _cache, ISkipLogic _skipLogic, int _questionId)
            : this(_cache, _skipLogic)
        {
            questionId = _questionId;
        }

        IEnumerable<ISkipLogicCondition> ISkipLogic.SkipLogicConditions
        {
            get { return conditions; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        public int QuestionId
        {
            get { return questionId; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        /// <summary>
        /// These navigation properties throw on both get and set, so code that reaches them through
        /// any of the implemented interfaces gets NotSupportedException.
        /// </summary>
        public IVariable Variable
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public IChoice Choice
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public IQuestion Question
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }
    }
}
