/*
 * Manages survey questions through a unit of work. It creates questions with checked names that
 * are unique in their questionnaire, finds them in several ways, and deletes them along with their
 * logic, variables, settings, actions and index references. It also copies them, renaming
 * variables and duplicating choice lists and setting logic. Settings and translatable settings go
 * through shared helpers that reuse stored rows in order, add missing ones and remove the rest.
 * Many methods read context.QuestionnaireId, so a questionnaire context must be set first. Most
 * changes are only staged in the unit of work (DeleteFiles is the one method here that calls
 * SaveChanges), while text copying, moving and search run stored procedures directly.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;

using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.API.Utilities;
using Evsano.Framework.Utilities;
using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Indexers;
using Evsano.API.Library;
using Evsano.Model.SAT.Enums;
using Evsano.Model.ClientDatabase;
using Torrira.SAT.DAL.Entities;
using Torrira.SAT.DAL.Entities.Builders;

using Evsano.Data;
using Torrira.SurveyEngine.Parser;

using Evsano.Utilities;
using MelviVio.Web.Controls.Grids;
using Evsano.Framework.Configuration;
using System.Data.SqlClient;
using Torrira.Diagnostic;
using Torrira.SurveyEngine;

namespace Torrira.SAT.BLL.Facades
{
    public class QuestionFacade : EntityFacade<IQuestion>, IQuestionFacade
    {
        /// <summary>
        /// The one injected builder, used by CreateQuestion; the other three builders are created
        /// in the constructor over this facade's unit of work.
        /// </summary>
        private IEntityBuilder<IQuestion> questionBuilder;
        private IEntityBuilder<IQuestionAskLogic> questionAskLogicBuilder;
        private IEntityBuilder<ISkipQuestionLogic> questionSkipLogicBuilder;
        private IEntityBuilder<IQuestionSettingSkipLogic> questionSettingSkipLogicBuilder;

        #region Constructor

        public QuestionFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context, IEntityBuilder<IQuestion> _questionBuilder)
            : base(_unitOfWork, _context)
        {
            this.questionBuilder = _questionBuilder;

            // this.unitOfWork has been set by the base constructor by now, so the three logic
            // builders share the facade's unit of work.
            this.questionAskLogicBuilder = new EntityBuilder<IQuestionAskLogic, QuestionAskLogic>(this.unitOfWork);
            this.questionSkipLogicBuilder = new EntityBuilder<ISkipQuestionLogic, SkipQuestionLogic>(this.unitOfWork);
            this.questionSettingSkipLogicBuilder = new EntityBuilder<IQuestionSettingSkipLogic, QuestionSettingSkipLogic>(this.unitOfWork);
        }

        #endregion

        #region Creating

        /// <summary>
        /// Appends the question after the block's last question: the position is one more than the
        /// highest existing position, or 0 for an empty block, and the name is always checked and
        /// made unique.
        /// </summary>
        public IQuestion CreateQuestion(string name, IQuestionType type, IBlock ownerBlock, int userId)
        {
            return this.CreateQuestion(name, type, ownerBlock, this.CalculateNextPosition(ownerBlock), userId);
        }

        public IQuestion CreateQuestion(string name, IQuestionType type, IBlock ownerBlock, int position, int userId, bool validateUniqueName = true)
        {            
            // When validateUniqueName is false the name is used exactly as given, skipping both
            // the syntax and keyword check and the uniqueness search. When true,
            // ValidatedQuestionName may throw, and GetNewQuestionName then changes the name until
            // no other question in the block's questionnaire has it.
            name = validateUniqueName ? this.GetNewQuestionName(ownerBlock.QuestionnaireId, this.ValidatedQuestionName(name)) : name;

            // New questions start active, with an answer required, and created and modified by
            // userId at the current UTC time.
            IQuestion question = this.questionBuilder.Build();

            question.Name = name;
            question.Type = type;
            question.Active = true;
            question.AnswerRequired = AnswerRequired.Yes;

            question.Position = position;
            question.CreatedBy = userId;
            question.CreationDate = System.DateTime.UtcNow;
            question.LastModifiedBy = userId;
            question.LastModificationDate = System.DateTime.UtcNow;

            // Attaching to the block is the only link made here and nothing is saved, so the
            // question is persisted only when the caller saves the unit of work.
            ownerBlock.AddQuestion(question);

            context.AppendCreationChangeLog(ChangeLogObjectType.Question, question.Id, question.Name);

            return question;
        }

        /// <summary>
        /// Normalises and checks a question name. It trims the name, turns spaces into underscores
        /// and upper-cases it. It then rejects a name that starts with anything but a letter or
        /// underscore, that holds anything but letters, digits and underscores, or that equals a
        /// reserved keyword. Example: " net score " becomes "NET_SCORE"; "1ST" and "A-B" throw;
        /// "_1" passes.
        /// </summary>
        public string ValidatedQuestionName(string name)
        {
            string[] invalidKeywords = new string[]
            {"ABS","AND","CAN","CIN","CMN","CMP","CMR","CMX","COR",
        	"CSM","DAY","EXP","IF","IND","JUL","LN","LOG","MAX","MEQ",
        	"MIN","MLB","MNB","MOD","MON","MOV","MST","MVC","NBC", "NBL",
        	"NBR","OR","PRJ","QTA","QTC","QTF","RAN","RNB","RNG", "RNK",
        	"RXY","SGN","SM2","SMR","SOM","SQR","STR","TRC","V01", "WKD",
        	"YEA","X"}; 
            
            // Normalising before the checks means inner spaces never count as invalid characters,
            // and the keyword comparison sees the upper-cased form.
            name = name.Trim().Replace(' ', '_').ToUpper();

            // Check question name started by a number or containing special character
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                // An underscore is accepted anywhere, including first. At index 0 any other
                // non-letter fails; at later indexes any character that is neither a letter nor a
                // digit fails.
                if ((c != '_') && (((i == 0) && (!Char.IsLetter(c))) || (!Char.IsLetterOrDigit(c))))
                {
                    throw new TorriraTranslatableException(Resources.ErrorMessages.QuestionNameInvalidSyntax);
                }
            }

            // Only a whole-name match is rejected, so "MAXIMUM" passes although it starts with
            // "MAX". The two failures throw different types: a translatable exception for syntax,
            // and an ApplicationException with the name appended for keywords.
            if (invalidKeywords.Any(keyword => name.Equals(keyword, StringComparison.CurrentCultureIgnoreCase)))
            {
                throw new ApplicationException(Resources.ErrorMessages.InvalidQuestionNameKeyword + String.Format(" ('{0}')", name));
            }

            return name;
        }

        #endregion

        #region Retrieving

        public override IQuestion GetById(int _id)
        {
            // Only block items that are concrete Question rows are searched. SingleOrDefault
            // throws if several match, and no match becomes ItemNotFoundException instead of null.
            IQuestion question = this.unitOfWork.BlockItems.OfType<Question>().SingleOrDefault(q => q.Id == _id);

            if (question == null) throw new ItemNotFoundException(_id);

            return question;
        }

        public IQuestion GetByName(int questionnaireId, int? questionId, string questionName)
        {
            // Finds another question with the same name, ignoring case, in the given
            // questionnaire. When questionId is given, that question is excluded so a question
            // doesn't clash with itself. Questions without a block never match, and null means the
            // name is free.
            return this.unitOfWork.BlockItems.OfType<Question>()
                                             .Where(q => q.Block != null && q.Block.QuestionnaireId == questionnaireId && (!questionId.HasValue || q.Id != questionId) && (questionName.Equals(q.Name, StringComparison.InvariantCultureIgnoreCase)))
                                             .FirstOrDefault();
        }

        public string GetName(int questionId)
        {
            // Reads only the name column and gives null for an unknown id, instead of throwing
            // like GetById.
            return this.unitOfWork.BlockItems.OfType<Question>().Where(q => q.Id == questionId).Select(q => q.Name).FirstOrDefault();
        }

        public ILibraryQuestion GetLibraryQuestionByName(string questionName, int? userId = null)
        {
            // Requires an exact name match and, when userId is given, the same creator.
            // SingleOrDefault throws if more than one library question matches.
            return this.unitOfWork.BlockItems.OfType<LibraryQuestion>().SingleOrDefault(q => q.Name == questionName && (!userId.HasValue || userId == q.CreatedBy));
        }

        /// <summary>
        /// Obtain library question by category 
        /// </summary>
        /// <param name="categoryId">question category id </param>
        /// <returns>List of questions</returns>
        public IList<IQuestion> GetLibraryQuestionsByCategory(int categoryId, int? ownerId = null)
        {
            // A null ownerId turns off the creator filter and returns every library question of
            // the category, materialised as IQuestion.
            return this.unitOfWork.BlockItems.OfType<LibraryQuestion>().Where(q => q.QuestionCategoryId == categoryId && (ownerId == null || q.CreatedBy == ownerId)).ToList<IQuestion>();
        }

        /// <summary>
        /// Gets a question with the proper questionnaire id and name.
        /// </summary>
        /// <param name="_questionnaireId">The questionnaire id of the question.</param>
        /// <param name="_questionName">The name of the question.</param>
        /// <returns>A question</returns>
        public IQuestion GetQuestionByQuestionnaireAndName(int _questionnaireId, string _questionName)
        {
            // A null name gives null. With questionnaireId 0 the search also accepts questions
            // that have no block or whose block has no questionnaire; otherwise only questions in
            // blocks of that questionnaire match. Names are compared ignoring case, and the first
            // match wins.
            if (_questionName != null)
            {
                return this.unitOfWork.BlockItems.OfType<Question>()
                                                 .FirstOrDefault(_q => _questionName.Equals(_q.Name, StringComparison.InvariantCultureIgnoreCase) &&
                                                                     (_questionnaireId == 0 && (_q.Block == null || _q.Block.Questionnaire == null) || _q.Block != null && _q.Block.QuestionnaireId == _questionnaireId));
            }

            return null;
        }

        /// <summary>
        /// Gets a question that owns the action specified
        /// </summary>
        /// <param name="questionnaireId">The id of the questionnaire the question is in</param>
        /// <param name="actionId">The id of the action</param>
        /// <returns>The question</returns>
        public IQuestion GetQuestionByActionId(int questionnaireId, int actionId)
        {
            // An actionId of 0 short-circuits to null. Otherwise the result is the first question
            // whose pre-load or post-answer actions contain that id.
            if (actionId != 0)
            {
                return this.unitOfWork.BlockItems.OfType<Question>().FirstOrDefault(q => q.PostAnswerActions.Any(a => a.Id == actionId) || q.PreLoadActions.Any(a => a.Id == actionId));
            }

            return null;
        }

        public List<IQuestion> GetAllQuestions()
        {
            // Uses the context's questionnaire, and the result keeps GetAllQuestionsQuery's order:
            // block position, then question position.
            return this.GetAllQuestions(this.context.QuestionnaireId);
        }

        public List<IQuestion> GetAllQuestions(int questionnaireId)
        {
            return this.GetAllQuestionsQuery(questionnaireId).ToList();
        }
        
        public IEnumerable GetAllQuestionsForAutoComplete()
        {
            // Each element is an anonymous object with Value set to the id and Label set to the
            // name, in the same order as GetAllQuestions.
            return GetAllQuestionsQuery(context.QuestionnaireId).Select(o => new { Value = o.Id, Label = o.Name }).ToArray();
        }

        public IEnumerable GetQuestionsForPipingEditor()
        {
			// Keeps only RadioButton and NetPromoter questions and groups them by block, with the
			// block name as the group label; each item's value and label are both the question
			// name. GetAllQuestions returns an ordered list, and in-memory grouping keeps
			// first-appearance order, so groups follow block position. The sequence is deferred
			// and runs when enumerated.
			return GetAllQuestions().Where(q => q.Type.Name == "RadioButton" || q.Type.Name == "NetPromoter")
									.GroupBy(v => v.Block)
									.Select(g => new ValueLabelGroupDTO<string>
									{ 
											Group = g.Key.Name,
											Items = g.Select(v => new ValueLabelDTO<string> { Value = v.Name, Label = v.Name }),
									});
        }

        public IEnumerable<IQuestionSetting> GetAllLookupTableReferences()
        {            
            // Gives one entry per LookupTable question: its first setting whose definition is
            // named LookupTable, or null when that question has no such setting.
            return GetAllQuestionsQuery(context.QuestionnaireId).Where(x=>x.Type.Name == "LookupTable")
                                        .Select(q => q.Settings.FirstOrDefault(s=>s.QuestionSettingDefinition.Name == "LookupTable")).ToArray();
        }

        private IQueryable<IQuestion> GetAllQuestionsQuery(int questionnaireId)
        {
            // Shared base for the listing methods: the questions of the questionnaire minus one
            // type id, ordered by block position and then question position. It stays IQueryable
            // so callers can add projections before it runs.
            return this.unitOfWork.BlockItems.OfType<Question>()
                                  .Where(q => q.Block.QuestionnaireId == questionnaireId && q.Type.Id != 36) //removed question of type Button
                                  .OrderBy(q => q.Block.Position)
                                  .ThenBy(q => q.Position);
        }

        public bool HasFileTypesQuestions()
        {
            // True as soon as the context questionnaire has one FileUpload or Signature question.
            return unitOfWork.BlockItems.OfType<Question>().Any(q => q.Block.QuestionnaireId == context.QuestionnaireId && (q.Type.Name == "FileUpload" || q.Type.Name == "Signature"));
        }

        public int GetNbQuestions()
        {
            // Counts every question of the context questionnaire, including the type id that
            // GetQuestionCount and GetAllQuestionsQuery leave out. IsReindexingRequired compares
            // against this count.
            return this.unitOfWork.BlockItems.OfType<Question>().Where(q => q.Block.QuestionnaireId == context.QuestionnaireId).Count();
        }

        public List<IQuestion> GetQuestionsWithSelectionActions()
        {
            // Questions of the context questionnaire that have at least one selection action,
            // either among pre-load or among post-answer actions.
            return this.unitOfWork.BlockItems.OfType<Question>().Where
                (
                    q => q.Block.QuestionnaireId == context.QuestionnaireId
                    &&
                    (
                        q.PreLoadActions.Any(a => a.ActionType == (int)QuestionActionType.Selection)
                        ||
                        q.PostAnswerActions.Any(a => a.ActionType == (int)QuestionActionType.Selection)
                    )
                ).ToList<IQuestion>();
        }

        public int GetQuestionSynchronizationQuestionId(IQuestion question)
        {
            this.unitOfWork.QuestionsRandomizations.FindWhere(r => (int)r.RandomizationPattern == (int)Evsano.API.Enums.RandomizationPattern.Synchronized && r.SynchronizeWithId.Value == question.Id);

            return 0;
        }

        #endregion

        #region Deleting

        public IChoice GetChoiceById(int _choiceId)
        {
            // Choices are looked up through the unit of work, and unknown ids throw
            // ItemNotFoundException rather than returning null.
            IChoice choice = this.unitOfWork.Choices.FindById(_choiceId);
            
            if (choice == null) throw new ItemNotFoundException(_choiceId);

            return choice;
        }
        /// <summary>
        /// Performs Integrity Checks to see if the block can be deleted.
        /// Doesn't perform any modification.
        /// </summary>
        /// <param name="question">Question to delete</param>
        /// <param name="conflicts">Conflict Descriptions</param>
        /// <param name="checkType">Type of Check to Perform</param>
        private void VerifyQuestionIntegrityBeforeDelete(IQuestion question, List<string> conflicts, IntegrityCheckType checkType)
        {
            // Conflicts are collected by the context's questionnaire-wide check, which gets this
            // question's id and variables. Unless only conflicts are requested, skip logic
            // conditions that evaluate any of this question's variables are then removed, so no
            // condition is left pointing at a variable being deleted.
            IEnumerable<int> questionIds = new List<int> { question.Id };
            // The variable ids are copied into an array first, so the Contains in the query below
            // works on a fixed set.
            int[] questionVariableIds = question.Variables.Select(v => v.Id).ToArray();

            context.VerifyQuestionnaireIntegrityBeforeDelete(question.Block.QuestionnaireId, null, questionIds, question.Variables, conflicts, checkType);

            if (checkType != IntegrityCheckType.Conflicts)
            {
                var referencingSkipLogicConditions = unitOfWork.SkipLogicConditions.FindWhere(x => questionVariableIds.Contains(x.VariableToEvaluateId)).ToArray();

                foreach (var skipLogicCondition in referencingSkipLogicConditions)
                {
                    unitOfWork.SkipLogicConditions.Remove(skipLogicCondition);
                }
            }
        }

        public void DeleteFiles(int[] itemIds)
        {
            // Each id that resolves to a question is deleted with an integrity check and saved at
            // once, so an exception part way leaves the earlier deletions saved. Ids that match no
            // question are skipped.
            foreach (int itemId in itemIds)
            {
                IQuestion question = this.unitOfWork.BlockItems.OfType<Question>().FirstOrDefault(q => q.Id == itemId);

                if (question != null)
                {
                    this.Delete(question, IntegrityCheckType.Integrity);
                    this.unitOfWork.SaveChanges();
                }
            }
        }

        public override void Delete(IQuestion entity)
        {
            // This override always uses an integrity check and drops the messages that the full
            // overload returns.
            this.Delete(entity, IntegrityCheckType.Integrity);
        }

        public List<string> Delete(IQuestion entity, IntegrityCheckType checkType = IntegrityCheckType.Integrity)
        {
            // Returns the messages collected by the check, and an empty list for a null entity.
            // IntegrityCheckType.Conflicts only fills the list and changes nothing; any other
            // check type also removes the question and what it owns. Library questions skip the
            // questionnaire check.
            var errorMessages = new List<String>();

            if (entity != null)
            {
                if (!(entity is ILibraryQuestion))
                {
                    this.VerifyQuestionIntegrityBeforeDelete(entity, errorMessages, checkType);
                }

                if (checkType != IntegrityCheckType.Conflicts)
                {
                    // Ask and skip logics go first, then variables, setting logics, actions, index
                    // references in both directions, and the block item last. Each collection is
                    // copied with ToArray before its loop because deleting entries can change the
                    // collection being walked.
                    this.context.SkipLogics.Delete(entity.AskQuestionLogic);
                    this.context.SkipLogics.Delete(entity.SkipQuestionLogic);
                    
                    foreach (IVariable variable in entity.Variables.ToArray())
                    {
                        this.context.Variables.Delete(variable);
                    }

                    foreach (IQuestionSetting setting in entity.Settings.Where(x => x.SkipLogic != null).ToArray())
                    {
                        this.context.SkipLogics.Delete(setting.SkipLogic);
                    }

                    foreach (ITranslatableQuestionSetting setting in entity.TranslatableQuestionSettings.Where(x => x.SkipLogic != null).ToArray())
                    {
                        this.context.SkipLogics.Delete(setting.SkipLogic);
                    }

                    foreach (IQuestionAction action in entity.PreLoadActions.Cast<IQuestionAction>().Concat(entity.PostAnswerActions).ToArray())
                    {
                        this.context.QuestionActions.Delete(action);
                    }

                    foreach (IIndexedQuestionReference reference in entity.IndexedQuestionReferences.ToArray())
                    {
                        this.unitOfWork.IndexedQuestionReferences.Remove(reference);
                    }

                    foreach (IIndexedQuestionReference reference in entity.IndexedQuestionReferents.ToArray())
                    {
                        this.unitOfWork.IndexedQuestionReferences.Remove(reference);
                    }

                    // The entity is looked up again as a block item by id and that object is
                    // removed, while the change log uses the id and name of the entity passed in.
                    IBlockItem question = this.unitOfWork.BlockItems.FindById(entity.Id);
                    this.unitOfWork.BlockItems.Remove(question);

                    this.context.AppendDeleteChangeLog(ChangeLogObjectType.Question, entity.Id, entity.Name);
                }
            }

            return errorMessages;
        }

        #endregion

        #region Modifying
        /// <summary>
        /// Obtain id of the question's category. 
        /// </summary>
        /// <param name="_id">question id </param>
        /// <returns>Category object</returns>
        public IQuestionCategory GetCategoryByQuestionId(int _id)
        {
            // Inner join of categories and questions on the category id, so the result is null
            // when the question is unknown or has no category.
            var result = from category in this.unitOfWork.Categories.GetQueryable()
                         join question in this.unitOfWork.BlockItems.OfType<Question>() on category.Id equals question.QuestionCategoryId.Value
                    where question.Id == _id
            select category;

            return (IQuestionCategory) result.FirstOrDefault();
        }

        public void Update(ILibraryQuestion _entity)
        {
            // Need to explicitly unproxy parents before assigning current value to the entity
            ILibraryQuestion entityFromDB = (ILibraryQuestion) GetById(_entity.Id); 

            // Editable fields are copied onto the instance loaded by GetById, which throws for an
            // unknown id; the explicit cast throws when that row isn't a library question. Both
            // creation and modification dates are set to the current UTC time.
            entityFromDB.Name = _entity.Name;
            entityFromDB.Position = _entity.Position;
            entityFromDB.AnswerRequired = _entity.AnswerRequired;
            entityFromDB.Active = _entity.Active;            
            entityFromDB.CreationDate = System.DateTime.UtcNow;
            entityFromDB.LastModificationDate = System.DateTime.UtcNow;

            entityFromDB.CreatedBy = 0;

            this.GetCategoryByQuestionId(_entity.Id);
        
        }

        #endregion

        #region Misc.

        /// <summary>
        /// Obtain question count
        /// </summary>
        /// <returns>Integer</returns>
        public int GetQuestionCount()
        {
            // Same filter as GetAllQuestionsQuery, counted in the database without ordering.
            return this.unitOfWork.BlockItems.OfType<Question>().Where(q => q.Block.QuestionnaireId == context.QuestionnaireId && q.Type.Id != 36).Count();
        }

        private int CalculateNextPosition(IBlock _block)
        {
            // Max over nullable positions gives null for a block with no questions instead of
            // throwing. Example: positions 0, 1 and 4 give 5; an empty block gives 0.
            int? index = this.unitOfWork.BlockItems.FindWhere(x => x.BlockId == _block.Id).OfType<Question>().Max(q => (int?)q.Position);

            if (!index.HasValue)
            {
                return 0;
            }
            else
            {
                return index.Value + 1;
            }
        }

        /// <summary>
        /// Get the categoryId of the question
        /// </summary>
        /// <param name="_questionId"></param>
        /// <returns></returns>
        public int GetCategoryId(int _questionId)
        {
            // Single throws when the id matches no question; a question without a category gives
            // 0. The query runs once for each Single call.
            IQueryable<int?> id = this.unitOfWork.BlockItems.OfType<Question>().Where(q => q.Id == _questionId).Select(q => q.QuestionCategoryId);
            return id.Single().HasValue ? id.Single().Value : 0;
        }

        private string GetNewQuestionName(int questionnaireId, string questionName, int? questionId = null, bool incrementNumber = false)
        {
            // Recurses until GetByName finds no other question with the name in the questionnaire.
            // The first change passes incrementNumber false to StringHelper.CreateNewName and
            // every later one passes true; the loop ends only once a free name comes back.
            if (this.GetByName(questionnaireId, questionId, questionName) == null)
            {
                return questionName;
            }

            string questionNameWithoutNumber = StringHelper.CreateNewName(questionName, incrementNumber);
            return GetNewQuestionName(questionnaireId, questionNameWithoutNumber, questionId, true);
        }

        private string GetNewLibraryQuestionName(string questionName)
        {
            // Same scheme for library questions, but the search spans all owners because no user
            // id is passed, and incrementNumber is true from the first change.
            if (this.GetLibraryQuestionByName(questionName) == null)
            {
                return questionName;
            }

            string questionNameWithoutNumber = StringHelper.CreateNewName(questionName, true);
            return this.GetNewLibraryQuestionName(questionNameWithoutNumber);
        }

        public string GetNewVariableName(int questionnaireId, string variableName, IList<string> variableNames, bool incrementNumber = false)
        {
            // A name is free when no variable of the questionnaire has it (ignoring case) and it
            // isn't in variableNames (ordinal, ignoring case). A free name is returned
            // upper-cased; otherwise a new candidate is tried recursively. variableNames lets
            // callers count names they have chosen but not yet saved.
            if (this.unitOfWork.Variables.GetQueryable().Where(v => v.Question.Block.QuestionnaireId == questionnaireId && v.Name.Equals(variableName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault() == null &&
                !variableNames.Contains(variableName, StringComparer.OrdinalIgnoreCase))
            {
                return variableName.ToUpper();
            }

            string variableNameWithoutNumber = StringHelper.CreateNewName(variableName, incrementNumber);
            return this.GetNewVariableName(questionnaireId, variableNameWithoutNumber, variableNames, true);
        }

        #endregion

        #region Library

        public ILibraryQuestion CreateLibraryQuestion(int clientId, IQuestion question, string name, int userId, string language)
        {
            // Converts the question for the given language, tags it with the client id as context,
            // checks the name and makes it unique among all library questions, then adds it to
            // BlockItems without saving.
            ILibraryQuestion libraryQuestion = question.ToLibraryQuestion(language);

            libraryQuestion.ContextId = clientId;
            libraryQuestion.Name = this.GetNewLibraryQuestionName(this.ValidatedQuestionName(name));
            libraryQuestion.CreatedBy = userId;

            this.unitOfWork.BlockItems.Add(libraryQuestion);

            return libraryQuestion;
        }

        #endregion

        #region Import

        private IEnumerable<String> FixAndValidateSkipLogicAfterImport(ISkipLogic skipLogic)
        {
            // The import checks are lazy iterators, so their fixes happen only while the caller
            // enumerates the messages. A skip logic on another questionnaire version is moved to
            // the context version and one message is yielded; null yields nothing.
            if (skipLogic != null && skipLogic.QuestionnaireVersion != context.QuestionnaireVersion)
            {
                skipLogic.QuestionnaireVersion = this.context.QuestionnaireVersion;
                yield return "SkipLogic (" + skipLogic.GetType().ToString() + ") refers to another questionnaire";
            }
        }

        private IEnumerable<String> FixAndValidateChoiceAfterImport(IChoice choice)
        {
            if (choice != null)
            {
				// The choice's own skip logic is checked first; then a skip-to target whose block
				// belongs to another questionnaire version is cleared, with one message for each
				// change.
				foreach (string stepMigrationMessage in FixAndValidateSkipLogicAfterImport(choice.SkipLogic))
				{
					yield return stepMigrationMessage;
				}

                if (choice.SkipToQuestion != null && choice.SkipToQuestion.Block != null && choice.SkipToQuestion.Block.Questionnaire != context.QuestionnaireVersion)
                {
                    choice.SkipToQuestion = null;
                    yield return "Choice refers to a question in another questionnaire than the Context Questionnaire";
                }
            }
        }

        private IEnumerable<String> FixAndValidateChoiceListAfterImport(IChoiceList choiceList)
        {
            if (choiceList != null)
            {
                // The list's version is reset to the context version, then every choice is
                // checked. Variables of the list that belong to another questionnaire are only
                // reported, not changed.
                if (choiceList.QuestionnaireVersion != context.QuestionnaireVersion)
                {
                    choiceList.QuestionnaireVersion = this.context.QuestionnaireVersion;
                    yield return "ChoiceList Questionnaire is different than Context Questionnaire";
                }

                foreach (string stepMigrationMessage in choiceList.Choices.SelectMany(choice => FixAndValidateChoiceAfterImport(choice)))
                {
                    yield return stepMigrationMessage;
                }

                foreach (IVariable variable in choiceList.Variables)
                {
                    if (variable != null && variable.Question != null && variable.Question.Block != null && variable.Question.Block.Questionnaire != context.QuestionnaireVersion)
                    {
                        yield return "A variable associated with the choice list belongs to another questionnaire.";
                    }
                }
            }
        }

        private IEnumerable<String> FixAndValidateVariableAfterImport(IVariable variable)
        {
            if (variable != null)
            {
				// The skip logic check runs before the choice list check, and a null variable
				// yields nothing.
				foreach (string stepMigrationMessage in FixAndValidateSkipLogicAfterImport(variable.SkipLogic))
				{
					yield return stepMigrationMessage;
				}

				foreach (string stepMigrationMessage in FixAndValidateChoiceListAfterImport(variable.ChoiceList))
				{
					yield return stepMigrationMessage;
				}
            }
        }

        #endregion

        public bool CheckQuestionNameExists(IQuestion question, string name)
        {
            var questionnaireId = question.Block.QuestionnaireId;

        
            // True when another question of the same questionnaire already has the name, ignoring
            // case, with the question itself excluded by id. Select(q => true).FirstOrDefault()
            // gives false when nothing matches.
            return unitOfWork.BlockItems.OfType<Question>()
                                        .Where(q => q.Block.QuestionnaireId == questionnaireId &&
                                                    q.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase) &&
                                                    q.Id != question.Id)
                                        .Select(q=>true)
                                        .FirstOrDefault();
        }

        public void RenameQuestionVariables(IQuestion question, IList<String> questionnaireVariables)
        {
            // Each variable gets a name unused both in the questionnaire and in
            // questionnaireVariables. That list grows as names are chosen, so two variables
            // renamed in one call can't get the same name. Setting values are rewritten before
            // variable.Name changes because the pattern needs the old name.
            foreach (IVariable variable in question.Variables)
            {
                string newVariableName = this.GetNewVariableName(context.QuestionnaireId, variable.Name, questionnaireVariables);

                questionnaireVariables.Add(newVariableName);

                foreach (IQuestionSetting setting in question.Settings)
                {
                    // \b word boundaries replace whole names only, ignoring case: renaming AGE to
                    // AGE1 changes "AGE>18" but leaves "PAGE" and "AGE_GROUP" alone, since the
                    // underscore is a word character.
                    setting.Value = System.Text.RegularExpressions.Regex.Replace(setting.Value, @"\b" + variable.Name + @"\b", newVariableName, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                }

                variable.Name = newVariableName;
            }
        }

        // should only be used within context
        public IQuestion CopyQuestion(IQuestion originalQuestion)
        {
            // Runs before the copy is built; the copy is then given the original's position plus
            // one.
            EntitySortingHelper.MoveDownAllUnder(originalQuestion, 1);

			// A concrete Question is copied through the overload that takes the unit of work;
			// other implementations use their own CreateDeepCopy.
			IQuestion copiedQuestion = (IQuestion)(originalQuestion is Question ?
				((Question) originalQuestion).CreateDeepCopy(unitOfWork) :
				originalQuestion.CreateDeepCopy());

            // A new empty map means every choice list the copy uses is duplicated, while variables
            // that shared one list end up sharing a single duplicate.
            FixQuestionReferencesAfterCopy(copiedQuestion, originalQuestion.Position + 1, new Dictionary<int?, IChoiceList>());

            // Index properties for the copy are created inside the using block, so the indexer is
            // disposed right after. The change log records the copy together with the original's
            // name.
            using (QuestionIndexer indexer = new QuestionIndexer(this.context))
            {
                indexer.CreateIndexedQuestionProperties(copiedQuestion);
            }

            context.AppendCopyChangeLog(ChangeLogObjectType.Question, copiedQuestion.Id, copiedQuestion.Name, originalQuestion.Name ); 

            return copiedQuestion;
        }


        /// <summary>
        /// Makes a deep copy usable next to the original. It gets a unique name and the given
        /// position, and its variables get new names, with compute-variable actions and grid
        /// settings updated to match. Choice lists and setting logic are duplicated. The
        /// choiceLists map, from old list id to copy, lets several questions copied together share
        /// duplicates; grid questions start with an empty map.
        /// </summary>
        public void FixQuestionReferencesAfterCopy(IQuestion copiedQuestion, int position, IDictionary<int?, IChoiceList> choiceLists)
        {
            // Fix Question's name, position and block, add questions to block

            copiedQuestion.Name = this.GetNewQuestionName(context.QuestionnaireId, copiedQuestion.Name, copiedQuestion.Id);
            // The rename above passes the copy's own id to GetNewQuestionName, so the copy is only
            // compared against other questions of the context questionnaire.
            copiedQuestion.Position = position;

            // Grid handling depends only on the type group name "GridTypes".
            bool isGridType = copiedQuestion.Type.QuestionTypeGroup.Name == "GridTypes";

            // This query is deferred. It runs at the Count and foreach after the variable loop,
            // when the variables already point at the duplicated choice lists, so the open-end
            // settings it yields belong to the duplicates.
            IEnumerable<IChoice> gridChoiceColumnOpenEnds = !isGridType ? Enumerable.Empty<IChoice>() : copiedQuestion.Variables
                .Where(x => x.ChoiceList != null)
                .SelectMany(v => v.ChoiceList.Choices, (v, c) => new { v, c })
                .Where(a => a.c.GetSetting<OpenEndSettings>("OpenEnd") != null)
                .Select(a => a.c);

            // if copied question is a grid type there is two possible case:
            // 1- the user is copying a grid question, then we create new choice list (which does actually happens in the following condition)
            // 2- the user is copying a grid choice, you can't copy a grid choice on its own so this condition is useless
            if (choiceLists.Count() > 0 & isGridType)
                choiceLists = new Dictionary<int?, IChoiceList>();

            // Seeding the list with the copy's current names marks those names as taken, so
            // GetNewVariableName gives every variable a new name rather than keeping its old one.
            List<string> variableNames = copiedQuestion.Variables.Select(v => v.Name).ToList();

            /// key old name, value new name
            /// use when a copied question is a grid type
            IDictionary<string, string> renamedVariables = isGridType ? new Dictionary<string, string>() : null;

            // The loop walks a snapshot of the variables. In each pass the new name is chosen,
            // then compute actions and grid references are fixed while variable.Name still holds
            // the old name, and only then is the name replaced.
            foreach (IVariable variable in copiedQuestion.Variables.ToArray())
            {   
                // Rename variables

                string newVariableName = this.GetNewVariableName(context.QuestionnaireId, variable.Name, variableNames); 

                // fix the computevariable actions associated with the question
                if (variable.VariableTypeEnum == VariableType.Computed)
                {
                    // Only computed variables are looked up among the question's ComputeVariable
                    // actions.
                    FixComputeVariableAction(copiedQuestion, variable.Name, newVariableName);
                } 

                if (isGridType)
                {
                    // renamedVariables keeps old-to-new pairs for the open-end fix after the loop;
                    // Add throws if two variables carry the same old name.
                    renamedVariables.Add(variable.Name, newVariableName);
                    FixGridQuestionSettingReferences(copiedQuestion, variable.Name, newVariableName); 
                }

                variable.Name = newVariableName; 

                // Assign new id's to the choicelists
                if (variable.ChoiceListId.HasValue)
                {
                    // A list is copied the first time its original id appears and recorded in the
                    // map, so later variables with the same list id reuse that copy; both the id
                    // and the navigation property are switched.
                    IChoiceList newChoiceList;

                    if (choiceLists.ContainsKey(variable.ChoiceListId.Value))
                    {
                        newChoiceList = choiceLists[variable.ChoiceListId.Value];
                    }
                    else
                    {
                        newChoiceList = context.ChoiceLists.CopyChoiceList(variable.ChoiceList);
                        choiceLists.Add(variable.ChoiceListId.Value, newChoiceList);
                    }

                    variable.ChoiceListId = newChoiceList.Id;
                    variable.ChoiceList = newChoiceList;
                }
            }

            // OpenEndSettings doesn't have constant variable name, so when renaming copied questions that belongs to grid it will fail
            if (gridChoiceColumnOpenEnds.Count() > 0) FixGridChoiceOpenEndSettingVariables(renamedVariables, gridChoiceColumnOpenEnds);

            // Runs last, after all renaming, and swaps the setting logic objects for copies.
            this.FixQuestionSettingSkipLogic(copiedQuestion);
        }

        /// <summary>
        /// Updates all QuestionSetting VariableName value Variable Reference Syntax, 
        /// e.g. VariableName = UnitPrice OldValue = QuantityToBuy*UnitPrice+CouponDiscount NewValue = QuantityToBuy*UnitPrice1+CouponDiscount
        /// </summary>
        /// <param name="question">Virtual question</param>
        /// <param name="variableName">Variable old name</param>
        /// <param name="newVariableName">Variable new name</param>
        private void FixGridQuestionSettingReferences(IQuestion question, string variableName, string newVariableName)
        {
            // Rewrites every setting of the question, whole names only and ignoring case, so
            // renaming UnitPrice leaves "UnitPriceTotal" unchanged.
            foreach (IQuestionSetting setting in question.Settings)
            {
                /// Is regex neccessary for updating the VariableName property? any value can be used in VariableName even value that references another question
                setting.Value = System.Text.RegularExpressions.Regex.Replace(setting.Value, @"\b" + variableName + @"\b", newVariableName, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
        }

        /// <summary>
        /// OpenEndSettings has variableName property that value refer to a variable, this function update that older referenced variable name with 
        /// a renamed variable that has the same type and position in the choice it belongs to.
        /// only call this when renaming copied question that belongs to grid type
        /// </summary>
        /// <param name="renamedVariables">key = old name; value = new name</param>
        /// <param name="gridChoiceColumnOpenEnds">grid choices that have open end settings</param>
        private void FixGridChoiceOpenEndSettingVariables(IDictionary<string, string> renamedVariables, IEnumerable<IChoice> gridChoiceColumnOpenEnds)
        {
            // Each choice's open-end setting is read, its variable name is replaced through the
            // old-to-new map, and it is written back with SetSetting.
            foreach (var choice in gridChoiceColumnOpenEnds)
            {
                OpenEndSettings openEnd = choice.GetSetting<OpenEndSettings>("OpenEnd");

                // if a choice is just a value without type variable open end there is nothing to do
                // or the refrenced variable doesn't exist inside the copied question dictionary then it mean it was referencing a variable that is not in the same question
                if (openEnd.TypeEnum == GridOpenEndType.None || !renamedVariables.ContainsKey(openEnd.VariableName)) continue;

                // Reached only for an open end of a real type whose variable was renamed in this
                // copy; names from other questions have no map entry and were skipped.
                openEnd.VariableName = renamedVariables[openEnd.VariableName];

                choice.SetSetting<OpenEndSettings>("OpenEnd", openEnd);
            }
        }

        /// <summary>
        /// Replace QuestionSetting skiplogics with a copy of it
        /// </summary>
        /// <param name="question">Virtual question</param>
        private void FixQuestionSettingSkipLogic(IQuestion question)
        {
            // Saved and Created questions (DAL.Entities.Question type) will retain the same structure but ILibrary, IVersion question will create a copy where QuestionSettings
            // will not contains SkipLogics, this done at ILibrary, IVersion question level.
            // Here the TranslatableText.SkipLogic references are replaced and the 
            // QuestionSetting.SkipLogic is replaced with a copy of it.

            var settingsSkipLogic = question.Settings.Where(x => x.SkipLogic != null).ToArray();

            // For each setting with a logic, a deep copy is made. Translatable settings that
            // pointed at the same logic id are switched to it before the setting is; the other
            // order would make the id comparison use the copy's id and miss them.
            for (int i = 0; i < settingsSkipLogic.Length; i++)
            {
                var setting = settingsSkipLogic[i];

                IQuestionSettingSkipLogic settingSkipLogic = (IQuestionSettingSkipLogic)setting.SkipLogic.CreateDeepCopy();
				
                foreach (var translation in question.TranslatableQuestionSettings.Where(x=>x.SkipLogic !=null && x.SkipLogic.Id == setting.SkipLogic.Id).ToArray())
                {
                    translation.SkipLogic = settingSkipLogic;
                }

                setting.SkipLogic = settingSkipLogic;
            }
        }

        private void FixComputeVariableAction(IQuestion question, string variableName, string newVariableName)
        {
            // Takes the first ComputeVariable action, pre-load before post-answer, whose Variable
            // property equals the old name ignoring case, and points it at the new name. At most
            // one action changes per call.
            Func<IQuestionAction, bool> functor = x => x.Action == QuestionActionType.ComputeVariable && x.GetPropertyValue(ComputeVariableProperties.Variable).Equals(variableName, StringComparison.OrdinalIgnoreCase);
            
            IQuestionAction action = question.PreLoadActions.FirstOrDefault(functor) ?? question.PostAnswerActions.FirstOrDefault(functor);
            
            if (action != null)
            {
                action.SetPropertyValue(ComputeVariableProperties.Variable, newVariableName);
            }
        }

        public void CopyQuestionsTexts(int questionnaireId, string fromLanguage, string toLanguage)
        {
            try
            {
                // Runs a stored procedure on the client database chosen by the questionnaire's
                // context id. The timeout is read from SqlLongOperationTimeout in seconds, 900 by
                // default. Any error is logged and rethrown unchanged.
                using (SqlConnection cn = DataContext.Config.CreateNewConnection(Evsano.Data.AcuityDbTypes.SAT, context.Questionnaire.ContextId))
                {
                    using (SqlCommand cmd = new SqlCommand("VX_sp_CopyQuestionsTexts", cn))
                    {
                        cn.Open();
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        cmd.Parameters.Add(new SqlParameter("@iQuestionnaireId", questionnaireId));
                        cmd.Parameters.Add(new SqlParameter("@fromLanguage", fromLanguage));
                        cmd.Parameters.Add(new SqlParameter("@toLanguage", toLanguage));
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        #region Logic

        public IQuestionAskLogic CreateAskLogic(IQuestion _question)
        {
            // New ask logic with empty syntax, tied to the questionnaire of the question's block,
            // or to null when the question has no block. It is assigned as the question's
            // AskQuestionLogic.
            IQuestionAskLogic askLogic = this.questionAskLogicBuilder.Build();

            askLogic.Syntax = String.Empty;
            askLogic.QuestionnaireVersion = _question.Block == null ? (IQuestionnaireVersion)null : _question.Block.Questionnaire;

            _question.AskQuestionLogic = askLogic;

            return askLogic;
        }

        public ISkipQuestionLogic CreateSkipLogic(IQuestion _question)
        {
            // Same steps as CreateAskLogic, with the result set as the question's
            // SkipQuestionLogic.
            ISkipQuestionLogic skipLogic = this.questionSkipLogicBuilder.Build();

            skipLogic.Syntax = String.Empty;
            skipLogic.QuestionnaireVersion = _question.Block == null ? (IQuestionnaireVersion) null : _question.Block.Questionnaire;

            _question.SkipQuestionLogic = skipLogic;

            return skipLogic;
        }

        public IQuestionSettingSkipLogic CreateQuestionSettingSkipLogic(IQuestion _question)
        {
            // Unlike the other two, this logic isn't set on the question; only its Question
            // property links it, and no syntax is set here.
            IQuestionSettingSkipLogic skipLogic = this.questionSettingSkipLogicBuilder.Build();

            skipLogic.Question = _question;
            skipLogic.QuestionnaireVersion = _question.Block == null ? (IQuestionnaireVersion)null : _question.Block.Questionnaire;

            return skipLogic;
        }

        #endregion Logic

        #region Settings

        public string GetUseVariableSetting(IQuestion _question, string _settingName)
        {
            // A value in brackets such as "[AGE]" is kept only when the context questionnaire has
            // a variable named AGE, and otherwise becomes empty. Other values pass through
            // unchanged, and a null question gives null.
            string value = _question == null ? (string)null : _question.GetSetting<string>(_settingName);

            if (!String.IsNullOrEmpty(value) && value.StartsWith("[") && value.EndsWith("]"))
            {
                value = this.context.Variables.GetByName(context.QuestionnaireId, value.Substring(1, value.Length - 2)) != null ? value : String.Empty;
            }

            return value;
        }

        public IQuestionSetting SetSetting<T>(IQuestion _question, string _name, T _value)
        {
            // A null value becomes an empty sequence, so every stored setting of that name is
            // removed and null is returned. A non-null value reuses or creates exactly one
            // setting.
            return this.SetSettings(_question, _name, new[] { _value }.Where(x => x != null)).FirstOrDefault();
        }

        public IEnumerable<IQuestionSetting> SetSettings(IQuestion question, string name, IEnumerable<IQuestionSetting> settings)
        {
            // Throws ArgumentOutOfRangeException when the type has no definition for the name or
            // when any passed setting belongs to another definition. Stored settings of that
            // definition that aren't among the passed ones are removed; the passed ones are
            // returned as they are and aren't added here.
            IQuestionSettingDefinition definition = question.Type.GetSettingDefinition(name);

            if (definition == null) throw new ArgumentOutOfRangeException(name);
            if (settings.Any(setting => setting.QuestionSettingDefinition != definition)) throw new ArgumentOutOfRangeException(name);

            // Remove settings that aren't used for that specific name
            foreach (IQuestionSetting setting in question.GetQuestionSettings(definition).Except(settings).ToArray())
            {
                // A setting is removed from the concrete question's collection and from the
                // repository, so it leaves both the object graph and storage.
                if (question is Question) ((Question)question).Settings.Remove(setting as QuestionSetting);

                unitOfWork.QuestionSettings.Remove(setting);
            }

            return settings;
        }

        public IEnumerable<IQuestionSetting> SetSettings<T>(IQuestion _question, string _name, IEnumerable<T> _values)
        {
            // Values are matched to stored settings in order: existing settings are overwritten
            // one by one, extra values add settings, and extra settings are removed. Example:
            // three stored settings and two values leave two overwritten settings and one removal.
            // A type without this setting name returns an empty list instead of throwing.
            ICollection<IQuestionSetting> settings = new LinkedList<IQuestionSetting>();

            IQuestionSettingDefinition definition = _question.Type.GetSettingDefinition(_name);
        
            if (definition != null)
            {
                IEnumerator<IQuestionSetting> enumerator = _question.GetQuestionSettings(definition).GetEnumerator();

                foreach (T value in _values)
                {
                    if (enumerator.MoveNext())
                    {
                        settings.Add(enumerator.Current);
                        enumerator.Current.Value = this.ConvertSettingValueToString(definition, value);
                    }
                    else
                    {
                        settings.Add(_question.AddSetting(definition, this.ConvertSettingValueToString(definition, value)));
                    }
                }

                // Remove remaining settings in the collection, expected ones were overridden in the loop
                while (enumerator.MoveNext())
                {
                    // Whatever the enumerator hasn't reached yet had no value to take, so it is
                    // dropped from the question and the repository.
                    if (_question is Question) ((Question)_question).Settings.Remove(enumerator.Current as QuestionSetting);

                    unitOfWork.QuestionSettings.Remove(enumerator.Current as QuestionSetting);
                }
            }

            return settings;
        }

        public ITranslatableQuestionSetting SetTranslatableSetting<T>(IQuestion _question, string _language, string _name, T _value)
        {
            return this.SetTranslatableSettings(_question, _language, _name, new[] { _value }.Where(x => x != null)).FirstOrDefault();
        }

        public IEnumerable<ITranslatableQuestionSetting> SetTranslatableSettings(IQuestion question, string language, string name, IEnumerable<ITranslatableQuestionSetting> settings)
        {
            // Translatable version for one language with the same checks. Unused entries are
            // detached from the question before being removed from LocalizableTexts.
            IQuestionSettingDefinition definition = question.Type.GetSettingDefinition(name);

            if (definition == null) throw new ArgumentOutOfRangeException(name);
            if (settings.Any(setting => setting.QuestionSettingDefinition != definition)) throw new ArgumentOutOfRangeException(name);

            // Remove settings that aren't used for that specific name
            foreach (ITranslatableQuestionSetting setting in question.GetQuestionTranslatableSettings(definition, language).Except(settings).ToArray())
            {
                setting.Question = null;
                unitOfWork.LocalizableTexts.Remove(setting);
            }

            return settings;
        }

        public IEnumerable<ITranslatableQuestionSetting> SetTranslatableSettings<T>(IQuestion _question, string _language, string _name, IEnumerable<T> _values)
        {
            // Same in-order matching as SetSettings<T>, limited to one language. It throws when
            // the definition is missing and stores a null conversion as an empty string.
            ICollection<ITranslatableQuestionSetting> translatableSettings = new LinkedList<ITranslatableQuestionSetting>();

            IQuestionSettingDefinition definition = _question.Type.GetSettingDefinition(_name);

            if (definition == null) throw new ArgumentOutOfRangeException(_name);

            IEnumerator<ITranslatableQuestionSetting> enumerator = _question.GetQuestionTranslatableSettings(definition, _language).GetEnumerator();

            foreach (T value in _values)
            {
                if (enumerator.MoveNext())
                {
                    translatableSettings.Add(enumerator.Current);
                    enumerator.Current.Text = this.ConvertSettingValueToString(definition, value) ?? String.Empty;
                }
                else
                {
                    translatableSettings.Add(_question.AddTranslatableSetting(definition, _language, this.ConvertSettingValueToString(definition, value) ?? String.Empty));
                }
            }

            // Remove remaining settings in the collection, expected ones were overridden in the loop
            while (enumerator.MoveNext())
            {
                // Leftover translations for this language are detached and removed, as in the
                // non-generic overload.
                enumerator.Current.Question = null;
                unitOfWork.LocalizableTexts.Remove(enumerator.Current);
            }

            return translatableSettings;
        }

        private string ConvertSettingValueToString<T>(IQuestionSettingDefinition _definition, T _value)
        {
            // Conversion order matters: null stays null; an ObjectItems definition serialises any
            // non-string value as JSON; enums become their Int64 value; everything else uses
            // Serialization.ConvertValueToString. An enum under an ObjectItems definition is
            // therefore serialised as JSON.
            if (_value == null)
            {
                return null;
            }

            if (_definition.Type == QuestionTypeSettingType.ObjectItems && typeof(T) != typeof(String))
            {
                return Serialization.SerializeJson(_value);
            }

            if (typeof(T).IsEnum)
            {
                return Serialization.ConvertValueToString(Convert.ToInt64(_value));
            }

            return Serialization.ConvertValueToString(_value);
        }

        #endregion Settings

        #region Search

        public IIndexedQuestionProperty CreateIndexedQuestionProperty(IQuestion question, IndexedObjectType indexedObjectType, int indexedObjectId, string value)
        {
            // A null or empty value returns null. Otherwise the question's property for the same
            // questionnaire, object type and object id is reused, or a new one is built, and the
            // value is stored with HTML tags stripped. The new object is linked only through its
            // Question property.
            if (!String.IsNullOrEmpty(value))
            {
                IIndexedQuestionProperty indexedObject = question.IndexedQuestionProperties.FirstOrDefault(o => o.QuestionnaireId == context.QuestionnaireId && o.IndexedObjectType == (int)indexedObjectType && o.IndexedObjectId == indexedObjectId);

                if (indexedObject == null)
                {
                    indexedObject = new IndexedQuestionProperty();
                    indexedObject.QuestionnaireId = context.QuestionnaireId;
                    indexedObject.Question = question;
                    indexedObject.QuestionName = question.Name;
                    indexedObject.IndexedObjectType = (byte)indexedObjectType;
                    indexedObject.IndexedObjectId = indexedObjectId;
                }

                indexedObject.Value = Html.StripHtmlTags(value);

                return indexedObject;
            }

            return null;
        }

        public IIndexedQuestionReference CreateIndexedQuestionReference(IQuestion referentQuestion, IQuestion referenceQuestion, int referenceObjectId, ReferenceObjectType referenceObjectType)
        {
            // Builds a new reference from referent to reference question, taking the questionnaire
            // id from the referent's block, so the referent needs a block.
            IIndexedQuestionReference reference = null;

            if (reference == null)
            {
                reference = new IndexedQuestionReference();
                reference.ReferentQuestion = referentQuestion;
                reference.ReferenceQuestion = referenceQuestion;
                reference.ReferenceObjectId = referenceObjectId;
                reference.ReferenceObjectType = (byte)referenceObjectType;
                reference.QuestionnaireId = referentQuestion.Block.QuestionnaireId;
            }

            return reference;
        }

        public void DeleteIndex(IQuestion _question)
        {
            // The question's indexed properties are copied to an array before removal, so removing
            // them can't disturb the loop.
            foreach (IIndexedQuestionProperty indexedProperty in _question.IndexedQuestionProperties.ToArray())
            {
                this.unitOfWork.IndexedQuestionProperties.Remove(indexedProperty);
            }
        }

        public void DeleteReferences(IQuestion referentQuestion)
        {
            // Removes only the entries of the question's IndexedQuestionReferents collection;
            // Delete also removes IndexedQuestionReferences.
            foreach (IIndexedQuestionReference reference in referentQuestion.IndexedQuestionReferents.ToArray())
            {
                this.unitOfWork.IndexedQuestionReferences.Remove(reference);
            }
        }

        public IEnumerable<IIndexedQuestionProperty> SearchIndexedProperties(string criteria, List<byte> options)
        {
            // With no options the method returns null, not an empty sequence. Otherwise it returns
            // properties of the context questionnaire whose type byte is in options and whose
            // value contains the criteria. Results are ordered by block and question position and
            // capped at 200.
            if (options.Count > 0)
            {
                return this.unitOfWork.IndexedQuestionProperties
                                        .FindAll()
                                        .Where(iqp => iqp.QuestionnaireId == context.QuestionnaireId && options.Contains(iqp.IndexedObjectType) && iqp.Value.Contains(criteria))
                                        .OrderBy(iqp => iqp.Question.Block.Position)
                                        .ThenBy(iqp => iqp.Question.Position)
                                        .Take(200);
            }

            return null;
        }

        public bool IsReindexingRequired()
        {
            // True when fewer distinct questions have indexed properties than the questionnaire
            // has questions, meaning at least one question has no index entry.
            return this.unitOfWork.IndexedQuestionProperties.GetQueryable()
                                                            .Where(iqp => iqp.QuestionnaireId == context.QuestionnaireId)
                                                            .Select(iqp => iqp.QuestionId)
                                                            .Distinct()
                                       .Count() < this.GetNbQuestions();
        }

        #endregion

        #region Searching Question

        public IEnumerable<QuestionDTO> SearchQuestions(string text, int userId, int? ownerId = null)
        {
            // Parameters bind by position to @p0 and @p1, with the text sanitised first; the
            // results are materialised before returning.
            return ((Evsano.Model.IUnitOfWork)EFDataManager.Current.GetClientModel(this.unitOfWork.ClientId)).ExecuteStoreQuery<QuestionDTO>(
                "EXEC VX_sp_SearchQuestions @userId=@p0, @search=@p1",
                userId,
                InputSanitizer.SanitizeString(text)
            ).ToArray();
        }

        public IEnumerable<QuestionDTO> SearchQuestions(string text, QuestionBrowserSections section, int userId, int? ownerId = null, int id = 0)
        {
            // Passes an empty questionnaire name and -1 as questionnaire id to the full overload.
            return SearchQuestions(text, "", -1, section, userId, ownerId, id);
        }

        public IEnumerable<QuestionDTO> SearchQuestions(string text, string questionnaire, int questionnaireId, QuestionBrowserSections section, int userId, int? ownerId = null, int id = 0)
        {
            // The six values bind in order to @p0 to @p5. The section enum is sent as its name,
            // sanitised like the text inputs.
            return ((Evsano.Model.IUnitOfWork)EFDataManager.Current.GetClientModel(this.unitOfWork.ClientId)).ExecuteStoreQuery<QuestionDTO>(
                "EXEC VX_sp_SearchQuestions @userId=@p0, @search=@p1, @searchquestionnaire=@p2, @searchquestionnaireId=@p3, @section=@p4, @sectionId=@p5",
                userId,
                InputSanitizer.SanitizeString(text),
                InputSanitizer.SanitizeString(questionnaire),
                questionnaireId, 
                InputSanitizer.SanitizeString(section.ToString()),
                id
            ).ToArray();
        }


        #endregion

        #region Move

        public void MoveBlockItemToBlock(int questionId, int blockId)
        {
            try
            {
                // Moves the question through a stored procedure on the client database with the
                // default command timeout; errors are logged and rethrown.
                using (SqlConnection cn = DataContext.Config.CreateNewConnection(Evsano.Data.AcuityDbTypes.SAT, context.Questionnaire.ContextId))
                {
                    using (SqlCommand cmd = new SqlCommand("VX_sp_MoveQuestionToBlock", cn))
                    {
                        cn.Open();
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.Parameters.AddRange(new SqlParameter[] { 	new SqlParameter("@iQuestionId", questionId),
																        new SqlParameter("@iBlockId", blockId) });
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }


        #endregion
    
        /// <summary>
        /// Each row pairs a question id with a setting name and its raw value, one row per setting,
        /// materialised as an array.
        /// </summary>
        public IEnumerable<QuestionnaireQuestionSetting> GetQuestionnaireSettings(int questionnaireId, string[] properties = null)
        {
            // One read of the settings of every question of the questionnaire, limited to the
            // named settings when a list is given.
            return (from question in this.unitOfWork.BlockItems.GetQueryable().OfType<Question>()
                    where question.Block.QuestionnaireId == questionnaireId
                    from setting in question.Settings
                    where properties == null || properties.Contains(setting.QuestionSettingDefinition.Name)
                    select new QuestionnaireQuestionSetting { QuestionId = question.Id, Name = setting.QuestionSettingDefinition.Name, Value = setting.Value })
                    .ToArray();
        }

        public bool HasQuestionTextForLanguage(int questionnaireId, string language)
        {
            // True when some question of the questionnaire has a text in that language that is
            // neither null nor empty.
            return (from question in this.unitOfWork.BlockItems.GetQueryable().OfType<Question>()
                    where question.Block.QuestionnaireId == questionnaireId
                    from text in question.Texts
                    where text.Language == language && text.Text != null && text.Text != string.Empty
                    select text.Id).Any();
        }

        /// <summary>
        /// Matches on QuestionId and returns a materialised array.
        /// </summary>
        public IEnumerable<IQuestionSettingSkipLogic> GetSkipLogicReferences(int _questionId)
        {
            // The setting logics (grid hide-if and the like) that the question holds.
            return this.unitOfWork.SkipLogics.FindWhere(x => x is IQuestionSettingSkipLogic).OfType<IQuestionSettingSkipLogic>()
                .Where(x => x.QuestionId == _questionId).ToArray();
        }
}
}
