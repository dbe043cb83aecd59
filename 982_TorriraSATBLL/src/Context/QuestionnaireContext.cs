/*
 * Provides the data and business-logic entry point for one questionnaire, built on a shared unit
 * of work. The questionnaire version and its owning questionnaire are loaded lazily and cached,
 * and both caches are cleared whenever the unit of work raises ContextReset. The EagerLoad methods
 * run queries with Include paths and throw the results away, so only the loading itself matters.
 * Each facade property builds a new facade around the same unit of work and this context. Saving
 * checks permission, stamps modification data, saves the unit of work, turns duplicate-item SQL
 * errors into ItemAlreadyExistsException, and then runs the queued post-save operations, such as
 * change log entries.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using System.Linq.Expressions;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Model.ClientDatabase;
using Torrira.Diagnostic;
using Torrira.SAT.BLL.Facades;
using Torrira.SAT.BLL.IntegrityValidators;
using Torrira.SAT.DAL.Entities.Builders;
using Torrira.SurveyEngine.Parser;
using Torrira.StateManagement;
using MelviVio.Web.Controls;
using Entities = Evsano.API.Entities;

#pragma warning disable CS0168 // Variable is declared but never used

namespace Torrira.SAT.BLL.Context
{
    /// <summary>
    /// Gives access to the context of a given questionnaire
    /// </summary>
    public class QuestionnaireContext : BaseContext, IQuestionnaireContext
    {
        /// <summary>
        /// Cached version, filled on first read of QuestionnaireVersion and reset to null by
        /// UnitOfWork_ContextReset.
        /// </summary>
        private IQuestionnaireVersion version;
        /// <summary>
        /// Cached owning questionnaire, taken from the cached version and reset together with it.
        /// </summary>
        private IQuestionnaire questionnaire;
        private readonly int userId;
        private readonly int clientId;
        /// <summary>
        /// Stays null until AddPostSaveOperation creates it. It is drained and set back to null
        /// only after UnitOfWork.SaveChanges succeeds, so if a save throws, the queued actions wait
        /// for the next save.
        /// </summary>
        private Queue<Action> postSaveOperations;        

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="unitOfWork">unit of work</param>
        /// <param name="questionnaireId">identity of the questionnaire</param>
        internal QuestionnaireContext(IUnitOfWork unitOfWork, int questionnaireId, int userId)
        {
            // The reset handler is attached here, so any reset of the unit of work makes this
            // context reload its version and questionnaire on next access.
            this.UnitOfWork = unitOfWork;
            this.QuestionnaireId = questionnaireId;
            UnitOfWork.ContextReset += new ContextResetEventHandler(UnitOfWork_ContextReset);
            this.userId = userId;
            // The client id is read from the unit of work once, here, and not refreshed later.
            this.clientId = unitOfWork.ClientId;
        }

        /// <summary>
        /// Clears both caches so the next read of QuestionnaireVersion or Questionnaire loads fresh
        /// entities from the unit of work.
        /// </summary>
        void UnitOfWork_ContextReset(object sender, EventArgs e)
        {
            version = null;
            questionnaire = null;
        }

        /// <summary>
        /// Identity of the questionnaire
        /// </summary>
        public int QuestionnaireId { get; private set; }

        /// <summary>
        /// The current version of the questionnaire
        /// </summary>
        public IQuestionnaireVersion QuestionnaireVersion
        {
            get
            {
                // Loads the version on first access by calling FindById with QuestionnaireId.
                // Because a null result throws ItemNotFoundException, this getter never returns
                // null.
                if (this.version == null)
                {
                    version = UnitOfWork.QuestionnaireVersions.FindById(QuestionnaireId);
                    if (version == null)
                    {
                        throw new ItemNotFoundException(QuestionnaireId, "");
                    }
                }
                return version;
            }
        }

        /// <summary>
        /// Returns the questionnaire that owns this version
        /// </summary>
        public IQuestionnaire Questionnaire
        {
            get
            {
                if (questionnaire == null)
                {
                    // Reading the questionnaire first goes through QuestionnaireVersion, so this
                    // getter can also throw ItemNotFoundException.
                    questionnaire = QuestionnaireVersion.Questionnaire;
                }
                return questionnaire;
            }
        }

        /// <summary>
        /// Gets the id of the user that issued this context.
        /// </summary>
        public int UserId
        {
            get { return userId; }
        }

        /// <summary>
        /// Gets the id of the client that issued this context
        /// </summary>
        public int ClientId
        {
            get { return clientId; }
        }

        public bool UseS2
        {
            get
            {
                // Yields false when the questionnaire is null. An ItemNotFoundException from the
                // version lookup is not caught here.
                return Questionnaire?.UseS2 ?? false;
            }
        }

        /// <summary>
        /// Loads the LookAndFeel texts for the current questionnaire.
        /// </summary>
        public void EagerLoadQuestionnaireLookAndFeelTexts()
        {
            // ToArray forces the query to run and its result is discarded. The query has no
            // filter, so every shortcut is loaded together with its ButtonTexts.
            UnitOfWork.Shortcuts.OfType<Torrira.SAT.DAL.Entities.Shortcut>()
                .Include("ButtonTexts").ToArray();
        }

        public void EagerLoadQuestionnaireBlocksLookAndFeelTexts()
        {
            // FirstOrDefault loads a single matching version, along with its blocks, their themes
            // and the theme texts.
            UnitOfWork.QuestionnaireVersions
                .OfType<Torrira.SAT.DAL.Entities.QuestionnaireVersion>()
                .Include("Blocks.Theme.ThemeTexts")
                .FirstOrDefault(x => x.Questionnaire.Id == this.QuestionnaireId);
        }

        public void EagerLoadQuestionnaire()
        {
            // Every question type is loaded with its group and setting definitions. This same
            // query is repeated in EagerLoadBlock and EagerLoadQuestion.
            UnitOfWork.QuestionTypes
                .OfType<Torrira.SAT.DAL.Entities.QuestionType>()
                .Include("QuestionTypeGroup")
                .Include("QuestionTypeSettingDefinitions.QuestionSettingDefinition")
                .ToArray();

            // Only version 0 of this questionnaire is loaded here, with its questionnaire, survey
            // option, block items and block themes.
            UnitOfWork.QuestionnaireVersions
                .OfType<Torrira.SAT.DAL.Entities.QuestionnaireVersion>()
                .Include("Questionnaire")
                .Include("SurveyOption")
                .Include("Blocks.Items")
                .Include("Blocks.Theme")
                .FirstOrDefault(x => x.Questionnaire.Id == this.QuestionnaireId && x.Version == 0);

            // Questions that have no block are excluded, and only version 0 questions of this
            // questionnaire are loaded, each with its variables.
            UnitOfWork.BlockItems
                .OfType<Torrira.SAT.DAL.Entities.Question>()
                .Where(x => x.Block != null && x.Block.QuestionnaireId == this.QuestionnaireId && x.Version == 0)
                .Include("Variables")
                .ToArray();
        }

        /// <summary>
        /// Loads a single block's questions in depth: texts, settings, variables with choice texts
        /// and settings, and both kinds of actions. The version query here has no Version filter,
        /// unlike EagerLoadQuestionnaire.
        /// </summary>
        public void EagerLoadBlock(int blockId)
        {
            UnitOfWork.QuestionTypes
                .OfType<Torrira.SAT.DAL.Entities.QuestionType>()
                .Include("QuestionTypeGroup")
                .Include("QuestionTypeSettingDefinitions.QuestionSettingDefinition")
                .ToArray();

            UnitOfWork.QuestionnaireVersions
                .OfType<Torrira.SAT.DAL.Entities.QuestionnaireVersion>()
                .Include("Questionnaire")
                .Include("SurveyOption")
                .FirstOrDefault(x => x.Questionnaire.Id == this.QuestionnaireId);

            UnitOfWork.BlockItems
                .OfType<Torrira.SAT.DAL.Entities.Question>()
                .Where(x => x.Block != null && x.Block.Id == blockId)
                .Include("Titles")
                .Include("Texts")
                .Include("ShortTexts")
                .Include("Settings")
                .Include("Variables.ChoiceList.Choices.Texts")
                .Include("Variables.ChoiceList.Choices.ChoiceSettings")
                .Include("PreLoadActions")
                .Include("PostAnswerActions")
                .ToArray();
        }

        /// <summary>
        /// Works like EagerLoadBlock but for one question. It adds TranslatableQuestionSettings and
        /// leaves out the pre-load and post-answer actions.
        /// </summary>
        public void EagerLoadQuestion(int questionId)
        {
            UnitOfWork.QuestionTypes
                .OfType<Torrira.SAT.DAL.Entities.QuestionType>()
                .Include("QuestionTypeGroup")
                .Include("QuestionTypeSettingDefinitions.QuestionSettingDefinition")
                .ToArray();

            UnitOfWork.QuestionnaireVersions
                .OfType<Torrira.SAT.DAL.Entities.QuestionnaireVersion>()
                .Include("Questionnaire")
                .Include("SurveyOption")
                .FirstOrDefault(x => x.Questionnaire.Id == this.QuestionnaireId);

            UnitOfWork.BlockItems
                .OfType<Torrira.SAT.DAL.Entities.Question>()
                .Where(x => x.Id == questionId)
                .Include("Titles")
                .Include("Texts")
                .Include("ShortTexts")
                .Include("Settings")
                .Include("TranslatableQuestionSettings")
                .Include("Variables.ChoiceList.Choices.Texts")
                .Include("Variables.ChoiceList.Choices.ChoiceSettings")
                .ToArray();
        }

        /// <summary>
        /// Loads one choice list by id with the texts, translatable settings and settings of its
        /// choices.
        /// </summary>
        public void EagerLoadChoices(int choiceListId)
        {
            UnitOfWork.ChoiceLists
                .OfType<Torrira.SAT.DAL.Entities.ChoiceList>()
                .Where(x => x.Id == choiceListId)
                .Include("Choices.Texts")
                .Include("Choices.TranslatableChoiceSettings")
                .Include("Choices.ChoiceSettings")
                .ToArray();
        }

        /// <summary>
        /// Loads a block's questions with their variables and the properties of their pre-load and
        /// post-answer actions.
        /// </summary>
        public void EagerLoadBlockValues(int blockId)
        {
            UnitOfWork.BlockItems
                .OfType<Torrira.SAT.DAL.Entities.Question>()
                .Where(x => x.Block != null && x.Block.Id == blockId)
                .Include("Variables")
                .Include("PreLoadActions.Properties")
                .Include("PostAnswerActions.Properties")
                .ToArray();
        }

        /// <summary>
        /// Loads every variable of one question with its settings, their definitions, skip logic
        /// conditions with the variables they evaluate, and choice texts and settings.
        /// </summary>
        public void EagerLoadVariables(int questionId)
        {
            UnitOfWork.Variables
                .OfType<Torrira.SAT.DAL.Entities.Variable>()
                .Where(x => x.QuestionId == questionId)
                .Include("TranslatableVariableSettings")
                .Include("TranslatableVariableSettings.VariableSettingDefinition")
                .Include("Settings")
                .Include("Settings.VariableSettingDefinition")
                .Include("SkipLogic.SkipLogicConditions.VariableToEvaluate")
                .Include("ChoiceList.Choices.Texts")
                .Include("ChoiceList.Choices.ChoiceSettings")
                .ToArray();
        }

        /// <summary>
        /// Variables are matched by name only. An empty name list matches no variables, and a
        /// duplicate name has no further effect.
        /// </summary>
        public void EagerLoadVariables(IEnumerable<string> variableNames)
        {
            UnitOfWork.Variables
                .OfType<Torrira.SAT.DAL.Entities.Variable>()
                .Where(x => variableNames.Contains(x.Name))
                .Include("TranslatableVariableSettings")
                .Include("TranslatableVariableSettings.VariableSettingDefinition")
                .Include("Settings")
                .Include("Settings.VariableSettingDefinition")
                .Include("SkipLogic.SkipLogicConditions.VariableToEvaluate")
                .Include("ChoiceList")
                .Include("ChoiceList.Choices")
                .Include("ChoiceList.Choices.Texts")
                .Include("ChoiceList.Choices.ChoiceSettings")
                .ToArray();
        }

        /// <summary>
        /// Loads the question's variables with their settings and with the other variables that
        /// share each variable's choice list.
        /// </summary>
        public void EagerLoadDrilldown(int questionId)
        {
            UnitOfWork.Variables
                .OfType<Torrira.SAT.DAL.Entities.Variable>()
                .Where(x => x.QuestionId == questionId)
                .Include("TranslatableVariableSettings")
                .Include("TranslatableVariableSettings.VariableSettingDefinition")
                .Include("Settings")
                .Include("Settings.VariableSettingDefinition")
                .Include("ChoiceList.Variables")
                .ToArray();
        }
        #region Facades
        /// <summary>
        /// Every facade getter below builds a new facade and entity builder on each access, so two
        /// reads of the same property never return the same instance.
        /// </summary>
        public IQuestionTypeFacade QuestionTypes
        {
            get { return new QuestionTypeFacade(UnitOfWork, this, new EntityBuilder<IQuestionType, Torrira.SAT.DAL.Entities.QuestionType>(UnitOfWork)); }
        }

        public IQuestionTypeStyleFacade QuestionTypeStyles
        {
            get { return new QuestionTypeStyleFacade(UnitOfWork, this, new EntityBuilder<IQuestionTypeStyle, Torrira.SAT.DAL.Entities.QuestionTypeStyle>(UnitOfWork)); }
        }

        public IBlockFacade Blocks
        {
            get { return new BlockFacade(UnitOfWork, this, new EntityBuilder<IQuestionsRandomization, Torrira.SAT.DAL.Entities.QuestionsRandomization>(UnitOfWork)); }
        }

        public IBlockRandomizationFacade BlockRandomizations
        {
            get { return new BlockRandomizationFacade(UnitOfWork, this); }
        }

        public IQuestionFacade Questions
        {
            get { return new QuestionFacade(UnitOfWork, this, new EntityBuilder<IQuestion, Torrira.SAT.DAL.Entities.Question>(UnitOfWork)); }
        }

        public IVariableFacade Variables
        {
            get { return new VariableFacade(UnitOfWork, this, new EntityBuilder<IVariable, Torrira.SAT.DAL.Entities.Variable>(UnitOfWork)); }
        }

        public IMessageFacade Messages
        {
            get { return new MessageFacade(UnitOfWork, this); }
        }

        public IThemeDefaultTextFacade ThemeDefaultTexts
        {
            get { return new ThemeDefaultTextFacade(UnitOfWork, this); }
        }

        public IChoiceListFacade ChoiceLists
        {
            get { return new ChoiceListFacade(UnitOfWork, this, new EntityBuilder<IChoiceList, Torrira.SAT.DAL.Entities.ChoiceList>(UnitOfWork)); }
        }

        public ICategoryFacade Categories
        {
            get { return new CategoryFacade(UnitOfWork, this, new EntityBuilder<IQuestionCategory, Torrira.SAT.DAL.Entities.QuestionCategory>(UnitOfWork), new EntityBuilder<IThemeCategory, Torrira.SAT.DAL.Entities.ThemeCategory>(UnitOfWork)); }
        }

        public IShortcutFacade Shortcuts
        {
            get { return new ShortcutFacade(UnitOfWork, this); }
        }

        public ISkipLogicFacade SkipLogics
        {
            get { return new SkipLogicFacade(UnitOfWork, this); }
        }

        public IQuestionActionFacade QuestionActions
        {
            get { return new QuestionActionFacade(UnitOfWork, this, new EntityBuilder<IQuestionPreLoadAction, Torrira.SAT.DAL.Entities.QuestionPreLoadAction>(UnitOfWork), new EntityBuilder<IQuestionPostAnswerAction, Torrira.SAT.DAL.Entities.QuestionPostAnswerAction>(UnitOfWork)); }
        }

        public IThemeFacade Themes
        {
            // The theme builder takes its language from the version's survey option, so reading
            // Themes loads the version and can throw ItemNotFoundException.
            get { return new ThemeFacade(UnitOfWork, new ThemeBuilder(UnitOfWork, QuestionnaireVersion.SurveyOption.DefaultLanguage)); }
        }

        public ISimulationFacade Simulations
        {
            get { return new SimulationFacade(UnitOfWork, this); }
        }

        public IParserFacade EquationParser
        {
            get { return new ParserFacade(UnitOfWork, this); }
        }
        #endregion facades
        #region Integrity Management
        /// <summary>
        /// Delegates to a new validator on each call. Conflicts are collected in the list passed
        /// in, and by default the validator is told to raise an exception.
        /// </summary>
        public void VerifyQuestionnaireIntegrityBeforeDelete(int questionnaireId, IBlock deleteBlock, IEnumerable<int> questionIds, IEnumerable<IVariable> variables, List<string> conflicts, IntegrityCheckType checkType = IntegrityCheckType.RaiseException)
        {
            new QuestionnaireIntegrityValidator(this, UnitOfWork).VerifyBeforeDelete(questionnaireId, deleteBlock, questionIds, variables, conflicts, checkType);
        }

        /// <summary>
        /// With RaiseException, the given exception is thrown. With Verify, its message is
        /// translated into the session language and added to messages (when not null), and nothing
        /// is changed. With any other check type, the referencing entity is removed or cleared. The
        /// type checks run in order, and the first match wins.
        /// </summary>
        public void HandleReferentialError(IEntity entity, Exception exception, IntegrityCheckType checkType, List<string> messages, string setting = null)
        {
            if (checkType == IntegrityCheckType.RaiseException)
            {
                throw exception;
            }
            if (checkType == IntegrityCheckType.Verify)
            {
                if (messages != null)
                {
                    messages.Add(Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate(exception.Message, SessionInformation.Language));
                }
                return;
            }

            if (entity is ISkipLogicCondition)
            {
                // A skip logic condition is deleted by its id.
                SkipLogics.DeleteSkipLogicCondition(entity.Id);
                return;
            }
            // An action, given as the interface or as either concrete action type, is passed to
            // the action facade for deletion.
            if (entity is IQuestionAction || entity is DAL.Entities.QuestionPreLoadAction || entity is DAL.Entities.QuestionPostAnswerAction)
            {
                QuestionActions.Delete((IQuestionAction)entity);
                return;
            }
            // For a question, only the named setting is cleared to null. A question passed without
            // a setting falls through to the checks below.
            if (entity is IQuestion && setting != null)
            {
                Questions.SetSetting<string>((IQuestion)entity, setting, null);
                return;
            }
            if (entity is IQuestionsRandomization)
            {
                // The randomization is deleted from the block that it refers to itself.
                IQuestionsRandomization blockRandomization = ((IQuestionsRandomization)entity);
                Blocks.DeleteQuestionsRandomization(blockRandomization.Block, (IQuestionsRandomization)entity);
                return;
            }
            if(entity is IBlocksRandomization)
            {
                // A block randomization condition is deleted by its id.
                BlockRandomizations.DeleteCondition(entity.Id);
                return;
            }

            // A shortcut is deleted by its id. An entity matching none of the checks above is left
            // unchanged.
            if (entity is IShortcut)
            {
                Shortcuts.Delete(entity.Id);
            }
        }

        #endregion
        #region Changes Tracking

        public void RemoveLanguage(string _language)
        {
            // The language code is matched case-insensitively with the invariant culture, and only
            // the first match is removed. An unknown code does nothing. The removal reaches the
            // database only when changes are next saved.
            IQuestionnaireLanguage language = QuestionnaireVersion.Languages.FirstOrDefault(lang => lang.Language.Equals(_language, StringComparison.InvariantCultureIgnoreCase));
            if (language != null)
            {
                UnitOfWork.QuestionnaireLanguages.Remove(language);
            }
        }

        public void ClearQuestionnaireVersion(bool _defaultSecurityCheck = false)
        {
            // For version 0, the reset change log entry is written at once rather than queued, so
            // it is recorded even if the emptying or the save below fails.
            if (QuestionnaireVersion.Version == 0)
            {
                DataContext.Current.ChangeLog.AppendResetChangeLog(QuestionnaireId, UserId, ChangeLogObjectType.Questionnaire, Questionnaire.Id, Questionnaire.Name);
            }
            // Enables the longer timeout before emptying, since EmptyQuestionnaireVersion runs as
            // part of the same unit of work.
            UnitOfWork.EnableLongOperationTimeout();
            UnitOfWork.EmptyQuestionnaireVersion(QuestionnaireVersion);
            // The security check defaults to false, so a cleared version is saved without a
            // permission check unless the caller asks for one. Modification dates are still
            // updated.
            SaveChanges(_defaultSecurityCheck);
        }

        /// <summary>
        /// Saves all changes
        /// </summary>
        public void SaveChanges()
        {
            // Uses the unit of work's default for the permission check and always updates the
            // modification dates.
            SaveChanges(UnitOfWork.DefaultSecurityCheck);
        }

        /// <summary>
        /// Saves the changes made to the questionnaire
        /// </summary>
        /// <param name="defaultSecurityCheck">True if we should check that the session user has permission to edit the questionnaire</param>
        public void SaveChanges(bool defaultSecurityCheck)
        {
            SaveChanges(defaultSecurityCheck, true);
        }

        /// <summary>
        /// Follows the same steps as SaveChanges(bool, bool), except that the survey update is
        /// controlled by its own flag and calls UpdateModifiedPublicSurvey.
        /// </summary>
        public void SaveChangesForPublicContent(bool defaultSecurityCheck, bool updateQuestionnaireModificationDate, bool updateSurveyModificationDate = false)
        {
            // The permission check runs before anything is stamped or saved. A denial throws
            // PermissionDeniedException and leaves the post-save queue unchanged.
            if (defaultSecurityCheck)
            {
                // Check the user has permission to make this change
                if (!DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, Questionnaire.Id, UserId)) throw new PermissionDeniedException();
            }
            if (updateQuestionnaireModificationDate)
            {
                // The version and its questionnaire are both stamped with the current UTC time and
                // the user id, and these stamps are saved in the same call below.
                QuestionnaireVersion.LastModificationDate = DateTime.UtcNow;
                QuestionnaireVersion.LastModifiedBy = UserId;
                Questionnaire.LastModificationDate = DateTime.UtcNow;
                Questionnaire.LastModifiedBy = UserId;
            }
            try
            {
                UnitOfWork.SaveChanges();
            }
            catch (Exception ex)
            {

                // The SqlException is looked for on the exception itself or one level down in
                // InnerException. Deeper nesting is not examined.
                SqlException exception = null;
                if (ex is SqlException)
                {
                    exception = (SqlException)ex;
                }
                else if (ex.InnerException != null && ex.InnerException is SqlException)
                {
                    exception = (SqlException)ex.InnerException;
                }
                // Only the first SQL error is checked. Its marker prefix, followed by a colon, is
                // removed to form the item text. For example, "##ErrorMessage_DuplicateItem##:Q1"
                // becomes "Q1", reported as a duplicate IVariable.
                if (exception != null && exception.Errors.Count > 0 && exception.Errors[0].Message.StartsWith("##ErrorMessage_DuplicateItem##"))
                {
                    throw new ItemAlreadyExistsException(typeof(Entities.IVariable), exception.Errors[0].Message.Replace("##ErrorMessage_DuplicateItem##:", ""));
                }
                else
                {
                    // Any other failure is rethrown with its original stack trace, and the
                    // post-save queue is kept.
                    throw;
                }
            }
            // The survey update runs only after a successful save, so a failed save never marks
            // the survey as modified.
            if (updateSurveyModificationDate)
            {
                DataContext.Current.Survey.UpdateModifiedPublicSurvey(Questionnaire.Id, UserId);
            }

            // Actions run in the order they were queued. A failing action is logged and the rest
            // still run. Because the loop re-checks Count, actions queued while draining also run
            // before the queue is dropped.
            while (postSaveOperations != null && postSaveOperations.Count > 0)
            {
                var action = postSaveOperations.Dequeue();
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            postSaveOperations = null;
        }
        /// <summary>
        /// Saves the changes made to the questionnaire
        /// </summary>
        /// <param name="defaultSecurityCheck">True if we should check that the session user has permission to edit the questionnaire</param>
        public void SaveChanges(bool defaultSecurityCheck, bool updateQuestionnaireModificationDate)
        {

            // Same permission rule as above: no change is stamped or saved for a user without
            // ModifyQuestionnaire on this questionnaire.
            if (defaultSecurityCheck)
            {
                // Check the user has permission to make this change
                if (!DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, Questionnaire.Id, UserId)) throw new PermissionDeniedException();
            }
            if (updateQuestionnaireModificationDate)
            {
                QuestionnaireVersion.LastModificationDate = DateTime.UtcNow;
                QuestionnaireVersion.LastModifiedBy = UserId;
                Questionnaire.LastModificationDate = DateTime.UtcNow;
                Questionnaire.LastModifiedBy = UserId;
            }
            try
            {
                // Same error translation as SaveChangesForPublicContent: duplicate-item SQL errors
                // become ItemAlreadyExistsException, and everything else is rethrown.
                UnitOfWork.SaveChanges();
            }
            catch (Exception ex)
            {

                SqlException exception = null;
                if (ex is SqlException)
                {
                    exception = (SqlException)ex;
                }
                else if (ex.InnerException != null && ex.InnerException is SqlException)
                {
                    exception = (SqlException)ex.InnerException;
                }
                if (exception != null && exception.Errors.Count > 0 && exception.Errors[0].Message.StartsWith("##ErrorMessage_DuplicateItem##"))
                {
                    throw new ItemAlreadyExistsException(typeof(Entities.IVariable), exception.Errors[0].Message.Replace("##ErrorMessage_DuplicateItem##:", ""));
                }
                else
                {
                    throw;
                }
            }
            // Here the survey is marked as modified only when the questionnaire dates were
            // updated, and UpdateModified is used instead of the public-survey variant.
            if (updateQuestionnaireModificationDate)
            {
                DataContext.Current.Survey.UpdateModified(Questionnaire.Id, UserId);
            }

            // Post-save operations are drained exactly as in SaveChangesForPublicContent: in queue
            // order, with errors logged and not rethrown.
            while (postSaveOperations != null && postSaveOperations.Count > 0)
            {
                var action = postSaveOperations.Dequeue();
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            postSaveOperations = null;
        }




        /// <summary>
        /// The queue is created on first use. Queued operations run only after the next successful
        /// save, through either SaveChanges overload or SaveChangesForPublicContent.
        /// </summary>
        public void AddPostSaveOperation(Action operation)
        {
            if (postSaveOperations == null)
            {
                postSaveOperations = new Queue<Action>();
            }
            postSaveOperations.Enqueue(operation);
        }

        /// <summary>
        /// objectType, objectId and name are captured when this method is called, not when the
        /// entry is written after the save.
        /// </summary>
        public void AppendCreationChangeLog(ChangeLogObjectType objectType, int objectId, string name)
        {
            AddPostSaveOperation
            (
                () =>
                {
                    // Runs only after a successful save. Any exception it throws is logged by the
                    // drain loop, not raised to the caller.
                    DataContext.Current.ChangeLog.AppendCreationChangeLog(QuestionnaireId, UserId, objectType, objectId, name);
                }
            );
        }

        public void AppendUpdateChangeLog(ChangeLogObjectType objectType, int objectId, string name)
        {
            AddPostSaveOperation
            (
                () =>
                {
                    // Same deferral as AppendCreationChangeLog: the update entry is written only
                    // after a successful save.
                    DataContext.Current.ChangeLog.AppendUpdateChangeLog(QuestionnaireId, UserId, objectType, objectId, name);
                }
            );
        }
        public void AppendDeleteChangeLog(ChangeLogObjectType objectType, int objectId, string name)
        {
            AddPostSaveOperation
            (
                () =>
                {
                    // Same deferral: the delete entry is written only after the save that removes
                    // the object succeeds.
                    DataContext.Current.ChangeLog.AppendDeleteChangeLog(QuestionnaireId, UserId, objectType, objectId, name);
                }
            );
        }
        public void AppendCopyChangeLog(ChangeLogObjectType objectType, int objectId, string name, string sourceName)
        {
            AddPostSaveOperation
            (
                () =>
                {
                    // The source name is captured along with the other values and written only
                    // after a successful save.
                    DataContext.Current.ChangeLog.AppendCopyChangeLog(QuestionnaireId, UserId, objectType, objectId, name, sourceName);

                }
            );
        }

        /// <summary>
        /// Appends change log with description
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="objectType"></param>
        /// <param name="objectId"></param>
        /// <param name="description"></param>
        public void AppendChangeLogWithDescription(ChangeLogEventType eventType, ChangeLogObjectType objectType, int objectId, string name, string description)
        {
            AddPostSaveOperation
            (
                () =>
                {
                    // Unlike the other change log methods, this one goes through
                    // DataContext.System and also passes ClientId.
                    DataContext.System.AppendChangeLogWithDescription(QuestionnaireId, ClientId, UserId, eventType, objectType, objectId, name, description);
                }
            );
        }
        #endregion
        public IEnumerable<IQuestionnaire> SearchQuestionnaire(string text)
        {
            // Does a substring match on the name, ordered by name. The returned query is deferred
            // and runs each time it is enumerated.
            return UnitOfWork.Questionnaires.GetQueryable().Where(x => x.Name.Contains(text)).OrderBy(q => q.Name);
        }
    }
}
#pragma warning restore CS0168 // Variable is declared but never used
