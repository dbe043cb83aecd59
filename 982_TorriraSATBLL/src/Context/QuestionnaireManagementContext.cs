/*
 * Implements questionnaire management on top of a unit of work, which the constructor receives
 * together with two entity builders. Creation builds a questionnaire and its first version,
 * optionally with an initial block, and saves once. It then records an editor page configuration
 * that needs the ids read after that save. Publishing and restoring call the unit of work first
 * and save, then update respondent change tracking, question references and the system change log.
 * Deletions run on a fresh unit of work for the same client with a long operation timeout, while
 * lookups and listings query the shared unit of work directly.
 */
using Evsano.API.Entities;
using Evsano.API.Logging;
using Evsano.Data;
using Evsano.Data.DTO;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Torrira.SAT.BLL.Context
{
    public class QuestionnaireManagementContext : BaseContext, Evsano.API.SAT.IQuestionnaireManagementContext, IDisposable
    {
        /// <summary>
        /// Builders come only through the internal constructor, so instances are created inside
        /// this assembly with the builders supplied by the caller.
        /// </summary>
        private IEntityBuilder<IQuestionnaireVersion> questionnaireVersionBuilder { get; set; }

        private IEntityBuilder<IQuestionnaire> questionnaireBuilder { get; set; }

        internal QuestionnaireManagementContext(Evsano.API.SAT.IUnitOfWork _unitOfWork, IEntityBuilder<IQuestionnaire> _questionnaireBuilder, IEntityBuilder<IQuestionnaireVersion> _questionnaireVersionBuilder)
        {
            UnitOfWork = _unitOfWork;
            this.questionnaireVersionBuilder = _questionnaireVersionBuilder;
            this.questionnaireBuilder = _questionnaireBuilder;
        }
        /// <summary>
        /// Each read of this property builds a new facade and entity builder over the shared unit
        /// of work; nothing is cached.
        /// </summary>
        public Evsano.API.SAT.IQuestionTypeFacade QuestionTypes
        {
            get
            {
                return new BLL.Facades.QuestionTypeFacade(UnitOfWork, new DAL.Entities.Builders.EntityBuilder<IQuestionType, DAL.Entities.QuestionType>(UnitOfWork));
            }
        }

        public Evsano.API.SAT.IMessageFacade ErrorMessages
        {
            get
            {
                return new BLL.Facades.MessageFacade(UnitOfWork);
            }
        }

        public IQuestionnaire GetQuestionnaire(int _id)
        {
            return UnitOfWork.Questionnaires.FindById(_id);
        }

        /// <summary>
        /// With withCopy false the new version gets one block named like the questionnaire plus an
        /// editor page configuration pointing at it; with withCopy true neither is created.
        /// </summary>
        public IQuestionnaire CreateQuestionnaire(int id, string name, string description, string cultureCode, int clientId, bool useS2, int createdBy, bool withCopy = false)
        {
            // Both validations and the id check run before any builder is called, so rejected
            // input builds no entities.
            ValidateCultureCode(cultureCode);
            ValidateName(name);

            // The caller supplies the id; for example id 0 throws with the message
            // "##ErrorMessage_InvalidParameter##:QuestionnaireId;0".
            if (id <= 0)
            {
                throw new ArgumentException(string.Format("##ErrorMessage_InvalidParameter##:QuestionnaireId;{0}", id));
            }

            var questionnaire = this.questionnaireBuilder.Build();
            questionnaire.Id = id;
            questionnaire.ContextId = clientId;
            questionnaire.UseS2 = useS2;
            questionnaire.Name = name;
            questionnaire.Description = description;
            questionnaire.CreationDate = DateTime.UtcNow;
            questionnaire.CreatedBy = createdBy;

            var questionnaireVersion = this.questionnaireVersionBuilder.Build();
            questionnaireVersion.Questionnaire = questionnaire;
            questionnaire.CreationDate = DateTime.UtcNow;
            questionnaire.CreatedBy = createdBy;

            IBlock block = null;
            if (!withCopy)
            {
                block = new DAL.Entities.Builders.EntityBuilder<IBlock, DAL.Entities.Block>(UnitOfWork).Build();
                block.Name = name;
                questionnaireVersion.AddBlock(block);
                UnitOfWork.Blocks.Add(block);
            }

            // The default language is stored lower-cased while AddLanguage gets the code as given,
            // e.g. "fr-CA" becomes default "fr-ca" but is added as "fr-CA".
            questionnaireVersion.SurveyOption.DefaultLanguage = cultureCode.ToLower();
            questionnaireVersion.Theme.Name = name;
            questionnaireVersion.AddLanguage(cultureCode);
            // The editor configuration below reads block.Id and questionnaireVersion.Id, so it has
            // to come after this save.
            UnitOfWork.SaveChanges();

            if (block != null)
            {
                var settings = new QuestionnaireEditorResult() { BlockId = block.Id };
                DataContext.Current.Configuration.CreateUserPageConfiguration(
                    UserPageConfigurationType.QuestionnaireEditor,
                    createdBy,
                    questionnaireVersion.Id,
                    key: null, settings: TorriraSerializer.Serialize(settings));
            }

            return questionnaire;
        }

        public IQuestionnaireVersion PublishQuestionnaire(int id, int userId)
        {
            // Convenience overload that discards the messages output.
            return PublishQuestionnaire(id, userId, out var messages);
        }

        public IQuestionnaireVersion PublishQuestionnaire(int id, int userId, out IEnumerable<LogEntry> messages)
        {
            // This method never adds entries, so callers of the out overload always receive an
            // empty sequence.
            messages = Array.Empty<LogEntry>();
            // The questionnaire is saved with its modification stamp before tracking and the
            // change log are touched, so those later steps act on an already saved publish.
            var entity = UnitOfWork.PublishQuestionnaire(id, 0, userId);
            entity.LastModificationDate = DateTime.UtcNow;
            entity.LastModifiedBy = userId;
            UnitOfWork.SaveChanges();

            // Response change tracking on the respondent store is synchronised with the published
            // version's mode, on every publish, so a mode switched back to NoTracking is actively
            // disabled.
            if (entity.SurveyOption.ResponseChangeTrackingMode == (byte)Evsano.API.Enums.ResponseChangeTrackingMode.NoTracking)
            {
                // The respondent store is indexed by the questionnaire id passed in, not by the
                // published version's id.
                DataContext.Current.Respondent[id].DisableResponseChangeTracking();
            }
            else
            {
                // The mode is stored as a byte on the survey options and cast back to the enum for
                // the respondent store.
                DataContext.Current.Respondent[id].EnableResponseChangeTracking((Evsano.API.Enums.ResponseChangeTrackingMode)entity.SurveyOption.ResponseChangeTrackingMode, entity.SurveyOption.ResponseChangeTrackingVariables);
            }

            // The description token carries the questionnaire name and the published version
            // number, separated by a semicolon.
            DataContext.System.AppendChangeLogWithDescription(id, entity.Questionnaire.ContextId, userId, ChangeLogEventType.Deploy, ChangeLogObjectType.Questionnaire, entity.Id, entity.Questionnaire.Name, string.Format("##ChangeLog_QuestionnaireDeploy:{0};{1}##", entity.Questionnaire.Name, entity.Version));
            return entity;
        }

        public IQuestionnaireVersion RestoreQuestionnaireVersion(IQuestionnaireVersion restoreVersion, int userId)
        {
            // References are rebuilt and choice lists reset on the editing version returned by the
            // restore, not on the version passed in.
            var editingVersion = UnitOfWork.RestoreQuestionnaire(restoreVersion.Questionnaire.Id, restoreVersion.Version, userId);
            CreateQuestionnaireReferences(editingVersion.Questionnaire.Id, userId);
            //restore compiled json for multilingual questions
            foreach (var choiceList in editingVersion.ChoiceLists)
            {
                // Every choice list of the editing version has its compiled JSON set to an empty
                // string before the single save below.
                choiceList.CompiledJSON = string.Empty;
            }
            UnitOfWork.SaveChanges();

            DataContext.System.AppendChangeLogWithDescription(restoreVersion.Questionnaire.Id, editingVersion.Questionnaire.ContextId, userId, ChangeLogEventType.Restore, ChangeLogObjectType.Questionnaire, editingVersion.Id, editingVersion.Questionnaire.Name, string.Format("##ChangeLog_QuestionnaireRestore:{0};{1}##", editingVersion.Questionnaire.Name, restoreVersion.Version));
            return editingVersion;
        }

        /// <summary>
        /// Helper method to generate and save references for a questionnaire version
        /// </summary>
        /// <param name="questionnaireId">The Id of the questionnaire</param>
        /// <param name="userId">The user performing the action</param>
        private void CreateQuestionnaireReferences(int questionnaireId, int userId)
        {
            // Questions are read through a separate questionnaire context for the same client, and
            // references are written through that context.
            var context = ContextProvider.GetQuestionnaireContext(UnitOfWork.ClientId, questionnaireId, userId);
            // Questions are collected from the items of every block; items that are not questions
            // are skipped.
            foreach (var question in context.QuestionnaireVersion.Blocks.SelectMany(block => block.Items.OfType<IQuestion>(), (block, question) => question))
            {
                using (var indexer = new Evsano.API.Indexers.QuestionReferencesIndexer(context))
                {
                    // Existing references are deleted before new ones are indexed, so a question
                    // does not keep its old references alongside the new set.
                    context.Questions.DeleteReferences(question);
                    indexer.CreateIndexedQuestionReferences(question);
                }
            }
        }

        public void UpdateQuestionnaire(int id, string name, string description, bool useS2, int userId)
        {
            var questionnaire = UnitOfWork.Questionnaires.FindById(id);
            questionnaire.Name = name;
            questionnaire.Description = description;
            questionnaire.UseS2 = useS2;
            questionnaire.LastModificationDate = DateTime.UtcNow;
            questionnaire.LastModifiedBy = userId;

            UnitOfWork.SaveChanges();
        }

        public void DeleteQuestionnaire(int id)
        {
            var questionnaire = UnitOfWork.Questionnaires.FindById(id);
            // A missing questionnaire makes this a no-op; otherwise the lookup here only checks
            // existence and the entity actually deleted is loaded again through the new unit of
            // work.
            if (questionnaire != null)
            {
                var context = ContextProvider.CreateUnitOfWork(UnitOfWork.ClientId, 0);
                context.EnableLongOperationTimeout();
                var question = context.Questionnaires.FindById(id);
                context.DeleteQuestionnaire(question);
            }
        }

        public void DeleteQuestionnaireVersion(IQuestionnaireVersion questionnaire)
        {
            var context = ContextProvider.CreateUnitOfWork(UnitOfWork.ClientId, 0);
            context.EnableLongOperationTimeout();
            context.DeleteQuestionnaireVersion(questionnaire);
        }

        public void DeleteQuestionnaireVersions(IEnumerable<IQuestionnaireVersion> versions)
        {
            var context = ContextProvider.CreateUnitOfWork(UnitOfWork.ClientId, 0);
            context.EnableLongOperationTimeout();
            // Versions are deleted from the highest version number down, e.g. 3, then 2, then 1,
            // regardless of the input order.
            foreach (var version in versions.OrderByDescending(x => x.Version))
            {
                context.DeleteQuestionnaireVersion(version);
            }
        }

        public IQuestionnaire GetQuestionnaireByName(string _questionnaireName)
        {
            // Matches the name exactly and returns null when nothing matches; with several matches
            // the result depends on query order, since none is given.
            return UnitOfWork.Questionnaires.FindWhere(_q => _q.Name == _questionnaireName).FirstOrDefault();
        }

        public IQuestionnaireVersion GetEditQuestionnaire(IQuestionnaire _questionnaire)
        {
            return _questionnaire.GetEditionVersion();
        }
        public IQuestionnaireVersion GetEditQuestionnaire(int questionnaireId)
        {
            // Picks the version with the highest version number for the questionnaire, or null
            // when it has none.
            return UnitOfWork.QuestionnaireVersions.FindWhere(_q => _q.Questionnaire.Id == questionnaireId).OrderByDescending(x => x.Version).FirstOrDefault();
        }

        public System.Collections.IEnumerable GetQuestionnaireListForDropDown()
        {
            // The list is materialised here as anonymous Value/Label pairs ordered by name.
            return UnitOfWork.Questionnaires.GetQueryable().OrderBy(q => q.Name).Select(q => new { Value = q.Id, Label = q.Name }).ToList();
        }

        public System.Collections.IEnumerable GetQuestionnaireListForDropDown(int[] questionnaireIds)
        {
            // Unlike the overload above, this returns the questionnaire entities themselves,
            // limited to the given ids; an empty array yields an empty list.
            return UnitOfWork.Questionnaires.GetQueryable().Where(q => questionnaireIds.Contains(q.Id)).OrderBy(q => q.Name).ToList();
        }

        public IEnumerable<IQuestionnaire> GetAllQuestionnaires(int? ownerId = null)
        {
            // A null ownerId returns every questionnaire; the query is returned without being
            // enumerated here.
            return UnitOfWork.Questionnaires.GetQueryable()
                .Where(x => !ownerId.HasValue || x.CreatedBy == ownerId.Value)
                .OrderBy(q => q.Name);
        }

        public object GetQuestionnaireDeployInfo(int surveyId)
        {
            DeployInfoDTO info = null;
            //Get the latest published version
            IQuestionnaire survey = GetQuestionnaire(surveyId);

            // Versions without a published date are ignored, and an unknown survey id also leaves
            // this null, so the method returns null.
            IQuestionnaireVersion lastPublishVersion = survey?.Versions.Where(x => x.PublishedDate != null).OrderByDescending(x => x.PublishedDate).FirstOrDefault();

            if (lastPublishVersion != null)
            {
                info = new DeployInfoDTO();

                info.PublishedDate = lastPublishVersion.PublishedDate;
                info.PublishedBy = lastPublishVersion.PublishedBy;
                info.QuestionnaireLastModificationDate = lastPublishVersion.Questionnaire.LastModificationDate;

                // The theme date comes from the version numbered 0, not from the last published
                // version.
                info.ThemeLastModificationDate = survey.Versions.Where(x => x.Version == 0).Select(x => x.Theme.LastModificationDate).FirstOrDefault();
            }

            return info;
        }

        public ITheme GetThemeById(int id)
        {
            return UnitOfWork.Themes.FindById(id);
        }

        public IEnumerable<ILibraryTheme> GetLibraryThemes(int? ownerId = null)
        {
            // A null ownerId returns library themes from every owner.
            return UnitOfWork.Themes.OfType<DAL.Entities.LibraryTheme>().Where(t => ownerId == null || t.CreatedBy == ownerId);
        }

        public IQuestionCategory CreateQuestionCategory(string name)
        {
            // The category is built, named and saved in one call and returned after the save.
            var category = new DAL.Entities.Builders.EntityBuilder<IQuestionCategory, DAL.Entities.QuestionCategory>(UnitOfWork).Build();
            category.Name = name;
            UnitOfWork.SaveChanges();
            return category;
        }

        public IThemeCategory CreateThemeCategory(string name)
        {
            var category = new DAL.Entities.Builders.EntityBuilder<IThemeCategory, DAL.Entities.ThemeCategory>(UnitOfWork).Build();
            category.Name = name;
            UnitOfWork.SaveChanges();
            return category;
        }

        public IEnumerable<ICategory> GetAllCategories()
        {
            // The unit of work's category set is ordered by name.
            return UnitOfWork.Categories.FindAll().OrderBy(category => category.Name).AsEnumerable();
        }
    }
}
