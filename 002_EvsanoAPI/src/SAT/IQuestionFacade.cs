using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Library;
using Evsano.API.Logging;
using Evsano.Model.ClientDatabase;
using Evsano.Model.SAT.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Evsano.API.SAT
{
    /// <summary>
    /// Facade for questions in the questionnaire version, and also for library questions, indexing
    /// and search.
    /// </summary>
    public interface IQuestionFacade : IEntityFacade<IQuestion>
    {
        /// <summary>
        /// Short overload; the longer one also takes the position in the block and can skip the
        /// unique-name check.
        /// </summary>
        IQuestion CreateQuestion(string _name, IQuestionType _type, IBlock _ownerBlock, int userId);
        IQuestion CreateQuestion(string _name, IQuestionType _type, IBlock _ownerBlock, int _position, int userId, bool _validateUniqueName = true);
        IQuestion CopyQuestion(IQuestion _question);

        /// <summary>
        /// Fix references to secondary entities after being copied to another questionnaire
        /// </summary>
        /// <param name="copiedQuestion">Question being copied</param>
        /// <param name="position">New position for the question in the block</param>
        /// <param name="choiceLists">List of IChoiceList copied from question.ChoiceList, key is old ChoiceList id</param>
        void FixQuestionReferencesAfterCopy(IQuestion copiedQuestion, int position, IDictionary<int?, IChoiceList> choiceLists);


        /// <summary>
        /// Moves a question to a block. Always puts the question last in the target block.
        /// </summary>
        /// <param name="questionId">The id of the question to move</param>
        /// <param name="blockId">The id of the destination block</param>
        void MoveBlockItemToBlock(int questionId, int blockId);

        /// <summary>
        /// Get a question by its <paramref name="questionnaireId"/> and <paramref name="questionId"/> and <paramref name="questionName"/>
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="questionId"></param>
        /// <param name="questionName"></param>
        /// <returns></returns>
        IQuestion GetByName(int questionnaireId, int? questionId, string questionName);

        ///<inheritdoc cref="Delete(IQuestion, IntegrityCheckType)"/>
        /// <returns>Returns a list of impacted objects.</returns>
        List<string> Delete(IQuestion entity, IntegrityCheckType checkType = IntegrityCheckType.RaiseException);

        /// <summary>
        /// Ask logic and skip logic are separate objects, created one per question.
        /// </summary>
        IQuestionAskLogic CreateAskLogic(IQuestion _question);
        ISkipQuestionLogic CreateSkipLogic(IQuestion _question);

        /// <summary>
        /// Get all the questions available
        /// </summary>
        /// <returns></returns>
        List<IQuestion> GetAllQuestions();

        /// <summary>
        /// Get all the questions available for a given questionnaire
        /// </summary>
        /// <returns></returns>
        List<IQuestion> GetAllQuestions(int questionnaireId);

        /// <summary>
        /// Yields sequence of anonymous object for autocomplete suggestions
        /// </summary>
        /// <returns></returns>
        IEnumerable GetAllQuestionsForAutoComplete();

        /// <summary>
        /// Get all questions for piping editor
        /// </summary>
        /// <returns></returns>
        IEnumerable GetQuestionsForPipingEditor();

        /// <summary>
        /// Returns the question settings that reference lookup tables.
        /// </summary>
        IEnumerable<IQuestionSetting> GetAllLookupTableReferences();

        /// <summary>
        /// Returns true if the questionnaire has at least one instance of a file type question
        /// </summary>
        /// <returns></returns>
        bool HasFileTypesQuestions();

        /// <summary>
        /// Counts the amount of questions in a questionnaire
        /// </summary>
        /// <returns></returns>
        int GetNbQuestions();

        /// <summary>
        /// Gets all question having an IQuestionAction SelectQuestion
        /// </summary>
        /// <returns></returns>
        List<IQuestion> GetQuestionsWithSelectionActions();

        /// <summary>
        /// Validates the name of a question by removing forbidden characters (. ,  ' spaces)
        /// </summary>
        /// <param name="_name"></param>
        /// <returns></returns>
        string ValidatedQuestionName(string _name);

        /// <summary>
        /// Gets the new variable name based on current questions and variables
        /// </summary>
        /// <param name="questionnaireId">Questionnaire ID in which the variables should be unique.</param>
        /// <param name="variableName">New variable name</param>
        /// <param name="variableNames">Existing variable name list</param>
        /// <param name="incrementNumber">Whether or not the number is incremented</param>
        /// <returns></returns>
        string GetNewVariableName(int questionnaireId, string variableName, IList<string> variableNames, bool incrementNumber = false);

        /// <summary>
        /// Returns only the name, without loading the whole question.
        /// </summary>
        string GetName(int questionId);

        /// <summary>
        /// Gets a question by its questionnaireId and its Name
        /// </summary>
        /// <param name="_questionnaireId">The questionnaire that contains the question</param>
        /// <param name="_questionName">The question name</param>
        /// <returns></returns>
        IQuestion GetQuestionByQuestionnaireAndName(int _questionnaireId, string _questionName);

        /// <summary>
        /// Get the question for a given action
        /// </summary>
        /// <param name="questionnaireId">Questionnaire Id</param>
        /// <param name="actionId">Action Id</param>
        /// <returns></returns>
        IQuestion GetQuestionByActionId(int questionnaireId, int actionId);

        /// <summary>
        /// Gets a Library Question by its name
        /// </summary>
        /// <param name="_questionName"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        ILibraryQuestion GetLibraryQuestionByName(string _questionName, int? userId = default(int?));

        /// <summary>
        /// Pass ownerId to restrict the result to one owner's library questions; null leaves it
        /// unfiltered.
        /// </summary>
        IList<IQuestion> GetLibraryQuestionsByCategory(int categoryId, int? ownerId = null);

        /// <summary>
        /// Deletes all files corresponding to the list of IDs
        /// </summary>
        /// <param name="itemIds">List of ID of blob items to delete</param>
        void DeleteFiles(int[] itemIds);

        /// <summary>
        /// Looks up a choice by id alone, with no choice list given, unlike
        /// IChoiceListFacade.GetChoiceById.
        /// </summary>
        IChoice GetChoiceById(int _choiceId);

        /// <summary>
        /// Returns the the id of the first <see cref="IChoiceList"/> associated with the question
        /// </summary>
        /// <param name="_questionId"></param>
        /// <returns></returns>
        int GetCategoryId(int _questionId);
        /// <summary>
        /// Creates skip logic attached to a question setting rather than to the question itself.
        /// </summary>
        IQuestionSettingSkipLogic CreateQuestionSettingSkipLogic(IQuestion _question);
        /// <summary>
        /// if question setting use a variable, then return it, otherwise null
        /// </summary>
        /// <param name="_question"></param>
        /// <param name="_settingName"></param>
        /// <returns></returns>
        string GetUseVariableSetting(IQuestion _question, string _settingName);

        #region Setting and translatable setting management

        /// <summary>
        /// Sets a question setting for question
        /// </summary>
        /// <typeparam name="T">Type of QuestionSetting to set</typeparam>
        /// <param name="_question">Question</param>
        /// <param name="_name">Question setting name</param>
        /// <param name="_value">Properties of setting to edit</param>
        IQuestionSetting SetSetting<T>(IQuestion _question, string _name, T _value);

        /// <summary>
        /// Sets a question setting for question
        /// </summary>
        /// <typeparam name="T">Type of QuestionSetting to set</typeparam>
        /// <param name="_question">Question</param>
        /// <param name="_name">Question setting name</param>
        /// <param name="_value">Properties of setting to edit</param>
        IEnumerable<IQuestionSetting> SetSettings<T>(IQuestion _question, string _name, IEnumerable<T> _value);

        /// <summary>
        /// Sets question settings from a list of new settings
        /// </summary>
        /// <param name="question"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        IEnumerable<IQuestionSetting> SetSettings(IQuestion question, string name, IEnumerable<IQuestionSetting> value);

        #endregion

        /// <summary>
        /// Sets a translatable setting for question
        /// </summary>
        /// <typeparam name="T">Type of TranslatableQuestionSetting to set</typeparam>
        /// <param name="_question">Question</param>
        /// <param name="_language">Description</param>
        /// <param name="_name">TranslatableQuestionSetting name</param>
        /// <param name="_value">Properties of setting to edit</param>
        ITranslatableQuestionSetting SetTranslatableSetting<T>(IQuestion _question, string _language, string _name, T _value);

        /// <summary>
        /// Sets a translatable setting for question
        /// </summary>
        /// <typeparam name="T">Type of TranslatableQuestionSetting to set</typeparam>
        /// <param name="_question">Question</param>
        /// <param name="_language">Description</param>
        /// <param name="_name">TranslatableQuestionSetting name</param>
        /// <param name="_value">Properties of setting to edit</param>
        IEnumerable<ITranslatableQuestionSetting> SetTranslatableSettings<T>(IQuestion _question, string _language, string _name, IEnumerable<T> _value);

        /// <summary>
        /// Sets question settings from a list of new settings
        /// </summary>
        /// <param name="question"></param>
        /// <param name="language"></param>
        /// <param name="name"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        IEnumerable<ITranslatableQuestionSetting> SetTranslatableSettings(IQuestion question, string language, string name, IEnumerable<ITranslatableQuestionSetting> settings);

        /// <summary>
        /// Saves a copy of the question into the reusable library, under a new name, in the given
        /// language.
        /// </summary>
        ILibraryQuestion CreateLibraryQuestion(int clientId, IQuestion question, string name, int userId, string language);

        /// <summary>
        /// Overloads the base update for library questions.
        /// </summary>
        void Update(ILibraryQuestion _entity);

        /// <summary>
        /// Counts all questions available to this facade.
        /// </summary>
        int GetQuestionCount();

        /// <summary>
        /// Checks to see that a given name is not already used by a question name
        /// </summary>
        /// <param name="question">Question you want to test the name for, it can be null</param>
        /// <param name="name">Name you want to check in the database, cannot be null</param>
        /// <returns></returns>
        bool CheckQuestionNameExists(IQuestion question, string name);

        /// <summary>
        /// Pass a properties list to limit the settings returned; null is the default.
        /// </summary>
        IEnumerable<QuestionnaireQuestionSetting> GetQuestionnaireSettings(int questionnaireId, string[] properties = null);
        /// <summary>
        /// Copies question texts between two language culture names within one questionnaire.
        /// </summary>
        void CopyQuestionsTexts(int _questionnaireId, string _fromLanguage, string _toLanguage);
        /// <summary>
        /// True when the questionnaire already has question text in that language.
        /// </summary>
        bool HasQuestionTextForLanguage(int questionnaireId, string language);
        IEnumerable<IQuestionSettingSkipLogic> GetSkipLogicReferences(int _questionId);
        /// <summary>
        /// Search index entry for one property of a question, keyed by the indexed object's type
        /// and id.
        /// </summary>
        IIndexedQuestionProperty CreateIndexedQuestionProperty(IQuestion question, IndexedObjectType indexedObjectType, int indexedObjectId, string value);
        /// <summary>
        /// Records that the reference question is used by the referent question, through the given
        /// object.
        /// </summary>
        IIndexedQuestionReference CreateIndexedQuestionReference(IQuestion referentQuestion, IQuestion referenceQuestion, int referenceObjectId, ReferenceObjectType referenceObjectType);
        /// <summary>
        /// DeleteIndex clears a question's own indexed properties; DeleteReferences clears the
        /// references it holds.
        /// </summary>
        void DeleteIndex(IQuestion _question);
        void DeleteReferences(IQuestion referentQuestion);

        /// <summary>
        /// Options are passed as raw bytes that narrow the search.
        /// </summary>
        IEnumerable<IIndexedQuestionProperty> SearchIndexedProperties(string criteria, List<byte> options);
        /// <summary>
        /// Reports whether the question search index needs to be rebuilt.
        /// </summary>
        bool IsReindexingRequired();

        /// <summary>
        /// Overloads add a browser section, questionnaire scope, optional owner and an id to narrow
        /// the search.
        /// </summary>
        IEnumerable<QuestionDTO> SearchQuestions(string text, int userId, int? ownerId = default(int?));
        IEnumerable<QuestionDTO> SearchQuestions(string text, QuestionBrowserSections section, int userId, int? ownerId = default(int?), int id = 0);
        IEnumerable<QuestionDTO> SearchQuestions(string text, string questionnaire, int questionnaireId, QuestionBrowserSections section, int userId, int? ownerId = default(int?), int id = 0);
    }
}
