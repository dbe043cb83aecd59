/*
 * Holds a read-only, in-memory copy of a block. The constructor copies the source block's scalar
 * fields and, when the source has a theme, wraps it in a CachedTheme. Items cannot be read or set
 * from the copy. QuestionsRandomizations and SkipLogic pass straight through to the base entity.
 * LoadFromDatabase reads the block again by Id through a unit of work.
 */
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SAT;
using System.Collections.Generic;
namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedBlock: Block, IBlock
    {
        private BaseQuestionnaireCache cache;
        private ITheme blockTheme;

        public CachedBlock(BaseQuestionnaireCache _cache, IBlock _blockToCache)
        {
            cache = _cache;

            Id = _blockToCache.Id;
            Name = _blockToCache.Name;
            EnableLooping = _blockToCache.EnableLooping;
            MaxLoopSize = _blockToCache.MaxLoopSize;
            UseDefaultTheme = _blockToCache.UseDefaultTheme;
            DisplayShortcuts = _blockToCache.DisplayShortcuts;
            AutoPageBreakAfterQuestion = _blockToCache.AutoPageBreakAfterQuestion;
            QuestionnaireId = _blockToCache.QuestionnaireId;
            Position = _blockToCache.Position;
            AutoAdvance = _blockToCache.AutoAdvance;

            // The theme is wrapped once here, so Theme returns the same CachedTheme every time
            // instead of reaching back to the source block.
            blockTheme = InitBlockTheme(_cache, _blockToCache);
        }
        /// <summary>
        /// Looks the block up by this copy's Id, so the result comes from the given unit of work,
        /// not from the cached fields.
        /// </summary>
        public IEntity LoadFromDatabase(IUnitOfWork _exclusiveUnitOfWork)
        {
            IBlock dbBlock = _exclusiveUnitOfWork.Blocks.FindById(Id);

            return dbBlock;
        }
        private ITheme InitBlockTheme(BaseQuestionnaireCache cache, IBlock blockToCache)
        {
            if (blockToCache.Theme != null)
            {
                ITheme theme = new CachedTheme(cache, blockToCache.Theme);
                return theme;
            }
            return null;
        }

        public override ICollection<BlockItem> Items
        {
            // Block items are not copied into the cache, so reading them raises
            // PropertyNotCachedException rather than returning an empty collection.
            get { throw new PropertyNotCachedException("Block.Items"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override ICollection<QuestionsRandomization> QuestionsRandomizations
        {
            get { return base.QuestionsRandomizations; }
            set { base.QuestionsRandomizations = value; }
        }
        public override BlockSkipLogic SkipLogic
        {
            get { return base.SkipLogic; }
            set { base.SkipLogic = value; }
        }
        public override Theme Theme
        {
            // Returns the CachedTheme made in the constructor, or null when the source block had
            // no theme.
            get { return (Theme)blockTheme; }
            set { base.Theme = value; }
        }
    }
}
