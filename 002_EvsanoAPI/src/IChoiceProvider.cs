/*
 * Answers choice queries for question controls: choice lists by id or by variable, a default
 * choice, display text and title, typed and translatable choice settings, and soft-prompt and
 * randomization checks.
 */
using Evsano.API.Entities;
using System.Collections.Generic;

namespace Evsano.API
{
    public interface IChoiceProvider
    {
        IEnumerable<IChoice> GetChoices(int choiceListId);
        IEnumerable<IChoice> GetChoices(IVariable variable);
        /// <summary>
        /// Elimination rules arrive as strings and randomization options as nullable values, so
        /// null is a legal argument for each of them.
        /// </summary>
        IEnumerable<IChoice> GetChoices(int choiceListId, string eliminateChoicesIfVariablesAnswered, string eliminateChoicesIfVariablesNotAnswered, string eliminateChoicesExcluded, byte? randomizationPattern, int? randomizationGroupCount, byte? randomizationGroupPattern, int? randomizationSynchronizedQuestionId);
        IChoice GetDefaultChoice(int choiceListId);
        string GetChoiceText(IChoice choice);
        string GetChoiceTitle(IChoice choice, string questionType = null);
        T GetChoiceSetting<T>(IChoice choice, string name);
        string GetTranslatableChoiceSetting(IChoice choice, string name);
        bool IsSoftPromptChoice(IVariable variable, string choiceValue);
        bool IsChoicesRandomized(IVariable variable);
    }
}
