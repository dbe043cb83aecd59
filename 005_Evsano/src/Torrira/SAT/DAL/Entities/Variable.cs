/*
 * A survey variable entity that belongs to a Question, may point to a versioned ChoiceList and
 * owns one skip logic plus plain and translatable settings. Key properties (QuestionId, Version,
 * ChoiceListId, ChoiceListVersion) and navigation properties keep each other in step through the
 * Fixup methods, and the shared _settingFK flag stops those methods from clearing keys while a key
 * setter is running. Copying goes in three steps: CreateCopy copies scalar fields,
 * GenerateChildMapping maps each owned child to its own copy, and ReplaceReferences rewires the
 * copy to mapped children or back to the source's shared parents. The attribute section works out
 * compile values such as CodeWidth and MaxMentionCompiled from question and variable settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Model;
using Evsano.Utilities;
using System.Runtime.Serialization;

using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
    /// <summary>
    /// Only members marked DataMember take part in the data contract, so the Question and
    /// ChoiceList references and Name are left out and must be rebuilt from their keys after
    /// deserialization.
    /// </summary>
    [DataContract]
    public class Variable : IVariable, IEntity
    {
        #region Primitive Properties
    
        /// <summary>
        /// Equality is by reference, but the hash code is this Id, so the Id should stay fixed
        /// while the entity is a key in a deep copy mapping or a replaced set.
        /// </summary>
        [DataMember]
        public virtual int Id { get; set; }
    
        [DataMember]
        private int _version;
        public virtual int Version
        {
            get { return _version; }
            // Together with QuestionId this is the composite key of the owning question; a value
            // that differs from the attached Question's version drops that reference and detaches
            // this variable from its Variables collection.
            set
            {
                try
                {
                    _settingFK = true;
                    if (this._version != value)
                    {
                        // Uses Equals on the question's version, so setting the same version the
                        // attached question already has keeps the reference.
                        if (this.Question != null && !this.Question.Version.Equals(value))
                        {
                            this.Question = null;
                        }
                        this._version = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        private int _questionId;
        public virtual int QuestionId
        {
            get { return _questionId; }
            // Same rule as Version: changing the id to one that differs from the attached
            // Question's Id drops the Question, and setting an unchanged value does nothing.
            set
            {
                try
                {
                    _settingFK = true;
                    if (this._questionId != value)
                    {
                        if (this.Question != null && !this.Question.Id.Equals(value))
                        {
                            this.Question = null;
                        }
                        this._questionId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        private byte _variableType;
        public virtual byte VariableType
        {
            get { return _variableType; }
            set { _variableType = value; }
        }
    
        [DataMember]
        public virtual bool HasOpenEnd { get; set; }

        /// <summary>
        /// Defaults to one mention; MaxMentionCompiled starts from this value and may replace it
        /// from question settings.
        /// </summary>
        [DataMember]
        private int _maxMention = 1;
        public virtual int MaxMention
        {
            get { return _maxMention; }
            set { _maxMention = value; }
        }
    
        [DataMember]
        private byte _dataType;
        public virtual byte DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }
    
        [DataMember]
        private int _position;
        public virtual int Position
        {
            get { return _position; }
            set { _position = value; }
        }
    
        [DataMember]
        private int? _choiceListId;
        public virtual int? ChoiceListId
        {
            get { return _choiceListId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (this._choiceListId != value)
                    {
                        // The reference is cleared through the field instead of the ChoiceList
                        // setter, so FixupChoiceList runs with skipKeys and leaves the new id in
                        // place.
                        if (this.ChoiceList != null && !this.ChoiceList.Id.Equals(value))
                        {
                            var previousValue = _choiceList;
                            _choiceList = null;
                            // Without skipKeys the fixup would null ChoiceListId and
                            // ChoiceListVersion, undoing the key being set right now.
                            FixupChoiceList(previousValue, skipKeys: true);
                        }
                        this._choiceListId = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        /// <summary>
        /// The version starts at 0 while ChoiceListId starts null, so a new variable has a version
        /// but no list.
        /// </summary>
        [DataMember]
        private int? _choiceListVersion = 0;
        public virtual int? ChoiceListVersion
        {
            get { return _choiceListVersion; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (this._choiceListVersion != value)
                    {
                        // A differing version alone is enough to detach the list, since the list
                        // is identified by both Id and Version.
                        if (this.ChoiceList != null && !this.ChoiceList.Version.Equals(value))
                        {
                            var previousValue = _choiceList;
                            _choiceList = null;
                            FixupChoiceList(previousValue, skipKeys: true);
                        }
                        this._choiceListVersion = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }

        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// Not part of the data contract; after deserialization only QuestionId and Version remain.
        /// </summary>
        private Question _question;
        public virtual Question Question
        {
            get
            {
                return this._question;
            }
            set
            {
                if (!ReferenceEquals(this._question, value))
                {
                    var previousValue = this._question;
                    this._question = value;
                    // FixupQuestion removes this variable from the old question's Variables and
                    // adds it to the new one's, then copies the new question's Id and Version into
                    // the keys.
                    this.FixupQuestion(previousValue);
                }
            }
        }
        /// <summary>
        /// The cast throws InvalidCastException if an IQuestion of another class is assigned.
        /// </summary>
        IQuestion IVariable.Question { get { return this.Question; } set { this.Question = (Question)value; } }
        
        [DataMember]
        private VariableSkipLogic _skipLogic;
        public virtual VariableSkipLogic SkipLogic
        {
            get { return _skipLogic; }
            set
            {
                if (!ReferenceEquals(_skipLogic, value))
                {
                    var previousValue = _skipLogic;
                    _skipLogic = value;
                    // One-to-one link: FixupSkipLogic points the new skip logic back at this
                    // variable and unlinks the old one.
                    FixupSkipLogic(previousValue);
                }
            }
        }
        IVariableSkipLogic IVariable.SkipLogic { get { return this.SkipLogic; } set { this.SkipLogic = (VariableSkipLogic)value; } }
    
        [DataMember]
        private ICollection<VariableSetting> _settings;
        IEnumerable<IVariableSetting> IVariable.Settings { get { return Settings; } set { Settings = (ICollection<VariableSetting>)value; } }
        public virtual ICollection<VariableSetting> Settings
        {
            get
            {
                // Created lazily and hooked to FixupSettings, so items added to it get their
                // Variable set to this instance.
                if (_settings == null)
                {
                    var fixupCollection = new FixupCollection<VariableSetting>();
                    fixupCollection.CollectionChanged += FixupSettings;
                    _settings = fixupCollection;
                }
                return _settings;
            }
            set
            {
                if (!ReferenceEquals(_settings, value))
                {
                    // The handler moves to the new collection only when it is a FixupCollection;
                    // any other ICollection is stored without fixup.
                    var previousValue = _settings as FixupCollection<VariableSetting>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupSettings;
                    }
                    _settings = value;
                    var newValue = value as FixupCollection<VariableSetting>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupSettings;
                    }
                }
            }
        }
    
        [DataMember]
        private ILocalizableTextCollection<TranslatableVariableSetting> _translatableVariableSettings;
        ILocalizableTextEnumerable<ITranslatableVariableSetting> IVariable.TranslatableVariableSettings { get { return TranslatableVariableSettings; } set { TranslatableVariableSettings = (ILocalizableTextCollection<TranslatableVariableSetting>)value; } }
        public virtual ILocalizableTextCollection<TranslatableVariableSetting> TranslatableVariableSettings
        {
            get
            {
                // Same lazy creation as Settings, but as a LocalizableTextCollection so texts can
                // be looked up by language.
                if (_translatableVariableSettings == null)
                {
                    var fixupCollection = new LocalizableTextCollection<TranslatableVariableSetting>();
                    fixupCollection.CollectionChanged += FixupTranslatableVariableSettings;
                    _translatableVariableSettings = fixupCollection;
                }
                return _translatableVariableSettings;
            }
            set
            {
                if (!ReferenceEquals(_translatableVariableSettings, value))
                {
                    var previousValue = _translatableVariableSettings as LocalizableTextCollection<TranslatableVariableSetting>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupTranslatableVariableSettings;
                    }
                    _translatableVariableSettings = value;
                    var newValue = value as LocalizableTextCollection<TranslatableVariableSetting>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupTranslatableVariableSettings;
                    }
                }
            }
        }
    
        private ChoiceList _choiceList;
        public virtual ChoiceList ChoiceList
        {
            get
            {
                return _choiceList;
            }
            set
            {
                if (!ReferenceEquals(_choiceList, value))
                {
                    var previousValue = _choiceList;
                    _choiceList = value;
                    // FixupChoiceList updates the lists' Variables collections and syncs
                    // ChoiceListId and ChoiceListVersion; assigning null here also clears both
                    // keys.
                    FixupChoiceList(previousValue);
                }
            }
        }
        IChoiceList IVariable.ChoiceList { get { return this.ChoiceList; } set { this.ChoiceList = (ChoiceList)value; } }

        #endregion
    
        #region Association Fixup
    
        /// <summary>
        /// True only while one of the key setters runs; FixupChoiceList reads it so it does not
        /// clear keys in the middle of a key change.
        /// </summary>
        private bool _settingFK;
    
        /// <summary>
        /// Unlike FixupChoiceList, setting Question to null leaves QuestionId and Version as they
        /// were.
        /// </summary>
        private void FixupQuestion(Question previousValue)
        {
            if (previousValue != null && previousValue.Variables.Contains(this))
            {
                previousValue.Variables.Remove(this);
            }
    
            if (this.Question != null)
            {
                if (!this.Question.Variables.Contains(this))
                {
                    this.Question.Variables.Add(this);
                }
                // The key setters find the question's own values here, so they do not drop the
                // reference they were just given.
                if (QuestionId != Question.Id)
                {
                    QuestionId = Question.Id;
                }
                if (Version != Question.Version)
                {
                    Version = Question.Version;
                }
            }
        }
    
        /// <summary>
        /// The old skip logic is unlinked only if it still points at this variable, so one already
        /// moved to another variable keeps its link.
        /// </summary>
        private void FixupSkipLogic(VariableSkipLogic  previousValue)
        {
            if (previousValue != null && ReferenceEquals(previousValue.Variable, this))
            {
                previousValue.Variable = null;
            }
    
            if (this.SkipLogic != null)
            {
                this.SkipLogic.Variable = this;
            }
        }
    
        /// <summary>
        /// skipKeys is passed by the key setters; the ChoiceList setter uses the default and so
        /// clears the keys when set to null.
        /// </summary>
        private void FixupChoiceList(ChoiceList previousValue, bool skipKeys = false)
        {
            if (previousValue != null && previousValue.Variables.Contains(this))
            {
                previousValue.Variables.Remove(this);
            }
    
            if (ChoiceList != null)
            {
                if (!ChoiceList.Variables.Contains(this))
                {
                    ChoiceList.Variables.Add(this);
                }
                // ChoiceListId is set before ChoiceListVersion; each setter matches the attached
                // list, so neither one detaches it.
                if (ChoiceListId != ChoiceList.Id)
                {
                    ChoiceListId = ChoiceList.Id;
                }
                if (ChoiceListVersion != ChoiceList.Version)
                {
                    ChoiceListVersion = ChoiceList.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                // Reached only when ChoiceList was set to null outside any key setter, for example
                // by the ResetUnmappedReferences step of a copy whose source has no list.
                ChoiceListId = null;
                ChoiceListVersion = null;
            }
        }
    
        /// <summary>
        /// Keeps each setting's back reference in line with Settings membership: added items point
        /// here, removed items are unlinked.
        /// </summary>
        private void FixupSettings(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (VariableSetting item in e.NewItems)
                {
                    item.Variable = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (VariableSetting item in e.OldItems)
                {
                    // Only items still pointing here are unlinked, so a setting already added to
                    // another variable keeps that link.
                    if (ReferenceEquals(item.Variable, this))
                    {
                        item.Variable = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same back-reference upkeep as FixupSettings, for translatable settings.
        /// </summary>
        private void FixupTranslatableVariableSettings(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TranslatableVariableSetting item in e.NewItems)
                {
                    item.Variable = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TranslatableVariableSetting item in e.OldItems)
                {
                    if (ReferenceEquals(item.Variable, this))
                    {
                        item.Variable = null;
                    }
                }
            }
        }

        #endregion
        #region Entity Generics
        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Shallow copy of scalar values and keys only; Id, navigation properties and collections
        /// are not copied, so the copy starts with Id 0 and no settings.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            // With a unit of work the copy is created through it instead of being constructed
            // directly.
            Variable copy = unitOfWork == null ? new Variable() : unitOfWork.CreateObject<Variable>();

            // The copy has no Question or ChoiceList yet, so these key setters have nothing to
            // detach.
            copy.Version = Version;
            copy.Name = Name;
            copy.QuestionId = QuestionId;
            copy.VariableType = VariableType;
            copy.HasOpenEnd = HasOpenEnd;
            copy.MaxMention = MaxMention;
            copy.DataType = DataType;
            copy.Position = Position;
            copy.ChoiceListId = ChoiceListId;
            
            copy.ChoiceListVersion = ChoiceListVersion;
            
            return copy;
        }

        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return this.CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// Maps this variable to its copy, adds copies of owned children to the same mapping, then
        /// rewires the copy's references through it; the mapping is returned so callers can find
        /// each child's copy.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            var copy = (Variable)this.CreateCopy(unitOfWork);
            mapping.Add(this, copy);

            // Question and ChoiceList are not added here, so the copy ends up sharing the source's
            // question and list.
            this.GenerateChildMapping(unitOfWork, mapping);

            copy.ReplaceReferences(this, mapping);
            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// Adds a copy of each setting, translatable setting and the skip logic to the mapping and
        /// recurses into their own children, then lets subclasses add more through
        /// CustomizeChildMapping.
        /// </summary>
        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // Settings
            foreach (var setting in this.Settings.ToArray())
            {
                // An entity already present as a key was copied before, and one present as a value
                // is itself a copy, so neither is copied again.
                if (mapping.ContainsKey(setting) || mapping.Values.Contains(setting))
                    continue;

                mapping.Add(setting, setting.CreateCopy(unitOfWork));
                setting.GenerateChildMapping(unitOfWork, mapping);
            }

            // TranslatableSettings
            foreach (var setting in this.TranslatableVariableSettings.ToArray())
            {
                if (mapping.ContainsKey(setting) || mapping.Values.Contains(setting))
                    continue;

                mapping.Add(setting, setting.CreateCopy(unitOfWork));
                setting.GenerateChildMapping(unitOfWork, mapping);
            }

            // SkipLogic
            if (this.SkipLogic != null && !mapping.ContainsKey(this.SkipLogic) && !mapping.Values.Contains(this.SkipLogic))
            {
                mapping.Add(this.SkipLogic, this.SkipLogic.CreateCopy(unitOfWork));
                this.SkipLogic.GenerateChildMapping(unitOfWork, mapping);
            }


            // CustomizeChildMapping
            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            this.ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// replacedEntities records entities already rewired so that cycles between parents and
        /// children end the recursion.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            // Mapped references are set first; ResetUnmappedReferences then fills in the
            // references that have no copy in the mapping.
            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
            
        }

        /// <summary>
        /// For each reference of the source with a copy in the mapping, this entity takes the copy,
        /// and the copy is rewired in turn unless it was done already.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mappedEntity;

            // Question
            if (((Variable)source).Question != null && mapping.TryGetValue(((Variable)source).Question, out mappedEntity))
            {
                this.Question = (Question)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((Question)mappedEntity).ReplaceReferences(((Variable)source).Question, mapping, replacedEntities);
                }
            }
            

            // SkipLogic
            if (((Variable)source).SkipLogic != null && mapping.TryGetValue(((Variable)source).SkipLogic, out mappedEntity))
            {
                this.SkipLogic = (VariableSkipLogic)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((VariableSkipLogic)mappedEntity).ReplaceReferences(((Variable)source).SkipLogic, mapping, replacedEntities);
                }
            }
            

            // ChoiceList
            if (((Variable)source).ChoiceList != null && mapping.TryGetValue(((Variable)source).ChoiceList, out mappedEntity))
            {
                this.ChoiceList = (ChoiceList)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((ChoiceList)mappedEntity).ReplaceReferences(((Variable)source).ChoiceList, mapping, replacedEntities);
                }
            }
            

            // Settings
            foreach (var setting in ((Variable)source).Settings.ToArray())
            {
                if (setting != null && mapping.TryGetValue(setting, out mappedEntity))
                {
                    // Adding to the collection fires FixupSettings, so the copied setting's
                    // Variable points at this copy.
                    this.Settings.Add((VariableSetting)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((VariableSetting)mappedEntity).ReplaceReferences(setting, mapping, replacedEntities);
                    }
                }
            }
            
            // TranslatableVariableSettings
            foreach (var setting in ((Variable)source).TranslatableVariableSettings.ToArray())
            {
                if (setting != null && mapping.TryGetValue(setting, out mappedEntity))
                {
                    this.TranslatableVariableSettings.Add((TranslatableVariableSetting)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((TranslatableVariableSetting)mappedEntity).ReplaceReferences(setting, mapping, replacedEntities);
                    }
                }
            }
            
        }

        /// <summary>
        /// References with no copy, and null ones, are set to the source's own value, so for
        /// example the copy joins the same Question's Variables collection.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            
            // Question
            if (((Variable)source).Question == null || !mapping.ContainsKey(((Variable)source).Question))
            {
                this.Question = ((Variable)source).Question;
            }
            
            // SkipLogic
            if (((Variable)source).SkipLogic == null || !mapping.ContainsKey(((Variable)source).SkipLogic))
            {
                this.SkipLogic = ((Variable)source).SkipLogic;
            }
            
            // ChoiceList
            if (((Variable)source).ChoiceList == null || !mapping.ContainsKey(((Variable)source).ChoiceList))
            {
                this.ChoiceList = ((Variable)source).ChoiceList;
            }
            
        }

        /// <summary>
        /// Two unsaved variables both have Id 0 and so share a hash code; equality still falls back
        /// to reference equality.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

		#endregion

        #region Attribute Code
        private string name = "";
        public virtual string Name
        {
            get { return this.name; }
            set
            {
                // Spaces become underscores and the result is upper-cased with the current
                // culture, so "age group" is stored as "AGE_GROUP"; the value must not be null.
                value = value.Replace(" ", "_").ToUpper();
                this.name = value;
            }
        }
        
        public VariableType VariableTypeEnum
        {
            get { return (VariableType)VariableType; }
            set { VariableType = (byte)value; }
        }
        public VariableDataType DataTypeEnum
        {
            get { return (VariableDataType)DataType; }
            set { DataType = (byte)value; }
        }
        
        /// <summary>
        /// Width of a coded answer: the longest choice value for single-choice variables with a
        /// list, 4 for StarRatingGrid questions, and otherwise a width from the question's
        /// settings.
        /// </summary>
        public int CodeWidth
        {
            get
            {
                int codeWidth = 10;

                try
                {
                    if (VariableTypeEnum == Evsano.API.Enums.VariableType.Single)
                    {
                        // ChoiceList must be loaded and have choices; a null list or an empty Max
                        // sends control to the catch fallback.
                        if (ChoiceListId.HasValue)
                            codeWidth = ChoiceList.Choices.Max(x =>
                            {
                                return x.Value.Length;
                            });
                        else
                            codeWidth = 10;
                    }
                    else if (Question.Type.Name.Equals("StarRatingGrid"))
                    {
                        codeWidth = 4;
                    }
                    else
                    {
                        // Example: MaxValue "100" and NumberOfDecimals 2 give 3 + 2 + 1 = 6; with
                        // no NumberOfDecimals it is 3 + (-1) + 1 = 3, and with no MaxValue the
                        // length counts as 10.
                        if (DataTypeEnum == VariableDataType.Numeric)
                            codeWidth = (Question.GetSetting<string>("MaxValue") != null ? Question.GetSetting<string>("MaxValue").Length : 10) + (Question.GetSetting<int?>("NumberOfDecimals")).GetValueOrDefault(-1) + 1;
                        else
                            codeWidth = Question.GetSetting<int?>("MaxAnswerLength").GetValueOrDefault(255);
                    }
                }
                catch
                {
                    // Any exception, such as a missing Question or Type, gives 20 for numeric
                    // variables and 255 for the rest.
                    codeWidth = DataTypeEnum == VariableDataType.Numeric ? 20 : 255;
                }

                return codeWidth;
            }
        }
       
        public int MaxMentionCompiled
        {
            get
            {
                int maxMention = 0;
                // Starts from MaxMention; for example MaxMention 1 with a MaxAllowedAnswers
                // setting of "3" returns 3, and a missing or non-numeric setting keeps 1.
                int maxAnswers = this.MaxMention;
                if (VariableTypeEnum != Evsano.API.Enums.VariableType.YesNo || VariableTypeEnum == Evsano.API.Enums.VariableType.TrueFalse)
                {

                    string ss = (Question.Type.Name == "OpenEndAnswer") ? Question.GetSetting<string>("MaxCodedAnswers") : Question.GetSetting<string>("MaxAllowedAnswers");
                    //ideally the Max allowed answers setting shouldn't be there for multi select. In case if multiple needs to be compiled the max mention must be specified
                    //while to compile. Keeping this code. for now so that it works fo exisitng surveys. 
                    if (!string.IsNullOrEmpty(ss) && int.TryParse(ss, out maxMention))
                    {
                        maxAnswers = maxMention;
                    }

                    // For a Carrousel whose answer type is CheckBox, a setting that was missing,
                    // unparsable or zero is replaced by the number of choices in the list, or 0
                    // without a list.
                    if (Question.Type.Name == "Carrousel" && Question?.GetSetting<string>("CarrouselChoiceListAnswerType") == "CheckBox" && maxMention == 0)
                    {
                        maxAnswers = this.ChoiceList != null ? this.ChoiceList.Choices.Count() : 0;
                    }
                }
                return maxAnswers;
            }
        }
        
        public bool IsSecuredTemporaryVariable
        {
            get
            {
                // Needs a loaded Question and Type; it compares the type's Id with a fixed value.
                return this.Question.Type.Id == 36;
            }
        }

        /// <summary>
        /// Empty hook called last in GenerateChildMapping; overrides can add more entities and
        /// their copies to the mapping.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }

        /// <summary>
        /// A missing setting or an empty stored value yields default(T); otherwise the string goes
        /// through Serialization.ConvertValueFromString.
        /// </summary>
        public T GetSetting<T>(string name)
        {
            IVariableSetting setting = GetVariableSetting(name);
            return setting != null ? ConvertSettingValueFromString<T>(setting.Value) : default(T);
        }

        public IVariableSetting GetVariableSetting(string name)
        {
            // Names match without regard to case, and with duplicates the first setting in the
            // collection wins.
            return Settings.FirstOrDefault(s => s.VariableSettingDefinition.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
        }

        public IVariableSetting AddSetting(IVariableSettingDefinition definition, string value)
        {
            if (definition == null)
                throw new ArgumentNullException("definition");

            var setting = new VariableSetting { VariableSettingDefinition = (VariableSettingDefinition)definition, Value = value };
            // Adding through Settings raises CollectionChanged, so the new setting's Variable is
            // set to this instance.
            Settings.Add(setting);
            return setting;
        }

        public string GetTranslatableSetting(string name, string language)
        {
            ITranslatableVariableSetting setting = GetVariableTranslatableSetting(name, language);
            return setting != null ? setting.Text : null;
        }

        public ITranslatableVariableSetting GetVariableTranslatableSetting(string name, string language)
        {
            // GetTexts narrows the texts to the language, then the first one whose definition name
            // matches without regard to case is returned, or null.
            return TranslatableVariableSettings.GetTexts(language, text => text.VariableSettingDefinition.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        public ITranslatableVariableSetting AddTranslatableSetting(IVariableSettingDefinition definition, string language, string text)
        {
            if (definition == null)
                throw new ArgumentNullException("definition");

            var setting = new TranslatableVariableSetting { VariableSettingDefinition = (VariableSettingDefinition)definition, Language = language, Text = text };
            // Like AddSetting, the collection's handler links the new translatable setting back to
            // this variable.
            TranslatableVariableSettings.Add(setting);
            return setting;
        }

        private T ConvertSettingValueFromString<T>(string value)
        {
            if (string.IsNullOrEmpty(value))
                return default(T);

            return Serialization.ConvertValueFromString<T>(value);
        }

        public IEnumerable<string> GetAllTranslatableSettingNames()
        {
            return TranslatableVariableSettings.Select(s => s.VariableSettingDefinition.Name).Distinct().ToList();
        }

        public IEnumerable<IVariableSettingDefinition> GetAllTranslatableSettings()
        {
            // Distinct compares definition objects, so two settings sharing one definition give a
            // single entry.
            return TranslatableVariableSettings.Select(s => s.VariableSettingDefinition).Distinct().ToArray();
        }
        #endregion
    }
}
