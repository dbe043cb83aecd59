/*
 * Snapshots a shortcut. The id, position, exit type and block id are copied, and each button text
 * is wrapped in a CachedShortcutButtonText owned by this shortcut. The target block is resolved
 * from BlockId through the cache on every read of BranchToBlock, and reading SurveyOption throws
 * PropertyNotCachedException.
 */
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedShortcut : Shortcut, IShortcut
    {
        private BaseQuestionnaireCache cache;
        private LocalizableTextCollection<ShortcutButtonText> buttonTexts;

        public CachedShortcut(BaseQuestionnaireCache _cache, IShortcut _shortcut)
        {
            cache = _cache;
            Id = _shortcut.Id;
            Position = _shortcut.Position;
            ExitToType = _shortcut.ExitToType;
            BlockId = _shortcut.BlockId;

            buttonTexts = new LocalizableTextCollection<ShortcutButtonText>();
            foreach (IShortcutButtonText cbt in _shortcut.ButtonTexts)
            {
                buttonTexts.Add(new CachedShortcutButtonText(cbt, this));
            }
        }

        /// <summary>
        /// BlockId has an ordinary getter and setter, and BranchToBlock reads it each time, so the
        /// block returned follows its current value.
        /// </summary>
        public override int BlockId { get; set; }
        public override Block BranchToBlock
        {
            get { return EntityCachingHelper.LoadCachedBlock(cache, BlockId); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        public override ILocalizableTextCollection<ShortcutButtonText> ButtonTexts
        {
            get { return buttonTexts; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        #region Unsupported properties
        public override SurveyOptions SurveyOption
        {
            get { throw new PropertyNotCachedException("CachedShortcut.SurveyOption"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        #endregion
    }
}
