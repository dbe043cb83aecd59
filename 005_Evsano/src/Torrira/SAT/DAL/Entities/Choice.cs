/*
 * Holds one answer choice of a question: its value, position, flags, open-ended input limits,
 * localized texts and named settings. It keeps two-way links in step with its owning ChoiceList
 * and its child settings, texts, translatable settings, skip logic and display logic. Property
 * setters and collection-change handlers route through private Fixup methods, so changing either
 * end of a link also updates this side. CreateCopy copies only scalar fields. CreateDeepCopy first
 * builds an original-to-copy mapping of the whole child graph through GenerateChildMapping, then
 * rewires the copy's references with ReplaceReferences.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Model;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;

namespace Torrira.SAT.DAL.Entities
{
    /// <summary>
    /// Serialization writes the DataMember-marked backing fields directly. ChoiceList and
    /// SkipToQuestion carry no DataMember, so they are not part of the serialized contract.
    /// </summary>
    [DataContract]
    public class Choice
        : IChoice
    {
        public Choice()
        {
        }


        [DataMember]
        public virtual int Id { get; set; }

        /// <summary>
        /// Backing field for ChoiceListId. The setter compares it with the linked ChoiceList's Id
        /// before storing a new value.
        /// </summary>
        [DataMember]
        int _choiceListId;
        [DataMember]
        int _version;

        /// <summary>
        /// Changing the version detaches a linked ChoiceList whose Version differs, so the choice
        /// never points at a list of another version. Setting ChoiceList to null runs
        /// FixupChoiceList, which also removes this choice from the old list's Choices.
        /// </summary>
        public virtual int Version
        {
            get { return _version; }
            set
            {
                if (_version != value)
                {
                    if (ChoiceList != null && ChoiceList.Version != value)
                    {
                        ChoiceList = null;
                    }
                    _version = value;
                }
            }
        }

        [DataMember]
        public virtual int QuestionId { get; set; }

        /// <summary>
        /// Works like Version. For example, with ChoiceList.Id 7, assigning 8 sets ChoiceList to
        /// null, removes the choice from list 7 and then stores 8. Assigning 7 again, or assigning
        /// 8 while no list is linked, only stores the number.
        /// </summary>
        public virtual int ChoiceListId
        {
            get { return _choiceListId; }
            set
            {
                if (_choiceListId != value)
                {
                    if (ChoiceList != null && ChoiceList.Id != value)
                    {
                        ChoiceList = null;
                    }
                    _choiceListId = value;
                }
            }
        }

        [DataMember]
        public virtual bool Available { get; set; }

        [DataMember]
        public virtual bool Exclusive { get; set; }

        [DataMember]
        public virtual bool Fixed { get; set; }

        [DataMember]
        public virtual bool Default { get; set; }

        /// <summary>
        /// Raw byte storage behind OpenEndType. OpenEnd exposes the same value as the OpenEndType
        /// enum.
        /// </summary>
        [DataMember]
        byte _openEndType;

        public virtual byte OpenEndType
        {
            get { return _openEndType; }
            set { _openEndType = value; }
        }

        [DataMember]
        public virtual string OpenEndHeight { get; set; }

        [DataMember]
        public virtual string OpenEndWidth { get; set; }

        [DataMember]
        public virtual int? OpenEndMaxLength { get; set; }

        [DataMember]
        public virtual int? OpenEndMinLength { get; set; }

        [DataMember]
        public virtual string OpenEndSize { get; set; }

        [DataMember]
        public virtual int? OpenEndLines { get; set; }

        [DataMember]
        public virtual bool? EnforceOpenEnd { get; set; }

        [DataMember]
        public virtual bool? OpenEndDisplayWhenSelected { get; set; }

        [DataMember]
        public virtual bool Visible { get; set; }

        [DataMember]
        public virtual string Value { get; set; }

        [DataMember]
        public virtual int Position { get; set; }

        [DataMember]
        public virtual string ParentValue { get; set; }

        /// <summary>
        /// Plain navigation property with no fixup. Nothing here keeps a back-reference or an id in
        /// step with it.
        /// </summary>
        public virtual Question SkipToQuestion { get; set; }

        /// <summary>
        /// The cast in the setter means any IQuestion that is not a Question throws
        /// InvalidCastException. The other explicit IChoice members cast the same way.
        /// </summary>
        IQuestion IChoice.SkipToQuestion
        {
            get { return SkipToQuestion; }
            set { SkipToQuestion = (Question)value; }
        }

        IEnumerable<IChoiceSetting> IChoice.ChoiceSettings
        {
            get { return ChoiceSettings; }
            set { ChoiceSettings = (ICollection<ChoiceSetting>)value; }
        }

        [DataMember]
        ICollection<ChoiceSetting> _choiceSettings;

        /// <summary>
        /// The getter never returns null. On first access it creates a FixupCollection already
        /// wired to FixupChoiceSettings, so adding to it sets each item's Choice.
        /// </summary>
        public virtual ICollection<ChoiceSetting> ChoiceSettings
        {
            get
            {
                if (_choiceSettings == null)
                {
                    var newCollection = new FixupCollection<ChoiceSetting>();
                    newCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(FixupChoiceSettings);
                    _choiceSettings = newCollection;
                }
                return _choiceSettings;
            }
            // The handler moves from the old collection to the new one only when they are
            // FixupCollection instances. Any other ICollection is stored as given and gets no
            // back-reference fixup.
            set
            {
                // The reference check keeps reassigning the same collection from subscribing the
                // handler twice.
                if (!ReferenceEquals(_choiceSettings, value))
                {
                    var previousValue = _choiceSettings as FixupCollection<ChoiceSetting>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= new NotifyCollectionChangedEventHandler(FixupChoiceSettings);
                    }
                    _choiceSettings = value;
                    var newValue = value as FixupCollection<ChoiceSetting>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += new NotifyCollectionChangedEventHandler(FixupChoiceSettings);
                    }
                }
            }
        }

        [DataMember]
        ILocalizableTextCollection<ChoiceText> _texts;

        ILocalizableTextEnumerable<IChoiceText> IChoice.Texts
        {
            get { return Texts; }
            set { Texts = (ILocalizableTextCollection<ChoiceText>)value; }
        }

        /// <summary>
        /// Same lazy-create and handler-swap pattern as ChoiceSettings, but with
        /// LocalizableTextCollection and FixupTexts.
        /// </summary>
        public virtual ILocalizableTextCollection<ChoiceText> Texts
        {
            get
            {
                if (_texts == null)
                {
                    var newCollection = new LocalizableTextCollection<ChoiceText>();
                    newCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(FixupTexts);
                    _texts = newCollection;
                }
                return _texts;
            }
            set
            {
                if (!ReferenceEquals(_texts, value))
                {
                    var previousValue = _texts as LocalizableTextCollection<ChoiceText>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= new NotifyCollectionChangedEventHandler(FixupTexts);
                    }
                    _texts = value;
                    var newValue = value as LocalizableTextCollection<ChoiceText>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += new NotifyCollectionChangedEventHandler(FixupTexts);
                    }
                }
            }
        }

        /// <summary>
        /// Single owner list. Its Id and Version are copied into ChoiceListId and Version whenever
        /// it is assigned.
        /// </summary>
        private ChoiceList _choiceList;
        public virtual ChoiceList ChoiceList
        {
            get
            {
                return _choiceList;
            }
            set
            {
                // Assigning the same instance does nothing. This stops FixupChoiceList from
                // re-entering when the list's collection fixup assigns this property back.
                if (!ReferenceEquals(_choiceList, value))
                {
                    var previousValue = _choiceList;
                    _choiceList = value;
                    FixupChoiceList(previousValue);
                }
            }
        }

        IChoiceList IChoice.ChoiceList
        {
            get { return ChoiceList; }
            set { ChoiceList = (ChoiceList)value; }
        }

        /// <summary>
        /// One-to-one child. Its setter claims the new logic object and releases the old one
        /// through FixupSkipLogic.
        /// </summary>
        [DataMember]
        ChoiceSkipLogic _skipLogic;
        public virtual ChoiceSkipLogic SkipLogic
        {
            get
            {
                return _skipLogic;
            }
            set
            {
                if (!ReferenceEquals(_skipLogic, value))
                {
                    var previousValue = _skipLogic;
                    _skipLogic = value;
                    FixupSkipLogic(previousValue);
                }
            }
        }

        IChoiceSkipLogic IChoice.SkipLogic
        {
            get { return SkipLogic; }
            set { SkipLogic = (ChoiceSkipLogic)value; }
        }

        /// <summary>
        /// One-to-one child handled exactly like SkipLogic, through FixupDisplayLogic.
        /// </summary>
        [DataMember]
        ChoiceDisplayLogic _displayLogic;
        public virtual ChoiceDisplayLogic DisplayLogic
        {
            get
            {
                return _displayLogic;
            }
            set
            {
                if (!ReferenceEquals(_displayLogic, value))
                {
                    var previousValue = _displayLogic;
                    _displayLogic = value;
                    FixupDisplayLogic(previousValue);
                }
            }
        }

        IChoiceDisplayLogic IChoice.DisplayLogic
        {
            get { return DisplayLogic; }
            set { DisplayLogic = (ChoiceDisplayLogic)value; }
        }

        [DataMember]
        ILocalizableTextCollection<TranslatableChoiceSetting> _translatableChoiceSettings;

        ILocalizableTextEnumerable<ITranslatableChoiceSetting> IChoice.TranslatableChoiceSettings
        {
            get { return TranslatableChoiceSettings; }
            set { TranslatableChoiceSettings = (ILocalizableTextCollection<TranslatableChoiceSetting>)value; }
        }

        /// <summary>
        /// Same lazy-create and handler-swap pattern as Texts. The handler here is
        /// FixupTranslatableChoiceSettings.
        /// </summary>
        public virtual ILocalizableTextCollection<TranslatableChoiceSetting> TranslatableChoiceSettings
        {
            get
            {
                if (_translatableChoiceSettings == null)
                {
                    var newCollection = new LocalizableTextCollection<TranslatableChoiceSetting>();
                    newCollection.CollectionChanged += FixupTranslatableChoiceSettings;
                    _translatableChoiceSettings = newCollection;
                }
                return _translatableChoiceSettings;
            }
            set
            {
                if (!ReferenceEquals(_translatableChoiceSettings, value))
                {
                    var previousValue = _translatableChoiceSettings as LocalizableTextCollection<TranslatableChoiceSetting>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupTranslatableChoiceSettings;
                    }
                    _translatableChoiceSettings = value;
                    var newValue = value as LocalizableTextCollection<TranslatableChoiceSetting>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupTranslatableChoiceSettings;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after _choiceList has already changed. The old list drops this choice, the new list
        /// gains it once, and ChoiceListId and Version are then synced to the new list.
        /// </summary>
        private void FixupChoiceList(ChoiceList previousValue)
        {
            // The Contains checks stop duplicate adds and pointless removes when the list's own
            // fixup has already changed its collection.
            if (previousValue != null && previousValue.Choices.Contains(this))
            {
                previousValue.Choices.Remove(this);
            }

            if (ChoiceList != null)
            {
                if (!ChoiceList.Choices.Contains(this))
                {
                    ChoiceList.Choices.Add(this);
                }
                // Id is synced before Version. Both setters then find ChoiceList matching the new
                // value, so neither one clears the list that was just assigned.
                if (ChoiceListId != ChoiceList.Id)
                {
                    ChoiceListId = ChoiceList.Id;
                }
                if (Version != ChoiceList.Version)
                {
                    Version = ChoiceList.Version;
                }
            }
        }

        /// <summary>
        /// The old logic is released only if it still points at this choice, so a logic object
        /// already moved to another choice is left alone. The new logic is always pointed here.
        /// </summary>
        private void FixupSkipLogic(ChoiceSkipLogic previousValue)
        {
            if (previousValue != null && ReferenceEquals(previousValue.Choice, this))
            {
                previousValue.Choice = null;
            }

            if (SkipLogic != null)
            {
                SkipLogic.Choice = this;
            }
        }

        private void FixupDisplayLogic(ChoiceDisplayLogic previousValue)
        {
            if (previousValue != null && ReferenceEquals(previousValue.Choice, this))
            {
                previousValue.Choice = null;
            }

            if (DisplayLogic != null)
            {
                DisplayLogic.Choice = this;
            }
        }

        /// <summary>
        /// Add events set each new item's Choice to this choice. Remove events clear Choice only on
        /// items that still point here, so moving an item to another choice keeps its new owner. An
        /// event with neither list, such as a reset, changes nothing.
        /// </summary>
        private void FixupChoiceSettings(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ChoiceSetting item in e.NewItems)
                {
                    item.Choice = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (ChoiceSetting item in e.OldItems)
                {
                    if (ReferenceEquals(item.Choice, this))
                    {
                        item.Choice = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same back-reference rules as FixupChoiceSettings, applied to ChoiceText items.
        /// </summary>
        private void FixupTexts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ChoiceText item in e.NewItems)
                {
                    item.Choice = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (ChoiceText item in e.OldItems)
                {
                    if (ReferenceEquals(item.Choice, this))
                    {
                        item.Choice = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same back-reference rules as FixupChoiceSettings, applied to TranslatableChoiceSetting
        /// items.
        /// </summary>
        private void FixupTranslatableChoiceSettings(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TranslatableChoiceSetting item in e.NewItems)
                {
                    item.Choice = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (TranslatableChoiceSetting item in e.OldItems)
                {
                    if (ReferenceEquals(item.Choice, this))
                    {
                        item.Choice = null;
                    }
                }
            }
        }


        public virtual IEntity CreateCopy()
        {
            return CreateCopy(default(Evsano.API.SAT.IUnitOfWork));
        }

        /// <summary>
        /// Shallow copy. Every scalar is copied except Id, while navigations, logic objects and
        /// collections stay empty. The new entity has no ChoiceList yet, so the Version and
        /// ChoiceListId setters simply store their values.
        /// </summary>
        public virtual IEntity CreateCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
        {
            // Without a unit of work the copy is a plain new object. With one, the unit of work
            // creates it.
            Choice entity = (unitOfWork == null) ? new Choice() : unitOfWork.CreateObject<Choice>();

            entity.Version = Version;
            entity.QuestionId = QuestionId;
            entity.ChoiceListId = ChoiceListId;
            entity.Available = Available;
            entity.Exclusive = Exclusive;
            entity.Fixed = Fixed;
            entity.Default = Default;
            entity.OpenEndType = OpenEndType;
            entity.OpenEndHeight = OpenEndHeight;
            entity.OpenEndWidth = OpenEndWidth;
            entity.OpenEndMaxLength = OpenEndMaxLength;
            entity.OpenEndMinLength = OpenEndMinLength;
            entity.OpenEndSize = OpenEndSize;
            entity.OpenEndLines = OpenEndLines;
            entity.EnforceOpenEnd = EnforceOpenEnd;
            entity.OpenEndDisplayWhenSelected = OpenEndDisplayWhenSelected;
            entity.Visible = Visible;
            entity.Value = Value;
            entity.Position = Position;
            entity.ParentValue = ParentValue;

            return entity;
        }

        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(default(Evsano.API.SAT.IUnitOfWork));
        }

        public virtual IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// The mapping links each original entity to its copy. It starts with this choice so that
        /// back-references to it resolve to the copy.
        /// </summary>
        public virtual IEntity CreateDeepCopy(Evsano.API.SAT.IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            Choice entityCopy = (Choice)CreateCopy(unitOfWork);
            // Mapping the root before its children lets child mapping skip this choice if a child
            // graph leads back to it.
            mapping.Add(this, entityCopy);

            // Create copy of all child entities.
            GenerateChildMapping(unitOfWork: unitOfWork, mapping: mapping);

            // Replace used references of entity copy by copied child entities.
            entityCopy.ReplaceReferences(source: this, mapping: mapping);

            // The full mapping is returned to callers that need to find the copy of a particular
            // child.
            outMapping = mapping;
            return entityCopy;
        }

        /// <summary>
        /// Adds copies of owned children only: settings, texts, translatable settings, skip logic
        /// and display logic. ChoiceList and SkipToQuestion are not copied here; they are
        /// redirected only if some other entity has already placed them in the mapping.
        /// </summary>
        public virtual void GenerateChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // Each loop iterates a ToArray snapshot, so changes made to the live collection during
            // the recursive child calls do not disturb it.
            foreach (var i in ChoiceSettings.ToArray())
            {
                // Skipping keys avoids copying an entity twice. Skipping values avoids copying an
                // entity that is itself a copy made earlier in this mapping.
                if (!mapping.ContainsKey(i) && !mapping.Values.Contains(i))
                {
                    mapping.Add(i, i.CreateCopy(unitOfWork));
                    i.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            foreach (var i in Texts.ToArray())
            {
                if (!mapping.ContainsKey(i) && !mapping.Values.Contains(i))
                {
                    mapping.Add(i, i.CreateCopy(unitOfWork));
                    i.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            foreach (var i in TranslatableChoiceSettings.ToArray())
            {
                if (!mapping.ContainsKey(i) && !mapping.Values.Contains(i))
                {
                    mapping.Add(i, i.CreateCopy(unitOfWork));
                    i.GenerateChildMapping(unitOfWork, mapping);
                }
            }

            // Create copy of all one-to-one child entities.

            if (SkipLogic != null && !mapping.ContainsKey(SkipLogic) && !mapping.Values.Contains(SkipLogic))
            {
                // Each copied child then maps its own children, recursing through the whole owned
                // graph.
                mapping.Add(SkipLogic, SkipLogic.CreateCopy(unitOfWork));
                SkipLogic.GenerateChildMapping(unitOfWork, mapping);
            }

            if (DisplayLogic != null && !mapping.ContainsKey(DisplayLogic) && !mapping.Values.Contains(DisplayLogic))
            {
                mapping.Add(DisplayLogic, DisplayLogic.CreateCopy(unitOfWork));
                DisplayLogic.GenerateChildMapping(unitOfWork, mapping);
            }

            // Runs last, so overrides see the mapping with every built-in child already present.
            CustomizeChildMapping(unitOfWork, mapping);
        }

        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// replacedEntities records entities already rewired, which stops endless recursion through
        /// cycles such as choice, list and choice. Mapped references are applied first, then
        /// unmapped single references are pointed at the source's originals.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);
            ReplaceMappedReferences(source, mapping, replacedEntities);
            ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// For each reference of the source that has a mapped copy, this copy takes the mapped
        /// entity and recursively rewires it against its own original. The source must be a Choice,
        /// or the casts throw.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity mappedEntity;

            if (((Choice)source).SkipToQuestion != null && mapping.TryGetValue(((Choice)source).SkipToQuestion, out mappedEntity))
            {
                // Assigning through the property runs the same setter logic as any other
                // assignment.
                SkipToQuestion = (Question)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((Question)mappedEntity).ReplaceReferences(((Choice)source).SkipToQuestion, mapping, replacedEntities);
                }
            }

            // Setting ChoiceList to the copied list runs FixupChoiceList. That adds this copy to
            // the copied list's Choices and syncs ChoiceListId and Version to it.
            if (((Choice)source).ChoiceList != null && mapping.TryGetValue(((Choice)source).ChoiceList, out mappedEntity))
            {
                ChoiceList = (ChoiceList)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((ChoiceList)mappedEntity).ReplaceReferences(((Choice)source).ChoiceList, mapping, replacedEntities);
                }
            }

            if (((Choice)source).SkipLogic != null && mapping.TryGetValue(((Choice)source).SkipLogic, out mappedEntity))
            {
                SkipLogic = (ChoiceSkipLogic)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((ChoiceSkipLogic)mappedEntity).ReplaceReferences(((Choice)source).SkipLogic, mapping, replacedEntities);
                }
            }

            if (((Choice)source).DisplayLogic != null && mapping.TryGetValue(((Choice)source).DisplayLogic, out mappedEntity))
            {
                DisplayLogic = (ChoiceDisplayLogic)mappedEntity;
                if (!replacedEntities.Contains(mappedEntity))
                {
                    ((ChoiceDisplayLogic)mappedEntity).ReplaceReferences(((Choice)source).DisplayLogic, mapping, replacedEntities);
                }
            }

            // Adding to ChoiceSettings fires FixupChoiceSettings when the collection is a
            // FixupCollection, which points each copied setting back at this copy.
            foreach (var item in ((Choice)source).ChoiceSettings.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out mappedEntity))
                {
                    ChoiceSettings.Add((ChoiceSetting)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((ChoiceSetting)mappedEntity).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }

            foreach (ChoiceText item in ((Choice)source).Texts.ToArray())
            {
                // Texts is added to through ICollection<ChoiceText>, so the collection must
                // implement it. TranslatableChoiceSettings below is handled the same way.
                if (item != null && mapping.TryGetValue(item, out mappedEntity))
                {
                    ((ICollection<ChoiceText>)Texts).Add((ChoiceText)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((ChoiceText)mappedEntity).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }

            foreach (TranslatableChoiceSetting item in ((Choice)source).TranslatableChoiceSettings.ToArray())
            {
                if (item != null && mapping.TryGetValue(item, out mappedEntity))
                {
                    ((ICollection<TranslatableChoiceSetting>)TranslatableChoiceSettings).Add((TranslatableChoiceSetting)mappedEntity);
                    if (!replacedEntities.Contains(mappedEntity))
                    {
                        ((TranslatableChoiceSetting)mappedEntity).ReplaceReferences(item, mapping, replacedEntities);
                    }
                }
            }
        }

        /// <summary>
        /// Covers single references with no mapped copy. The copy shares the source's original
        /// entity, or stays null when the source's reference is null. Collections are not touched
        /// here, so unmapped children are simply left out of the copy.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            // For example, a standalone deep copy of a choice does not map its SkipToQuestion, so
            // the copy keeps pointing at the same original question.
            if (((Choice)source).SkipToQuestion == null || !mapping.ContainsKey(((Choice)source).SkipToQuestion))
            {
                SkipToQuestion = ((Choice)source).SkipToQuestion;
            }
            if (((Choice)source).ChoiceList == null || !mapping.ContainsKey(((Choice)source).ChoiceList))
            {
                ChoiceList = ((Choice)source).ChoiceList;
            }
            // SkipLogic and DisplayLogic reach these branches only when the mapping lacks them,
            // such as a null logic. Assigning a shared original would run the fixup and point that
            // logic at this copy.
            if (((Choice)source).SkipLogic == null || !mapping.ContainsKey(((Choice)source).SkipLogic))
            {
                SkipLogic = ((Choice)source).SkipLogic;
            }
            if (((Choice)source).DisplayLogic == null || !mapping.ContainsKey(((Choice)source).DisplayLogic))
            {
                DisplayLogic = ((Choice)source).DisplayLogic;
            }
        }

        /// <summary>
        /// The hash is the Id, so every entity that still has the same Id, such as unsaved ones,
        /// lands in the same bucket. The Id must not change while the entity sits in a hashed set
        /// or dictionary, such as the mapping or replacedEntities.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }
        /// <summary>
        /// Typed view over the stored byte. Reading does not check that the byte is a defined
        /// OpenEndType member.
        /// </summary>
        public Evsano.API.Enums.OpenEndType OpenEnd
        {
            get { return (Evsano.API.Enums.OpenEndType)OpenEndType; }
            set { OpenEndType = (byte)value; }
        }

        /// <summary>
        /// Lookup by language is delegated to the text collection.
        /// </summary>
        public string GetText(string _language)
        {
            return Texts.GetText(_language);
        }

        /// <summary>
        /// The collection creates or updates the text for the language. The back-reference is set
        /// here directly, whether or not the collection raised a change event.
        /// </summary>
        public Evsano.API.Entities.ILocalizableText SetText(string _language, string _text)
        {
            ChoiceText chcText = Texts.SetText(_language, _text);
            chcText.Choice = this;
            return chcText;
        }

        /// <summary>
        /// Names are compared with string ==, which is ordinal and case-sensitive. A missing
        /// setting yields default(T), such as null or 0.
        /// </summary>
        public T GetSetting<T>(string _name)
        {
            var setting = ChoiceSettings.FirstOrDefault(s => s.Name == _name);

            if (setting != null)
                return setting.GetValue<T>();

            return default(T);
        }

        /// <summary>
        /// Strings are stored as given, with null stored as an empty string. Other types are stored
        /// as JSON text, and a null value is stored as an empty string.
        /// </summary>
        public void SetSetting<T>(string _name, T _value)
        {
            if (typeof(T) == typeof(string))
            {
                AddSetting(_name, _value as string ?? string.Empty);
            }
            else
            {
                AddSetting(_name, _value != null ? Evsano.Utilities.Serialization.SerializeJson(_value) : string.Empty);
            }
        }

        /// <summary>
        /// Create-or-update keyed by name and language. A null value is stored as an empty string,
        /// so reading it back gives "" and not null.
        /// </summary>
        public Evsano.API.Entities.ITranslatableChoiceSetting SetTranslatableSetting(string language, string name, string value)
        {
            var setting = GetChoiceTranslatableSetting(name, language);
            if (setting != null)
            {
                setting.Text = value ?? string.Empty;
            }
            else
            {
                setting = AddTranslatableSetting(name, language, value ?? string.Empty);
            }
            return setting;
        }

        /// <summary>
        /// Create-or-update by exact name, so adding an existing name only replaces its value. A
        /// new setting gets its Choice through the collection handler when ChoiceSettings is a
        /// FixupCollection.
        /// </summary>
        public Evsano.API.Entities.IChoiceSetting AddSetting(string _name, string _value)
        {
            var setting = ChoiceSettings.FirstOrDefault(s => s.Name == _name);

            if (setting == null)
            {
                // The new setting has no Choice set by this line; it relies on the collection
                // handler to set it.
                setting = new ChoiceSetting { Name = _name, Value = _value };
                ChoiceSettings.Add(setting);
            }
            else
            {
                setting.Value = _value;
            }

            return setting;
        }

        /// <summary>
        /// Removes only the first setting with this name. A missing name is ignored.
        /// </summary>
        public void RemoveSetting(string _name)
        {
            var setting = ChoiceSettings.FirstOrDefault(s => s.Name == _name);

            if (setting != null)
                ChoiceSettings.Remove(setting);
        }

        /// <summary>
        /// Returns null when no setting matches the name and language.
        /// </summary>
        public string GetTranslatableSetting(string name, string language)
        {
            var setting = GetChoiceTranslatableSetting(name, language);

            return setting?.Text;
        }

        /// <summary>
        /// Setting names match here case-insensitively under the invariant culture, unlike the
        /// case-sensitive match on ChoiceSettings names. Only the first match is returned.
        /// </summary>
        public Evsano.API.Entities.ITranslatableChoiceSetting GetChoiceTranslatableSetting(string name, string language)
        {
            return TranslatableChoiceSettings.GetTexts(language, text => text.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// Always appends without a duplicate check. SetTranslatableSetting looks up the existing
        /// entry first to avoid repeats.
        /// </summary>
        public Evsano.API.Entities.ITranslatableChoiceSetting AddTranslatableSetting(string name, string language, string text)
        {
            var setting = new TranslatableChoiceSetting
            {
                Name = name,
                Language = language,
                Text = text
            };
            ((ICollection<TranslatableChoiceSetting>)TranslatableChoiceSettings).Add(setting);
            return setting;
        }

        /// <summary>
        /// Empty extension point called at the end of GenerateChildMapping. Subclasses can add
        /// extra copies to the mapping here.
        /// </summary>
        protected virtual void CustomizeChildMapping(Evsano.API.SAT.IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
        }
    }
}
