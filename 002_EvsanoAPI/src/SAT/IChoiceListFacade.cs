using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Evsano.API.WebAPI.Definition.Questionnaire.DTO;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using ChoiceDTO = Evsano.API.Questionnaire_Model.DTO.ChoiceDTO;

namespace Evsano.API.SAT
{
    /// <summary>
    /// Interface of ChoiceListFacade class.
    /// </summary>
    public interface IChoiceListFacade : IEntityFacade<IChoiceList>
    {
        /// <summary>
        /// Create a new <see cref="T:Evsano.API.Entities.IChoiceList" />
        /// </summary>
        /// <returns></returns>
        IChoiceList CreateChoiceList();

        /// <summary>
        /// Create a new <see cref="T:Evsano.API.Entities.IChoiceList" />
        /// </summary>
        /// <returns></returns>
        IChoiceList CreateChoiceList(IQuestionnaireVersion _questionnaire);

        /// <summary>
        /// Copies a ChoiceList
        /// </summary>
        /// <param name="_originalChoiceList">original ChoiceList to copy</param>
        /// <returns></returns>
        IChoiceList CopyChoiceList(IChoiceList _originalChoiceList);

        /// <summary>
        /// Deletes a <see cref="T:Evsano.API.Entities.IChoice" /> or fails with an exception if there is some relationship that makes the choice non-deletable
        /// </summary>
        /// <param name="_choice"></param>
        void DeleteChoice(IChoice _choice);

        /// <summary>
        /// Create a new <see cref="T:Evsano.API.Entities.IChoiceSkipLogic" />
        /// </summary>
        /// <param name="_choice">The owner choice</param>
        /// <returns>A new <see cref="T:Evsano.API.Entities.IChoiceSkipLogic" /></returns>
        IChoiceSkipLogic CreateChoiceSkipLogic(IChoice _choice);

        /// <summary>
        /// Create a new <see cref="T:Evsano.API.Entities.IChoiceDisplayLogic" />
        /// </summary>
        /// <param name="_choice">The owner choice</param>
        /// <returns>A new <see cref="T:Evsano.API.Entities.IChoiceDisplayLogic" /></returns>
        IChoiceDisplayLogic CreateChoiceDisplayLogic(IChoice _choice);

        /// <summary>
        /// These bulk getters take id lists and languages, so the data for many choices can be read
        /// in one call each rather than one call per choice.
        /// </summary>
        IEnumerable<int> GetChoiceListIds();
        IEnumerable<IChoice> GetChoices(IEnumerable<int> choiceListIds);
        IEnumerable<IChoiceSetting> GetChoiceSettings(IEnumerable<int> choiceIds);
        /// <summary>
        /// Texts and translatable settings are filtered both by choice id and by language culture
        /// name.
        /// </summary>
        IEnumerable<IChoiceText> GetChoiceTexts(IEnumerable<int> choiceIds, IEnumerable<string> languages);
        IEnumerable<ITranslatableChoiceSetting> GetTranslatableChoiceSettings(IEnumerable<int> choiceIds, IEnumerable<string> languages);

        /// <summary>
        /// Display logics come back as ChoiceSkipLogicDTO too, so one DTO shape serves both kinds
        /// of choice logic.
        /// </summary>
        IEnumerable<ChoiceSkipLogicDTO> GetChoiceSkipLogics(IEnumerable<int> choiceIds);
        IEnumerable<ChoiceSkipLogicDTO> GetChoiceDisplayLogics(IEnumerable<int> choiceIds);

        /// <summary>
        /// The choice is looked up inside the given choice list, not across the whole
        /// questionnaire.
        /// </summary>
        IChoice GetChoiceById(IChoiceList choiceList, int choiceId);

        /// <summary>
        /// A question can own more than one choice list, so this returns a sequence.
        /// </summary>
        IEnumerable<IChoiceList> GetChoiceListsOfQuestion(int _questionId);

        /// <summary>
        /// Gets a list of value labels for a choice list
        /// </summary>
        /// <param name="choiceListId">Id of the choice list used</param>
        /// <returns></returns>
        IEnumerable<ValueLabelDTO<string>> GetChoicesForList(int choiceListId);
        /// <summary>
        /// Unlike GetChoicesForList, this takes a language, so the returned rows carry text in that
        /// language.
        /// </summary>
        IEnumerable<ChoiceDTO> GetChoicesForTable(int choiceListId, string language);
    }
}
