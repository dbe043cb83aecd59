/*
 * Reads and removes shortcuts through the unit of work and builds flat rows for a grid. Button
 * texts are stored per language, and the grid rows pair each shortcut with its ShortcutButtonText
 * entries, keeping only those for the context's current survey option and the requested language.
 * The grid query therefore needs the context passed to the constructor to carry a
 * QuestionnaireVersion with a SurveyOption.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;

using Evsano.API.SAT;
using Torrira.SAT.DAL;
using Torrira.SAT.DAL.Entities;

 namespace  Torrira.SAT.BLL.Facades
{
    public class ShortcutFacade : EntityFacade<IShortcut>, IShortcutFacade
    {
        internal ShortcutFacade (IUnitOfWork _unitOfWork, IQuestionnaireContext _context) : base (_unitOfWork, _context)
        {
        }

        public override IShortcut GetById (int _id)
        {
            return this.unitOfWork.Shortcuts.FindById (_id);
        }

        public override void Delete (IShortcut _entity)
        {
            this.unitOfWork.Shortcuts.Remove (_entity);
        }

        public ILocalizableText GetTextByShortcutAndLanguage (IShortcut _shortcut, string _language)
        {
            // SingleOrDefault gives null when the shortcut has no text in this language and throws
            // if it has two.
            return _shortcut.ButtonTexts.SingleOrDefault (x => x.Language == _language);
        }

        public IEnumerable<IShortcut> GetAllShortcuts ()
        {
            return this.unitOfWork.Shortcuts.FindAll ().ToArray ();
        }

        public IShortcut GetShortcutByBlock (int blockId)
        {
            return this.unitOfWork.Shortcuts.FindWhere (x => x.BlockId == blockId).FirstOrDefault ();
        }

        public IEnumerable GetShortcutsForGrid (string _language)
        {
            var shortcutIds = this.unitOfWork.Shortcuts.GetQueryable ();
            var shortcutButtonTexts = this.unitOfWork.LocalizableTexts.OfType<ShortcutButtonText> ();
            // This is an inner join on ShortcutId, so a shortcut with no button text drops out.
            // One with texts in "en" and "de" gives two pairs, and the language filter below keeps
            // one of them.
            var shortcutButtonTextsWithShortcutIds = shortcutIds.Join (shortcutButtonTexts, shortcut => shortcut.Id, shortcutButtonText => shortcutButtonText.ShortcutId, (shortcut, shortcutButtonText) => new { shortcut, shortcutButtonText });
            var shortcutButtonTextInCurrentSurveyOption = shortcutButtonTextsWithShortcutIds.Where (h => h.shortcut.SurveyOption != null && h.shortcut.SurveyOption.Id == this.context.QuestionnaireVersion.SurveyOption.Id && h.shortcutButtonText.Language == _language);
            // The rows are anonymous objects, which is why the method returns a non-generic
            // IEnumerable; the ToList below runs the query before returning.
            var itemsWithLanguageHeader = shortcutButtonTextInCurrentSurveyOption.Select (h => new { h.shortcut.BlockId, ShortcutId = h.shortcut.Id, BranchToBlockId = h.shortcut.BranchToBlock.Id, BranchToBlockName = h.shortcut.BranchToBlock.Name, ExitToType = (int)h.shortcut.ExitToType, ButtonText = h.shortcutButtonText.Text });

            return itemsWithLanguageHeader.ToList ();
        }
    }
}
