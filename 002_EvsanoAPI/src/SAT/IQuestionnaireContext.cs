using Evsano.API.Entities;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;

namespace Evsano.API.SAT
{

    /// <summary>
    /// Unit of work for one questionnaire version; it exposes every facade and must be disposed.
    /// </summary>
    public interface IQuestionnaireContext : IDisposable
    {
        /// <summary>
        /// Queued operations run only after a save.
        /// </summary>
        void AddPostSaveOperation(Action operation);
        /// <summary>
        /// The eager loads below pull related rows in up front, so later access does not trigger
        /// lazy loads one by one.
        /// </summary>
        void EagerLoadQuestionnaireLookAndFeelTexts();
        void EagerLoadQuestionnaireBlocksLookAndFeelTexts();

        /// <summary>
        /// Eager loads all the blocks and questions in the questionnaire version
        /// </summary>
        void EagerLoadQuestionnaire();

        /// <summary>
        /// Attempts to load a block and all of its descendents as well as all of the information related to the block, questions, choicelists and their lookuptables
        /// Effects will not be cascaded to the questionnaire questions and all.
        /// </summary>
        /// <param name="blockId"></param>
        void EagerLoadBlock(int blockId);

        /// <summary>
        /// Eager, erm lazy, this method pretends to "fix" the multiple deep merges that can occur when the context is kept alive for too long
        /// Effects will not be cascaded to the questionnaire block and its descendents
        /// </summary>
        /// <param name="questionId"></param>
        void EagerLoadQuestion(int questionId);

        /// <summary>
        /// Calls EagerLoadQuestion of all questions using the given choice list
        /// </summary>
        /// <param name="choiceListId">Choice list id</param>
        void EagerLoadChoices(int choiceListId);

        /// <summary>
        /// Fixes those multiple deep merges
        /// </summary>
        /// <param name="blockId"></param>
        void EagerLoadBlockValues(int blockId);

        /// <summary>
        /// Calls EagerLoadQuestion of all questions using the variable
        /// </summary>
        /// <param name="questionId">Question id</param>
        void EagerLoadVariables(int questionId);

        /// <summary>
        /// Calls EagerLoadQuestion of all questions using the variables
        /// </summary>
        /// <param name="variableNames">Variable names</param>
        void EagerLoadVariables(IEnumerable<string> variableNames);

        /// <summary>
        /// Calls EagerLoadQuestion of all questions using the question
        /// </summary>
        /// <param name="questionId">Question id</param>
        void EagerLoadDrilldown(int questionId);

        /// <summary>
        /// Returns the questionnaire version id
        /// </summary>
        int QuestionnaireId { get; }
        /// <summary>
        /// Acting user, recorded in change logs.
        /// </summary>
        int UserId { get; }
        /// <summary>
        /// Questionnaire flag, also passed when a questionnaire is created or updated.
        /// </summary>
        bool UseS2 { get; }
        /// <summary>
        /// QuestionnaireVersion is the edited version; Questionnaire is the parent it belongs to.
        /// </summary>
        IQuestionnaireVersion QuestionnaireVersion { get; }
        IQuestionnaire Questionnaire { get; }

        // Facades implementing questionnaire object management
        IQuestionTypeFacade QuestionTypes { get; }
        /// <summary>
        /// Every facade shares this context, so their changes are saved together by SaveChanges.
        /// </summary>
        IQuestionTypeStyleFacade QuestionTypeStyles { get; }
        IBlockFacade Blocks { get; }
        IBlockRandomizationFacade BlockRandomizations { get; }
        IQuestionFacade Questions { get; }
        IVariableFacade Variables { get; }
        IChoiceListFacade ChoiceLists { get; }
        IMessageFacade Messages { get; }
        IThemeDefaultTextFacade ThemeDefaultTexts { get; }
        ICategoryFacade Categories { get; }
        IShortcutFacade Shortcuts { get; }
        ISkipLogicFacade SkipLogics { get; }
        IQuestionActionFacade QuestionActions { get; }
        IThemeFacade Themes { get; }
        ISimulationFacade Simulations { get; }
        IParserFacade EquationParser { get; }

        /// <summary>
        /// Removes language from questionnaire context. This permanently deletes the data in the survey database.
        /// Makes sure to remove questionnaire version, question and shortcut texts in that language.
        /// </summary>
        /// <param name="_language">The language culture name, example: "en-CA".</param>
        void RemoveLanguage(string _language);

        /// <summary>
        /// Verify the integrity of Questionnaire before doing a deletion
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="deleteBlock"></param>
        /// <param name="questionIds"></param>
        /// <param name="variables"></param>
        /// <param name="conflicts"></param>
        /// <param name="checkType"></param>
        void VerifyQuestionnaireIntegrityBeforeDelete(int questionnaireId, IBlock deleteBlock, IEnumerable<int> questionIds, IEnumerable<IVariable> variables, List<string> conflicts = null, IntegrityCheckType checkType = IntegrityCheckType.RaiseException);
        /// <summary>
        /// Depending on checkType, either raises the error or adds a message to the list.
        /// </summary>
        void HandleReferentialError(IEntity entity, Exception exception, IntegrityCheckType checkType, List<string> messages, string setting = null);

        /// <summary>
        /// Clears the activer questionnaire version in the context
        /// </summary>
        void ClearQuestionnaireVersion(bool _defaultSecurityCheck = true);

        /// <summary>
        /// Overloads allow the default security check to be skipped and the questionnaire
        /// modification date to be left unchanged.
        /// </summary>
        void SaveChanges();
        void SaveChanges(bool _defaultSecurityCheck);
        void SaveChanges(bool _defaultSecurityCheck, bool _updateQuestionnaireModificationDate);
        /// <summary>
        /// Same as SaveChanges, but for public content, and can also update the survey modification
        /// date.
        /// </summary>
        void SaveChangesForPublicContent(bool defaultSecurityCheck, bool updateQuestionnaireModificationDate, bool updateSurveyModificationDate = false);

        //Change Logs section
        void AppendCreationChangeLog(ChangeLogObjectType objectType, int objectId, string name);
        /// <summary>
        /// Each entry stores the object's type, id and name; a copy also stores the source name.
        /// </summary>
        void AppendUpdateChangeLog(ChangeLogObjectType objectType, int objectId, string name);
        void AppendDeleteChangeLog(ChangeLogObjectType objectType, int objectId, string name);
        void AppendCopyChangeLog(ChangeLogObjectType objectType, int objectId, string name, string sourceName);
        /// <summary>
        /// Use this when the event type is not creation, update, delete or copy, or when extra
        /// description is needed.
        /// </summary>
        void AppendChangeLogWithDescription(ChangeLogEventType eventType, ChangeLogObjectType objectType, int objectId, string name, string description);
        /// <summary>
        /// Searches questionnaires by text.
        /// </summary>
        IEnumerable<IQuestionnaire> SearchQuestionnaire(string text);
    }
}
