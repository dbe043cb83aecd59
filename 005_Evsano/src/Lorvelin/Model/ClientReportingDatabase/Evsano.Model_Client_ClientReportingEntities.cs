/*
 * Entity classes for client reporting data: report choices with per-language texts, report columns
 * with texts and variables, and report configurations with sections, objects and one filter
 * holding response filter conditions. Both ends of each association are kept in step in memory.
 * Setting Variable, Choice, Question or Column moves the entity from the old parent's collection
 * to the new one and copies the parent's Id into the foreign key. Adding to or removing from a
 * child collection sets or clears the child's reference, and assigning a foreign key that
 * disagrees with the loaded parent drops that reference. The mutual calls end because setters
 * return early on an unchanged value and adds are guarded by Contains.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Evsano.Model;

namespace Lorvelin.Model.ClientReportingDatabase {
    //
    //  EF MODEL
    //
    [DataContract]
    public class ReportChoice {
        [DataMember]
        public virtual int Id { get; set; }
        /// <summary>
        /// Fields marked [DataMember] are read and written directly by the data contract
        /// serializer, so deserialization bypasses the property setters and no fixup logic runs for
        /// them.
        /// </summary>
        [DataMember]
        private byte? _sourceId;
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual int SourceKey { get; set; }
        [DataMember]
        private int _variableId;
        [DataMember]
        public virtual int Position { get; set; }
        /// <summary>
        /// Serialized as the raw collection; a deserialized value gets the FixupChoiceTexts handler
        /// only if it is later assigned through the ChoiceTexts setter as a FixupCollection.
        /// </summary>
        [DataMember]
        private ICollection<ReportChoiceText> _choiceTexts;
    
        /// <summary>
        /// A key that differs from the loaded Source's Id clears Source before the key is stored.
        /// _settingFK is true meanwhile, so the FixupSource run by Source = null does not reset
        /// SourceId to null. Example: Source.Id is 2 and SourceId is set to 5, so Source becomes
        /// null, FixupSource skips, and _sourceId becomes 5.
        /// </summary>
        public virtual byte? SourceId {
            get { return _sourceId; }
            set {
                try {
                    _settingFK = true;
                    if (_sourceId != value) {
                        if (Source != null && Source.Id != value) {
                            Source = null;
                        }
                        _sourceId = value;
                    }
                }
                finally {
                    // Reset in finally so an exception from the Source setter cannot leave the
                    // flag set, which would stop a later Source = null from clearing SourceId.
                    _settingFK = false;
                }
            }
        }
    
        /// <summary>
        /// Same pattern as SourceId. Example: Variable.Id is 3 and VariableId is set to 7, so
        /// Variable becomes null, its fixup removes this choice from the old variable's Choices,
        /// and then _variableId becomes 7. With no Variable loaded, only the key changes.
        /// </summary>
        public virtual int VariableId {
            get { return _variableId; }
            set {
                try {
                    _settingFK = true;
                    if (_variableId != value) {
                        if (Variable != null && Variable.Id != value) {
                            Variable = null;
                        }
                        _variableId = value;
                    }
                }
                finally {
                    _settingFK = false;
                }
            }
        }
    
        /// <summary>
        /// Created on first read as a FixupCollection whose CollectionChanged event runs
        /// FixupChoiceTexts, so this getter never returns null, even after null was assigned.
        /// </summary>
        public virtual ICollection<ReportChoiceText> ChoiceTexts {
            get {
                if (_choiceTexts == null) {
                    var newCollection = new FixupCollection<ReportChoiceText>();
                    newCollection.CollectionChanged += FixupChoiceTexts;
                    _choiceTexts = newCollection;
                }
                return _choiceTexts;
            }
            set
            {
                // Replacing the collection moves the handler from the old FixupCollection to the
                // new one; texts already in either list are not re-pointed, and a value that is
                // not a FixupCollection gets no handler.
                if (!ReferenceEquals(_choiceTexts, value))
                {
                    var previousValue = _choiceTexts as FixupCollection<ReportChoiceText>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupChoiceTexts;
                    }
                    _choiceTexts = value;
                    var newValue = value as FixupCollection<ReportChoiceText>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupChoiceTexts;
                    }
                }
            }
        }
    
        private ReportVariable _variable;
        /// <summary>
        /// The new value is stored before FixupVariable runs, so the fixup sees the new Variable
        /// and gets the old one as previousValue; assigning the same reference again does nothing,
        /// which ends any call back into this setter.
        /// </summary>
        public virtual ReportVariable Variable {
            get { return _variable; }
            set {
                if (!ReferenceEquals(_variable, value)) {
                    var previousValue = _variable;
                    _variable = value;
                    FixupVariable(previousValue);
                }
            }
        }
    
        private ReportSource _source;
        /// <summary>
        /// Unlike Variable, changing Source only syncs SourceId; FixupSource touches no collection
        /// on the old or new source.
        /// </summary>
        public virtual ReportSource Source {
            get { return _source; }
            set {
                if (!ReferenceEquals(_source, value)) {
                    var previousValue = _source;
                    _source = value;
                    FixupSource(previousValue);
                }
            }
        }
        /// <summary>
        /// True only while the SourceId setter runs, letting FixupSource tell a Source cleared by a
        /// key change from one cleared directly.
        /// </summary>
        private bool _settingFK = false;
        /// <summary>
        /// Removes this choice from the previous variable's Choices and adds it to the new one's
        /// unless it is already there. Setting Variable to null removes it from the old list but
        /// leaves VariableId unchanged.
        /// </summary>
        private void FixupVariable(ReportVariable previousValue) {
            if (previousValue != null && previousValue.Choices.Contains(this)) {
                previousValue.Choices.Remove(this);
            }
            if (Variable != null) {
                if (!Variable.Choices.Contains(this)) {
                    Variable.Choices.Add(this);
                }
                // Because Variable.Id now equals the new key, the VariableId setter keeps Variable
                // instead of clearing it.
                if (VariableId != Variable.Id) {
                    VariableId = Variable.Id;
                }
            }
        }
        /// <summary>
        /// A new source has its Id copied into SourceId. Setting Source to null directly also
        /// clears the key: with SourceId 4, Source = null leaves SourceId null.
        /// </summary>
        private void FixupSource(ReportSource previousValue) {
            if (Source != null) {
                if (SourceId != Source.Id) {
                    SourceId = Source.Id;
                }
            }
            else if (!_settingFK) {
                SourceId = null;
            }
        }
        
        /// <summary>
        /// Each added text is pointed at this choice; each removed text is detached only if it
        /// still points here, so a text already moved to another choice keeps that choice.
        /// </summary>
        private void FixupChoiceTexts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportChoiceText item in e.NewItems)
                {
                    item.Choice = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ReportChoiceText item in e.OldItems)
                {
                    if (ReferenceEquals(item.Choice, this))
                    {
                        item.Choice = null;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Per-language text of a ReportChoice; Choice and ChoiceId follow the same key and reference
    /// rules as ReportChoice.Variable and VariableId.
    /// </summary>
    [DataContract]
    public class ReportChoiceText {
        [DataMember]
        private int _choiceId;
        [DataMember]
        public virtual string Language { get; set; }
        [DataMember]
        public virtual string Text { get; set; }
    
        /// <summary>
        /// A key that differs from the loaded Choice's Id clears Choice, whose fixup removes this
        /// text from that choice's ChoiceTexts, before the key is stored.
        /// </summary>
        public virtual int ChoiceId {
            get { return _choiceId; }
            set {
                if (_choiceId != value) {
                    if (Choice != null && Choice.Id != value) {
                        Choice = null;
                    }
                    _choiceId = value;
                }
            }
        }
    
        private ReportChoice _choice;
        public virtual ReportChoice Choice {
            get { return _choice; }
            set {
                if (!ReferenceEquals(_choice, value)) {
                    var previousValue = _choice;
                    _choice = value;
                    FixupChoice(previousValue);
                }
            }
        }
        /// <summary>
        /// Removes this text from the old choice's ChoiceTexts, adds it to the new one unless
        /// already present, then copies the choice's Id. If the add raises CollectionChanged, the
        /// handler sets Choice to this same object, which the setter ignores.
        /// </summary>
        private void FixupChoice(ReportChoice previousValue) {
            if (previousValue != null && previousValue.ChoiceTexts.Contains(this)) {
                previousValue.ChoiceTexts.Remove(this);
            }
            if (Choice != null) {
                if (!Choice.ChoiceTexts.Contains(this)) {
                    Choice.ChoiceTexts.Add(this);
                }
                if (ChoiceId != Choice.Id) {
                    ChoiceId = Choice.Id;
                }
            }
        }
    }
    
    [DataContract]
    public class ReportColumn : IVariableGroup {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        private int _questionId;
        [DataMember]
        public virtual int Position { get; set; }
        /// <summary>
        /// Not marked [DataMember], so Variables is left out of data contract serialization while
        /// ColumnTexts is included.
        /// </summary>
        private ICollection<ReportVariable> _variables;
    
        /// <summary>
        /// A key that differs from the loaded Question's Id clears Question, which removes this
        /// column from that question's Columns, before the key is stored.
        /// </summary>
        public virtual int QuestionId {
            get { return _questionId; }
            set {
                if (_questionId != value) {
                    if (Question != null && Question.Id != value) {
                        Question = null;
                    }
                    _questionId = value;
                }
            }
        }
    
        /// <summary>
        /// Never null on read; the handler sets or clears each variable's Column as items are added
        /// or removed.
        /// </summary>
        public virtual ICollection<ReportVariable> Variables {
            get {
                if (_variables == null) {
                    var newCollection = new FixupCollection<ReportVariable>();
                    newCollection.CollectionChanged += FixupVariables;
                    _variables = newCollection;
                }
                return _variables;
            }
            set
            {
                if (!ReferenceEquals(_variables, value))
                {
                    var previousValue = _variables as FixupCollection<ReportVariable>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVariables;
                    }
                    _variables = value;
                    var newValue = value as FixupCollection<ReportVariable>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVariables;
                    }
                }
            }
        }
        private ReportQuestion _question;
        public virtual ReportQuestion Question {
            get { return _question; }
            set {
                if (!ReferenceEquals(_question, value)) {
                    var previousValue = _question;
                    _question = value;
                    FixupQuestion(previousValue);
                }
            }
        }
        /// <summary>
        /// Moves this column from the previous question's Columns to the new question's, then
        /// copies the question's Id into QuestionId; setting null leaves QuestionId as it was.
        /// </summary>
        private void FixupQuestion(ReportQuestion previousValue) {
            if (previousValue != null && previousValue.Columns.Contains(this)) {
                previousValue.Columns.Remove(this);
            }
            if (Question != null) {
                if (!Question.Columns.Contains(this)) {
                    Question.Columns.Add(this);
                }
                if (QuestionId != Question.Id) {
                    QuestionId = Question.Id;
                }
            }
        }
        
        /// <summary>
        /// Added variables get Column = this; removed ones are cleared only if their Column is
        /// still this column.
        /// </summary>
        private void FixupVariables(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportVariable item in e.NewItems)
                {
                    item.Column = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ReportVariable item in e.OldItems)
                {
                    if (ReferenceEquals(item.Column, this))
                    {
                        item.Column = null;
                    }
                }
            }
        }
        
        /// <summary>
        /// Serialized directly, so a deserialized list is not hooked to FixupColumnTexts until
        /// assigned through the ColumnTexts setter.
        /// </summary>
        [DataMember]
        private ICollection<ReportColumnText> _columnTexts;
    
        public virtual ICollection<ReportColumnText> ColumnTexts {
            get {
                if (_columnTexts == null) {
                    var newCollection = new FixupCollection<ReportColumnText>();
                    newCollection.CollectionChanged += FixupColumnTexts;
                    _columnTexts = newCollection;
                }
                return _columnTexts;
            }
            set
            {
                if (!ReferenceEquals(_columnTexts, value))
                {
                    var previousValue = _columnTexts as FixupCollection<ReportColumnText>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupColumnTexts;
                    }
                    _columnTexts = value;
                    var newValue = value as FixupCollection<ReportColumnText>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupColumnTexts;
                    }
                }
            }
        }
        
        /// <summary>
        /// Keeps each ReportColumnText's Column in step with membership in ColumnTexts, clearing it
        /// on removal only if it still points here.
        /// </summary>
        private void FixupColumnTexts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportColumnText item in e.NewItems)
                {
                    item.Column = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ReportColumnText item in e.OldItems)
                {
                    if (ReferenceEquals(item.Column, this))
                    {
                        item.Column = null;
                    }
                }
            }
        }
        
        /// <summary>
        /// Matches Language exactly and takes the first matching text. With no match, or text that
        /// is empty or whitespace, it returns the placeholder with the 1-based column number, so
        /// Position 0 gives "##Column_Column## 1" and Position 2 gives "##Column_Column## 3".
        /// </summary>
        public string GetText(string language)
        {
            var columnPosition = Position + 1;
    
            var txt = ColumnTexts.FirstOrDefault(t => t.Language == language);
            if (txt == null || string.IsNullOrWhiteSpace(txt.Text))
            {
                // Get default language query text with column position number - ##Column_Column## = 'Column'
                return string.Format("##Column_Column## {0}", columnPosition);
            }
    
            return txt.Text;
        }
    }
    
    /// <summary>
    /// Per-language text of a ReportColumn; Column and ColumnId keep each other and the column's
    /// ColumnTexts in step.
    /// </summary>
    [DataContract]
    public class ReportColumnText {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        private int _columnId;
        [DataMember]
        public virtual string Language { get; set; }
        [DataMember]
        public virtual string Text { get; set; }
    
        /// <summary>
        /// A key that differs from the loaded Column's Id clears Column before storing the key;
        /// with no Column loaded only the key changes.
        /// </summary>
        public virtual int ColumnId {
            get { return _columnId; }
            set {
                if (_columnId != value) {
                    if (Column != null && Column.Id != value) {
                        Column = null;
                    }
                    _columnId = value;
                }
            }
        }
    
        private ReportColumn _column;
        public virtual ReportColumn Column {
            get { return _column; }
            set {
                if (!ReferenceEquals(_column, value)) {
                    var previousValue = _column;
                    _column = value;
                    FixupColumn(previousValue);
                }
            }
        }
        /// <summary>
        /// Removes this text from the old column's ColumnTexts, adds it to the new one unless
        /// present, and copies the column's Id; setting null leaves ColumnId unchanged.
        /// </summary>
        private void FixupColumn(ReportColumn previousValue) {
            if (previousValue != null && previousValue.ColumnTexts.Contains(this)) {
                previousValue.ColumnTexts.Remove(this);
            }
            if (Column != null) {
                if (!Column.ColumnTexts.Contains(this)) {
                    Column.ColumnTexts.Add(this);
                }
                if (ColumnId != Column.Id) {
                    ColumnId = Column.Id;
                }
            }
        }
    }
    
    /// <summary>
    /// Report settings keyed by UserId and SurveyId, holding a one-to-one filter whose Id is kept
    /// equal to this configuration's Id.
    /// </summary>
    [DataContract]
    public class ReportConfiguration {
        [DataMember]
        public virtual int Id { get; set; }
        [DataMember]
        public virtual int UserId { get; set; }
        [DataMember]
        public virtual int SurveyId { get; set; }
        [DataMember]
        public virtual byte Type { get; set; }
        [DataMember]
        public virtual string Settings { get; set; }
        [DataMember]
        private ICollection<ReportSectionConfiguration> _reportSectionConfigurations;
        [DataMember]
        private ReportConfigurationFilter _reportConfigurationFilter;
        [DataMember]
        private ICollection<ReportObjectConfiguration> _reportObjectConfigurations;
    
        /// <summary>
        /// Never null on read; the handler sets each added section's ReportConfiguration to this
        /// and clears it on removal if it still points here.
        /// </summary>
        public virtual ICollection<ReportSectionConfiguration> ReportSectionConfigurations {
            get {
                if (_reportSectionConfigurations == null) {
                    var newCollection = new FixupCollection<ReportSectionConfiguration>();
                    newCollection.CollectionChanged += FixupReportSectionConfigurations;
                    _reportSectionConfigurations = newCollection;
                }
                return _reportSectionConfigurations;
            }
            set
            {
                if (!ReferenceEquals(_reportSectionConfigurations, value))
                {
                    var previousValue = _reportSectionConfigurations as FixupCollection<ReportSectionConfiguration>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupReportSectionConfigurations;
                    }
                    _reportSectionConfigurations = value;
                    var newValue = value as FixupCollection<ReportSectionConfiguration>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupReportSectionConfigurations;
                    }
                }
            }
        }
    
        /// <summary>
        /// Assigning a filter lets FixupReportConfigurationFilter point the filter back here, which
        /// also copies this Id into the filter.
        /// </summary>
        public virtual ReportConfigurationFilter ReportConfigurationFilter {
            get { return _reportConfigurationFilter; }
            set {
                if (!ReferenceEquals(_reportConfigurationFilter, value)) {
                    var previousValue = _reportConfigurationFilter;
                    _reportConfigurationFilter = value;
                    FixupReportConfigurationFilter(previousValue);
                }
            }
        }
    
        public virtual ICollection<ReportObjectConfiguration> ReportObjectConfigurations {
            get {
                if (_reportObjectConfigurations == null) {
                    var newCollection = new FixupCollection<ReportObjectConfiguration>();
                    newCollection.CollectionChanged += FixupReportObjectConfigurations;
                    _reportObjectConfigurations = newCollection;
                }
                return _reportObjectConfigurations;
            }
            set
            {
                if (!ReferenceEquals(_reportObjectConfigurations, value))
                {
                    var previousValue = _reportObjectConfigurations as FixupCollection<ReportObjectConfiguration>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupReportObjectConfigurations;
                    }
                    _reportObjectConfigurations = value;
                    var newValue = value as FixupCollection<ReportObjectConfiguration>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupReportObjectConfigurations;
                    }
                }
            }
        }
        /// <summary>
        /// Detaches the old filter if it still points here, then sets the new filter's
        /// ReportConfiguration. That setter's fixup calls back into ReportConfigurationFilter with
        /// the same object, which returns at once, and copies the Id. Example: a configuration with
        /// Id 12 given a filter with Id 0 leaves the filter pointing here with Id 12.
        /// </summary>
        private void FixupReportConfigurationFilter(ReportConfigurationFilter previousValue) {
            if (previousValue != null && ReferenceEquals(previousValue.ReportConfiguration, this)) {
                previousValue.ReportConfiguration = null;
            }
    
            if (ReportConfigurationFilter != null) {
                ReportConfigurationFilter.ReportConfiguration = this;
            }
        }
        
        private void FixupReportSectionConfigurations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportSectionConfiguration item in e.NewItems)
                {
                    item.ReportConfiguration = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ReportSectionConfiguration item in e.OldItems)
                {
                    if (ReferenceEquals(item.ReportConfiguration, this))
                    {
                        item.ReportConfiguration = null;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same rule as the section handler, applied to object configurations.
        /// </summary>
        private void FixupReportObjectConfigurations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ReportObjectConfiguration item in e.NewItems)
                {
                    item.ReportConfiguration = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ReportObjectConfiguration item in e.OldItems)
                {
                    if (ReferenceEquals(item.ReportConfiguration, this))
                    {
                        item.ReportConfiguration = null;
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the first section whose Key equals key exactly, or null when none does.
        /// </summary>
        public ReportSectionConfiguration GetSectionConfiguration(string key)
        {
            return ReportSectionConfigurations.FirstOrDefault(x => x.Key == key);
        }
    }
    
    /// <summary>
    /// Filter settings for one ReportConfiguration; its Id doubles as the link to that
    /// configuration.
    /// </summary>
    [DataContract]
    public class ReportConfigurationFilter {
        [DataMember]
        private int _id;
        /// <summary>
        /// Setting an Id different from the linked configuration's Id detaches the configuration,
        /// whose ReportConfigurationFilter is cleared if it pointed here, and then stores the Id.
        /// </summary>
        public virtual int Id {
            get { return _id; }
            set {
                if (_id != value) {
                    if (ReportConfiguration != null && ReportConfiguration.Id != value) {
                        ReportConfiguration = null;
                    }
                    _id = value;
                }
            }
        }
        [DataMember]
        public virtual Nullable<byte> DateFilterType { get; set; }
        [DataMember]
        public virtual Nullable<DateTime> StartDateFilter { get; set; }
        [DataMember]
        public virtual Nullable<DateTime> EndDateFilter { get; set; }
        [DataMember]
        public virtual Nullable<int> InterviewStatus { get; set; }
        [DataMember]
        public virtual Nullable<byte> ResponseFilterType { get; set; }
        [DataMember]
        public virtual string ResponseFilterSyntax { get; set; }
        [DataMember]
        private ICollection<ResponseFilterCondition> _responseFilterConditions;
    
        private ReportConfiguration _reportConfiguration;
        public virtual ReportConfiguration ReportConfiguration {
            get { return _reportConfiguration; }
            set {
                if (!ReferenceEquals(_reportConfiguration, value)) {
                    var previousValue = _reportConfiguration;
                    _reportConfiguration = value;
                    FixupReportConfiguration(previousValue);
                }
            }
        }
        /// <summary>
        /// Detaches from the previous configuration if it still points at this filter, makes the
        /// new one point here and copies its Id; setting null only detaches and keeps Id.
        /// </summary>
        private void FixupReportConfiguration(ReportConfiguration previousValue) {
            if (previousValue != null && ReferenceEquals(previousValue.ReportConfigurationFilter, this)) {
                previousValue.ReportConfigurationFilter = null;
            }
            if (ReportConfiguration != null) {
                ReportConfiguration.ReportConfigurationFilter = this;
                if (Id != ReportConfiguration.Id) {
                    Id = ReportConfiguration.Id;
                }
            }
        }
    
        public virtual ICollection<ResponseFilterCondition> ResponseFilterConditions {
            get {
                if (_responseFilterConditions == null) {
                    var newCollection = new FixupCollection<ResponseFilterCondition>();
                    newCollection.CollectionChanged += FixupResponseFilterConditions;
                    _responseFilterConditions = newCollection;
                }
                return _responseFilterConditions;
            }
            set
            {
                if (!ReferenceEquals(_responseFilterConditions, value))
                {
                    var previousValue = _responseFilterConditions as FixupCollection<ResponseFilterCondition>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupResponseFilterConditions;
                    }
                    _responseFilterConditions = value;
                    var newValue = value as FixupCollection<ResponseFilterCondition>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupResponseFilterConditions;
                    }
                }
            }
        }
        
        /// <summary>
        /// Added conditions get ReportConfigurationFilter = this; removed ones are cleared only if
        /// they still point at this filter.
        /// </summary>
        private void FixupResponseFilterConditions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ResponseFilterCondition item in e.NewItems)
                {
                    item.ReportConfigurationFilter = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ResponseFilterCondition item in e.OldItems)
                {
                    if (ReferenceEquals(item.ReportConfigurationFilter, this))
                    {
                        item.ReportConfigurationFilter = null;
                    }
                }
            }
        }
    }
}
