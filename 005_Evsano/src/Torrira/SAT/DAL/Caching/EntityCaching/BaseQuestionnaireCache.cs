namespace Torrira.SAT.DAL.Caching.EntityCaching {
    #region Using Statements
	
	using System;
	using System.Collections.Generic;
	using System.Threading;
    using Evsano.API.Entities;
    using Evsano.API.SAT;
    using Evsano.Model.SAT;
    using Evsano.Model.SAT.Converters;
    using Newtonsoft.Json;

	#endregion

	/// <summary>
	/// The base class for an entity cache.
	/// </summary>
	public abstract class BaseQuestionnaireCache {
		#region Private Instance Fields

        /// <summary>
        /// The dictionaries are keyed by entity id and are not synchronized; concurrent Cache*
        /// calls on one instance need outside locking.
        /// </summary>
        private readonly Dictionary<Int32, CachedQuestionType> questionTypes;
        private readonly Dictionary<Int32, CachedBlock> blocks;
        private readonly Dictionary<Int32, CachedQuestion> questions;
        private readonly Dictionary<Int32, CachedVariable> variables;
        private readonly Dictionary<Int32, CachedChoiceList> choiceLists;
        private readonly Dictionary<Int32, CachedQuestionSettingDefitinion> questionSettingDefinitions;
        private readonly Dictionary<Int32, CachedVariableSettingDefitinion> variableSettingDefinitions;
        private readonly Dictionary<Int32, CachedQuestionTypeStyle> questionTypeStyles;
		
		#endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public BaseQuestionnaireCache() {
            this.questionTypes = new Dictionary<Int32, CachedQuestionType>();
            this.blocks = new Dictionary<Int32, CachedBlock>();
            this.questions = new Dictionary<Int32, CachedQuestion>();
            this.variables = new Dictionary<Int32, CachedVariable>();
            this.choiceLists = new Dictionary<Int32, CachedChoiceList>();
            this.questionSettingDefinitions = new Dictionary<Int32, CachedQuestionSettingDefitinion>();
            this.variableSettingDefinitions = new Dictionary<Int32, CachedVariableSettingDefitinion>();
            this.questionTypeStyles = new Dictionary<Int32, CachedQuestionTypeStyle>();
        }

        /// <summary>
        /// Constructs a new cache for questionnaires from the given client database with the given name.
        /// </summary>
        /// <param name="clientId">The id of the client whose database the cache is for.</param>
        /// <param name="surveyid">The id of the questionnaire the cache is for.</param>
        /// <param name="version">The version of the questionnaire the cache is for.</param>
        public BaseQuestionnaireCache(Int32 clientId, Int32 surveyid, Int32 version = 0)
            : this() {

            this.ClientId = clientId;
            this.SurveyId = surveyid;
            this.Version = version;
        }

        #endregion

		#region Public Instance Properties

        /// <summary>
        /// The id of the client, whose database contains the questionnaire this cache is for.
        /// </summary>
        public Int32 ClientId { get; private set; }
        /// <summary>
        /// The id of the questionnaire this cache is for.
        /// </summary>
        public Int32 SurveyId { get; private set; }
        /// <summary>
        /// The version of the questionnaire this cache is for.
        /// </summary>
        public Int32 Version { get; private set; }

		#endregion

		#region Protected Instance Properties

        /// <summary>
        /// The sync object used for exclusive unit of work locking.
        /// </summary>
        private object syncObject = new object();

		#endregion

        #region Public Instance Functions

        /// <summary>
        /// Gets an <see cref="IUnitOfWork"/> instance that is locked until <see cref="ReleaseUnitOfWork"/> is called.
        /// </summary>
        public virtual IUnitOfWork GetExclusiveUnitOfWork() {
            // The monitor stays held after return; every call must be paired with
            // ReleaseUnitOfWork on the same thread, since Monitor.Exit from another thread throws
            // SynchronizationLockException. The lock is reentrant, so one thread may nest calls as
            // long as each has its own release.
            Monitor.Enter(syncObject);
            Console.WriteLine(Thread.CurrentThread.ManagedThreadId);
            return GetUnitOfWork();
        }

        /// <summary>
        /// Releases a <see cref="IUnitOfWork"/> instance received from <see cref="GetExclusiveUnitOfWork"/>
        /// </summary>
        /// <param name="_unitOfWork"></param>
        public virtual void ReleaseUnitOfWork(IUnitOfWork _unitOfWork) {
            // Null is accepted so a caller can release the lock in a finally block even when
            // obtaining the unit of work failed.
            if (_unitOfWork != null) {
                _unitOfWork.Dispose();
            }

            // Runs even when the unit of work is null, so a caller that got null back must still
            // release. If Dispose throws, this line is skipped and the lock stays held.
            Monitor.Exit(syncObject);
        }

		/// <summary>
		/// Returns the database unit of work.
		/// </summary>
		public abstract IUnitOfWork GetUnitOfWork();

		/// <summary>
		/// The cache containing general metadata, e.g. question types available.
		/// </summary>
		public MetaDataCache MetaData { get; protected set; }

		#endregion

        #region Question Type

        /// <summary>
        /// Returns a cached question type with the given id if available or null otherwise.
        /// </summary>
        /// <param name="_questionTypeId">The id of the question type that should be returned.</param>
        /// <returns>a cached question type with the given id.</returns>
        public CachedQuestionType GetQuestionTypeById(Int32 _questionTypeId) {
            CachedQuestionType value;
            this.questionTypes.TryGetValue(_questionTypeId, out value);
            return value;
        }

        /// <summary>
        /// Caches a question type and associated data.
        /// </summary>
        /// <param name="_questionType">The question type to cache.</param>
        /// <returns>The cached question type.</returns>
        public CachedQuestionType CacheQuestionType(IQuestionType _questionType) {
            CachedQuestionType value;
            // Create-if-absent: repeated calls with the same id return the first wrapper and
            // ignore changes made to the source since.
            if (!this.questionTypes.TryGetValue(_questionType.Id, out value)) {
                value = new CachedQuestionType(this, _questionType);
                this.questionTypes.Add(_questionType.Id, value);
            }

            return value;
        }

		#endregion

        #region Variable

        /// <summary>
        /// Returns a cached variable with the given id if available or null otherwise.
        /// </summary>
        /// <param name="_variableId">The id of the variable that should be returned.</param>
        /// <returns>a cached variable with the given id.</returns>
        public CachedVariable GetVariableById(Int32 _variableId) {
            CachedVariable value;
            this.variables.TryGetValue(_variableId, out value);
            return value;
        }

        /// <summary>
        /// Secondary index over the same CachedVariable objects as the variables dictionary, keyed
        /// by upper-cased name so lookups ignore case.
        /// </summary>
        Dictionary<string, CachedVariable> variablesIndexByName = new Dictionary<string, CachedVariable>();

        /// <summary>
        /// Returns a cached variable with the name.
        /// </summary>
        /// <param name="_variableName">The name of the variable that should be returned.</param>
        /// <returns>a cached variable with the name.</returns>
        public CachedVariable GetVariableByName(string _variableName) {
            CachedVariable value;
            // Throws on a null name. Names that differ only in case map to the same entry.
            this.variablesIndexByName.TryGetValue(_variableName.ToUpperInvariant(), out value);
            return value;
        }

        /// <summary>
        /// Caches a variable and associated data.
        /// </summary>
        /// <param name="_variable">The variable to cache.</param>
        /// <returns>The cached variable.</returns>
        public CachedVariable CacheVariable(IVariable _variable) {
            CachedVariable value;
            if (!this.variables.TryGetValue(_variable.Id, out value)) {
                // The key is taken from the cached wrapper's Id while the lookup above used the
                // source's Id, so both must agree or the entry would never be found again.
                value = new CachedVariable(this, _variable);
                this.variables.Add(value.Id, value);
                // Dictionary.Add throws if another variable with a different id already has this
                // name under invariant upper-casing; in that case the variables dictionary has
                // already been updated, so the two indexes disagree.
                this.variablesIndexByName.Add(_variable.Name.ToUpperInvariant(), value);
            }

            return value;
        }

		#endregion

        #region Question

        /// <summary>
        /// Returns a cached question with the given id if available or null otherwise.
        /// </summary>
        /// <param name="_questionId">The id of the question that should be returned.</param>
        /// <returns>a cached question with the given id.</returns>
        public CachedQuestion GetQuestionById(Int32 _questionId) {
            CachedQuestion value;
            this.questions.TryGetValue(_questionId, out value);
            return value;
        }

        /// <summary>
        /// Caches a question and associated data.
        /// </summary>
        /// <param name="_question">The question to cache.</param>
        /// <returns>The cached question.</returns>
        public CachedQuestion CacheQuestion(IQuestion _question) {
            CachedQuestion value;
            if (!this.questions.TryGetValue(_question.Id, out value)) {
                // The cast never fails for an IQuestion argument; a null argument has already
                // thrown at the Id access above.
                IQuestion standardQuestion = _question as IQuestion;
                if (standardQuestion != null) {
                    value = new CachedQuestion(this, standardQuestion);
                    this.questions.Add(_question.Id, value);
                }
            }

            return value;
        }
        
        #endregion

		#region Block

        /// <summary>
        /// Returns a cached block with the given id if available or null otherwise.
        /// </summary>
        /// <param name="_blockId">The id of the block that should be returned.</param>
        /// <returns>a cached block with the given id.</returns>
        public CachedBlock GetBlockById(Int32 _blockId) {
            CachedBlock value;
            this.blocks.TryGetValue(_blockId, out value);
            return value;
        }

        /// <summary>
        /// Caches a block and associated data.
        /// </summary>
        /// <param name="_block">The block to cache.</param>
        /// <returns>The cached block.</returns>
        internal CachedBlock CacheBlock(IBlock _block) {
            CachedBlock value;
            if (!this.blocks.TryGetValue(_block.Id, out value)) {
                value = new CachedBlock(this, _block);
                this.blocks.Add(_block.Id, value);
            }

            return value;
        }
        
		#endregion

		#region Choice List

        /// <summary>
        /// Returns a cached choice list with the given id if available or null otherwise.
        /// </summary>
        /// <param name="_choiceListId">The id of the choice list that should be returned.</param>
        /// <returns>a cached choice list with the given id.</returns>
        public CachedChoiceList GetChoiceListById(Int32 _choiceListId) {
            CachedChoiceList value;
            this.choiceLists.TryGetValue(_choiceListId, out value);
            return value;
        }

        /// <summary>
        /// Caches a choice list and associated data.
        /// </summary>
        /// <param name="_choiceList">The choice list to cache.</param>
        /// <returns>The cached choice list.</returns>
        internal CachedChoiceList CacheChoiceList(IChoiceList _choiceList) {
            CachedChoiceList value;
            if (!this.choiceLists.TryGetValue(_choiceList.Id, out value)) {
                // When compiled JSON is present the list is rebuilt from it and the stored columns
                // are ignored. The deserialized Id is used as the key below, so it must match the
                // original Id or this lookup misses next time.
                if (!string.IsNullOrEmpty(_choiceList.CompiledJSON)) {
                    _choiceList = JsonConvert.DeserializeObject<IChoiceList>(_choiceList.CompiledJSON, new JsonChoiceListConverter(null));
                }
                value = new CachedChoiceList(this, _choiceList);
                this.choiceLists.Add(_choiceList.Id, value);
            }

            return value;
        }
        
		#endregion

		#region Question Style

        /// <summary>
        /// Returns a cached question setting definition with the given id if available or null otherwise.
        /// </summary>
        /// <param name="_questionSettingDefinitionId">The id of the question setting definition that should be returned.</param>
        /// <returns>a cached question setting definition with the given id.</returns>
        public CachedQuestionSettingDefitinion GetQuestionSettingDefinitionById(Int32 _questionSettingDefinitionId) {
            CachedQuestionSettingDefitinion value;
            this.questionSettingDefinitions.TryGetValue(_questionSettingDefinitionId, out value);
            return value;
        }

        /// <summary>
        /// Caches a question setting definition and associated data.
        /// </summary>
        /// <param name="_questionSettingDefinition">The question setting definition to cache.</param>
        /// <returns>The cached question setting definition.</returns>
        internal CachedQuestionSettingDefitinion CacheQuestionSettingDefinition(IQuestionSettingDefinition _questionSettingDefinition) {
            CachedQuestionSettingDefitinion value;
            if (!this.questionSettingDefinitions.TryGetValue(_questionSettingDefinition.Id, out value)) {
                value = new CachedQuestionSettingDefitinion(this, _questionSettingDefinition);
                this.questionSettingDefinitions.Add(_questionSettingDefinition.Id, value);
            }

            return value;
        }

        /// <summary>
        /// Returns a cached variable setting definition with the given id if available or null otherwise.
        /// </summary>
        /// <param name="_variableSettingDefinitionId">The id of the variable setting definition that should be returned.</param>
        /// <returns>a cached variable setting definition with the given id.</returns>
        public CachedVariableSettingDefitinion GetVariableSettingDefinitionById(Int32 _variableSettingDefinitionId) {
            CachedVariableSettingDefitinion value;
            this.variableSettingDefinitions.TryGetValue(_variableSettingDefinitionId, out value);
            return value;
        }

        /// <summary>
        /// Caches a variable setting definition and associated data.
        /// </summary>
        /// <param name="_variableSettingDefinition">The variable setting definition to cache.</param>
        /// <returns>The cached variable setting definition.</returns>
        internal CachedVariableSettingDefitinion CacheVariableSettingDefinition(IVariableSettingDefinition _variableSettingDefinition) {
            CachedVariableSettingDefitinion value;
            if (!this.variableSettingDefinitions.TryGetValue(_variableSettingDefinition.Id, out value)) {
                value = new CachedVariableSettingDefitinion(this, _variableSettingDefinition);
                this.variableSettingDefinitions.Add(_variableSettingDefinition.Id, value);
            }

            return value;
        }

        /// <summary>
        /// Returns a cached question type style with the given id if available or null otherwise.
        /// </summary>
        /// <param name="styleId">The id of the question type style that should be returned.</param>
        /// <returns>a cached question type style with the given id.</returns>
        public CachedQuestionTypeStyle GetQuestionTypeStyleById(Int32 styleId) {
            CachedQuestionTypeStyle value;
            this.questionTypeStyles.TryGetValue(styleId, out value);
            return value;
        }

        /// <summary>
        /// Caches a question type style and associated data.
        /// </summary>
        /// <param name="style">The question type style to cache.</param>
        /// <returns>The cached question type style.</returns>
        public CachedQuestionTypeStyle CacheQuestionTypeStyle(IBaseQuestionTypeStyle style) {
            CachedQuestionTypeStyle value;
            if (!this.questionTypeStyles.TryGetValue(style.Id, out value)) {
                // Styles that are not IQuestionTypeStyle are neither cached nor wrapped; the
                // method then returns null and a later call tries again.
                var questionTypeStyle = style as IQuestionTypeStyle;
                if (questionTypeStyle !=  null) {
                    value = new CachedQuestionTypeStyle(this, null, questionTypeStyle);
                    this.questionTypeStyles.Add(style.Id, value);
                }
            }

            return value;
        }

		#endregion
	}
}
