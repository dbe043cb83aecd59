/*
 * Resolves blocks, variables and questions by id through the questionnaire cache, loading and
 * caching them from the database on a miss. Each method follows the same steps: reject a missing
 * or non-positive id, check the cache, take an exclusive unit of work, check again, load, cache
 * the entity if found, and release the unit of work in finally.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public static class EntityCachingHelper
    {
        public static CachedBlock LoadCachedBlock(BaseQuestionnaireCache _cache, int? _blockId)
        {
            CachedBlock block = null;
            // A null, zero or negative id returns null without touching the cache or the database.
            if (_blockId.HasValue && _blockId.Value > 0)
            {
                block = _cache.GetBlockById(_blockId.Value);
                if (block == null)
                {
                    IUnitOfWork exclusiveUnitOfWork = _cache.GetExclusiveUnitOfWork();
                    try
                    {
                        // Repeated after acquiring the unit of work, so a block cached while
                        // waiting for it is reused instead of being loaded again.
                        block = _cache.GetBlockById(_blockId.Value);
                        if (block == null)
                        {
                            IBlock tempBlock = exclusiveUnitOfWork.Blocks.FindById(_blockId.Value);
                            // An id with no stored block returns null and leaves nothing in the
                            // cache, so the next call for it goes to the database again.
                            if (tempBlock != null)
                                block = _cache.CacheBlock(tempBlock);
                        }
                    }
                    finally
                    {
                        // Released in finally so that a failing load or CacheBlock call still
                        // gives the unit of work back.
                        _cache.ReleaseUnitOfWork(exclusiveUnitOfWork);
                    }
                }
            }
            return block;
        }

        public static CachedVariable LoadCachedVariable(BaseQuestionnaireCache _cache, int? _variableId)
        {
            CachedVariable variable = null;
            if (_variableId.HasValue && _variableId.Value > 0)
            {
                variable = _cache.GetVariableById(_variableId.Value);
                if (variable == null)
                {
                    IUnitOfWork exclusiveUnitOfWork = _cache.GetExclusiveUnitOfWork();
                    try
                    {
                        variable = _cache.GetVariableById(_variableId.Value);
                        if (variable == null)
                        {
                            IVariable tempVariable = exclusiveUnitOfWork.Variables.FindById(_variableId.Value);
                            // A missing variable is not cached, so CachedSkipLogicCondition gets
                            // null and queries the database again on each read.
                            if (tempVariable != null)
                                variable = _cache.CacheVariable(tempVariable);
                        }
                    }
                    finally
                    {
                        _cache.ReleaseUnitOfWork(exclusiveUnitOfWork);
                    }
                }
            }
            return variable;
        }

        public static CachedQuestion LoadCachedQuestion(BaseQuestionnaireCache _cache, int? _questionId)
        {
            CachedQuestion question = null;
            if (_questionId.HasValue && _questionId.Value > 0)
            {
                question = _cache.GetQuestionById(_questionId.Value);
                if (question == null)
                {
                    IUnitOfWork exclusiveUnitOfWork = _cache.GetExclusiveUnitOfWork();
                    try
                    {
                        question = _cache.GetQuestionById(_questionId.Value);
                        if (question == null)
                        {
                            // Questions are loaded through BlockItems; an item that exists but is
                            // not an IQuestion gives null, just like a missing one.
                            IBlockItem blockItem = exclusiveUnitOfWork.BlockItems.FindById(_questionId.Value);
                            if (blockItem != null && blockItem is IQuestion)
                                question = _cache.CacheQuestion(blockItem as IQuestion);
                        }
                    }
                    finally
                    {
                        _cache.ReleaseUnitOfWork(exclusiveUnitOfWork);
                    }
                }
            }
            return question;
        }
    }
}
