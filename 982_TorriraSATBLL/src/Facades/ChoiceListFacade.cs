/*
 * Manages choice lists and their choices: building lists for a questionnaire version, copying and
 * deleting lists, and attaching skip and display logic to single choices. A list is deleted one
 * choice at a time through DeleteChoice, which renumbers the sibling positions and removes the
 * choice's texts, and the list itself is removed last. The bulk reads pass id and language filters
 * straight to the unit of work. The table read runs a stored procedure against the client model
 * for the unit of work's client id.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using Torrira.SAT.DAL.Entities;
using Torrira.SAT.DAL.Entities.Builders;
using Evsano.API.Questionnaire_Model.DTO;
using Evsano.API.WebAPI.Definition.Questionnaire.DTO;

namespace Torrira.SAT.BLL.Facades
{
    public class ChoiceListFacade : EntityFacade<IChoiceList>, IChoiceListFacade
    {
        private IEntityBuilder<IChoiceList> choiceListBuilder;

        internal ChoiceListFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context, IEntityBuilder<IChoiceList> _choiceListBuilder)
            : base(_unitOfWork, _context)
        {
            this.choiceListBuilder = _choiceListBuilder;
        }

        public override IChoiceList GetById(int _id)
        {
            return this.unitOfWork.ChoiceLists.FindById(_id);
        }

        public override void Delete(IChoiceList _entity)
        {
            // Loops over an array copy, so the loop does not depend on Choices staying unchanged
            // while DeleteChoice detaches each choice.
            foreach (var choice in _entity.Choices.ToArray())
            {
                this.DeleteChoice(choice);
            }
            base.unitOfWork.ChoiceLists.Remove(_entity);
        }

        public IChoice GetChoiceById(IChoiceList choiceList, int choiceId)
        {
            // Returns null when the list is null or holds no choice with that id.
            return choiceList?.Choices.FirstOrDefault(x => x.Id == choiceId);
        }

        public void DeleteChoice(IChoice choice)
        {
            if (choice.ChoiceList != null)
            {
                int position = 1;
                // The remaining siblings are renumbered 1..n in their current position order; with
                // positions 1, 2, 3, 4 and the choice at 2 deleted, the others at 1, 3, 4 become
                // 1, 2, 3.
                foreach (var c in choice.ChoiceList.Choices.Where(x => x.Id != choice.Id).OrderBy(x => x.Position))
                {
                    c.Position = position++;
                }
            }
            // A choice with no list skips renumbering but is still removed along with its texts.
            choice.ChoiceList = null;

            this.unitOfWork.Choices.Remove(choice);
            foreach (var choiceText in choice.Texts.ToArray())
                this.unitOfWork.LocalizableTexts.Remove(choiceText);
        }

        /// <summary>
        /// Create new Choice List
        /// </summary>
        public IChoiceList CreateChoiceList()
        {
            // Calls the overload through the interface with a null version, so the new list
            // belongs to no questionnaire version.
            return ((IChoiceListFacade)this).CreateChoiceList(null);
        }

        /// <summary>
        /// Create new Choice List for the specified Questionnaire Version
        /// </summary>
        /// <param name="_questionnaireVersion">The QuestionnaireVersion this ChoiceList belongs to</param>
        public IChoiceList CreateChoiceList(IQuestionnaireVersion _questionnaireVersion)
        {
            IChoiceList c = this.choiceListBuilder.Build();
            c.QuestionnaireVersion = _questionnaireVersion;
            return c;
        }

        public IChoiceList CopyChoiceList(IChoiceList _originalChoiceList)
        {
            IChoiceList choiceList = null;

            // A null original, or one with no choices, yields null rather than an empty copy.
            if (_originalChoiceList != null && _originalChoiceList.Choices.Count() > 0)
            {
                // Concrete ChoiceList and Choice instances are copied through their unit-of-work
                // overloads; other implementations use the interface copy methods.
                choiceList = (IChoiceList)(_originalChoiceList is ChoiceList
                    ? ((ChoiceList)_originalChoiceList).CreateCopy(unitOfWork)
                    : _originalChoiceList.CreateCopy());
                foreach (var choice in _originalChoiceList.Choices.ToArray())
                {
                    // Each deep copy is cast to Choice, so it must be that concrete type; copies
                    // are added in the original list's enumeration order.
                    Choice c = (Choice)(choice is Choice
                        ? ((Choice)choice).CreateDeepCopy(unitOfWork)
                        : choice.CreateDeepCopy());
                    choiceList.AddChoice(c);
                }
            }
            return choiceList;
        }

        public IEnumerable<IChoiceList> GetChoiceListsOfQuestion(int _questionId)
        {
            // The int? cast matches the nullable ChoiceListId, so variables without a list drop
            // out; the join yields one row per matching variable, so a list used by two variables
            // of the question appears twice.
            return (from _v in this.unitOfWork.Variables.GetQueryable()
                    join _c in this.unitOfWork.ChoiceLists.GetQueryable() on _v.ChoiceListId equals (int?)_c.Id
                    where (_v.Question.Id == _questionId)
                    select _c).ToList();
        }

        public IChoiceSkipLogic CreateChoiceSkipLogic(IChoice _choice)
        {
            IChoiceSkipLogic choiceSkipLogic = new EntityBuilder<IChoiceSkipLogic, ChoiceSkipLogic>(this.unitOfWork).Build();
            // The new logic takes the version of the choice's list, or null for a choice with no
            // list, and replaces any logic already set on the choice.
            choiceSkipLogic.QuestionnaireVersion = _choice.ChoiceList == null ? null : _choice.ChoiceList.QuestionnaireVersion;
            _choice.SkipLogic = choiceSkipLogic;
            return choiceSkipLogic;
        }
        public IChoiceDisplayLogic CreateChoiceDisplayLogic(IChoice _choice)
        {
            IChoiceDisplayLogic choiceDisplayLogic = new EntityBuilder<IChoiceDisplayLogic, ChoiceDisplayLogic>(this.unitOfWork).Build();
            choiceDisplayLogic.QuestionnaireVersion = _choice.ChoiceList == null ? null : _choice.ChoiceList.QuestionnaireVersion;
            _choice.DisplayLogic = choiceDisplayLogic;
            return choiceDisplayLogic;
        }

        public IEnumerable<int> GetChoiceListIds()
        {
            // Keeps only lists whose QuestionnaireVersionId equals the context's QuestionnaireId
            // and returns just their ids.
            return unitOfWork.ChoiceLists.FindWhere(choiceList => choiceList.QuestionnaireVersionId == context.QuestionnaireId).Select(choiceList => choiceList.Id);
        }

        public IEnumerable<IChoice> GetChoices(IEnumerable<int> choiceListIds)
        {
            return unitOfWork.GetChoices(choiceListIds);
        }

        public IEnumerable<IChoiceSetting> GetChoiceSettings(IEnumerable<int> choiceIds)
        {
            return unitOfWork.GetChoiceSettings(choiceIds);
        }

        public IEnumerable<IChoiceText> GetChoiceTexts(IEnumerable<int> choiceIds, IEnumerable<string> languages)
        {
            return unitOfWork.GetChoiceTexts(choiceIds, languages);
        }

        public IEnumerable<ITranslatableChoiceSetting> GetTranslatableChoiceSettings(IEnumerable<int> choiceIds, IEnumerable<string> languages)
        {
            return unitOfWork.GetTranslatableChoiceSettings(choiceIds, languages);
        }

        public IEnumerable<ChoiceSkipLogicDTO> GetChoiceSkipLogics(IEnumerable<int> choiceIds)
        {
            return unitOfWork.GetChoiceSkipLogics(choiceIds);
        }

        public IEnumerable<ChoiceSkipLogicDTO> GetChoiceDisplayLogics(IEnumerable<int> choiceIds)
        {
            // Display logic comes back in the same ChoiceSkipLogicDTO shape as skip logic.
            return unitOfWork.GetChoiceDisplayLogics(choiceIds);
        }

        public IEnumerable<ChoiceDTO> GetChoicesForTable(int choiceListId, string language)
        {
            Evsano.Model.IUnitOfWork f = EFDataManager.Current.GetClientModel(unitOfWork.ClientId);
            // The two arguments bind by position to @p0 and @p1, and ToArray runs the procedure
            // before the method returns.
            return f.ExecuteStoreQuery<ChoiceDTO>("EXEC VX_sp_GetChoiceListChoices @iChoiceListId=@p0, @language=@p1", choiceListId, language).ToArray();
        }
    
        public IEnumerable<Evsano.API.DTO.ValueLabelDTO<string>> GetChoicesForList(int choiceListId)
        {
            // Codes in list order, each labelled with its text in the questionnaire's default
            // language, or with the code itself where that text is empty.
            IChoiceList choiceList = GetById(choiceListId);
            // Labels use the default language of the context's questionnaire version; the list id
            // must exist, since the result of GetById is used without a null check.
            string language = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;
            return choiceList.Choices.OrderBy(c => c.Position)
                .Select(c => new Evsano.API.DTO.ValueLabelDTO<string>(c.Value, string.IsNullOrEmpty(c.GetText(language)) ? c.Value : c.GetText(language)))
                .ToArray();
        }
}
}
