/*
 * Holds one respondent's data as a serializable entity and keeps its links to related objects
 * consistent from both ends. Scalar values are plain properties. WaveImportionNumber mirrors the
 * Number of the attached ImportHistory, and assigning either one updates or drops the other. The
 * four collections are created on first read and watched for changes, so added items are pointed
 * at this respondent and removed items are released. The single-valued links to
 * RespondentActivitySummary and RespondentCATI tell both the old and the new object which
 * respondent they belong to, and a private flag shared by the WaveImportionNumber setter and
 * FixupImportHistory stops the two from undoing each other's work.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    
    /// <summary>
    /// With the data contract attribute, only members marked as data members are serialized. The
    /// ImportHistory link carries no such mark and is left out. The private backing fields that do
    /// carry it are read and written directly, so the setters and their fixups do not run during
    /// serialization.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute()]
    public class Respondent
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual int Id
        {
            get;
            set;
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> Language
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string TimeZone
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> CallCount
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.DateTime> LastCallDate
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual bool IsCompleted
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual double Seed
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string CodeResult
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> ImportationWaveNumber
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual bool IsBlocked
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<bool> IsNew
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> LastCompletedQuestionId
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string LastCompletedQuestionName
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.DateTime> PreviousCallDate
        {
            get;
            set;
        }

        /// <summary>
        /// The field, not the property, is the data member, so a serialized value lands here
        /// without the setter's check against ImportHistory.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private Nullable<int> _waveImportionNumber;
        public virtual Nullable<int> WaveImportionNumber
        {
            get
            {
                return _waveImportionNumber;
            }
            set
            {
                // The flag is raised for the whole assignment and lowered in finally even if a
                // fixup throws. While it is up, dropping ImportHistory below makes
                // FixupImportHistory leave the number alone instead of nulling it, so the value
                // stored next is not overwritten.
                try
                {
                    _settingFK = true;
                    // Assigning the value already held does nothing, and any attached
                    // ImportHistory stays.
                    if (_waveImportionNumber != value)
                    {
                        // Example: the number is 3 and the attached history's Number is 3.
                        // Assigning 5 detaches that history, which also removes this respondent
                        // from its Respondents through FixupImportHistory, and then 5 is stored.
                        // If the attached history's Number were already 5, it would stay attached.
                        if (ImportHistory != null && ImportHistory.Number != value)
                        {
                            ImportHistory = null;
                        }
                        _waveImportionNumber = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> ProjectId
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> ModifiedBy
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.DateTime> ModifiedDateTime
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> PanelistId
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual bool IsActive
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string Email
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string PIN
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<byte> Disposition
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string LanguageCode
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> CreatedBy
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.DateTime> CreationDate
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual bool IsOnline
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual bool AcquiredLicense
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.Guid> OfflineUUID
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> SimulationId
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.DateTime> AppointmentDate
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> SampleId
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> CommandCenterId
        {
            get;
            set;
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string Phone
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<int> OfflineUserId
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual Nullable<System.DateTime> AccessExpirationDate
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual bool IsAnonymized
        {
            get;
            set;
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private byte _location;
        public virtual byte Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
            }
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Because the field is a data member, a deserialized collection is stored here directly.
        /// The handler is wired only when the getter finds the field null or when a collection is
        /// assigned through the setter.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private ICollection<Historic> _historics;
        public virtual ICollection<Historic> Historics
        {
            get
            {
                // Created on first read, so the getter never returns null. The handler is attached
                // before the collection is handed out, so items added through it are fixed up by
                // FixupHistorics.
                if (_historics == null)
                {
                    var newCollection = new FixupCollection<Historic>();
                    newCollection.CollectionChanged += FixupHistorics;
                    _historics = newCollection;
                }
                return _historics;
            }
            set
            {
                // Reassigning the same instance is ignored. The handler moves from the old
                // collection to the new one only where each is a FixupCollection; a collection of
                // any other type is stored as is and its changes are not fixed up. Items already
                // inside the assigned collection are not touched here, because no change is raised
                // for them.
                if (!ReferenceEquals(_historics, value))
                {
                    var previousValue = _historics as FixupCollection<Historic>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupHistorics;
                    }
                    _historics = value;
                    var newValue = value as FixupCollection<Historic>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupHistorics;
                    }
                }
            }
        }
    
        /// <summary>
        /// Not a data member, so the history object is not serialized; only the number in
        /// WaveImportionNumber is.
        /// </summary>
        private ImportHistory _importHistory;
        public virtual ImportHistory ImportHistory
        {
            get
            {
                return _importHistory;
            }
            set
            {
                // The field is updated before the fixup so that FixupImportHistory reads the new
                // value through the property and gets the old one as its argument. Assigning the
                // instance already held does nothing, which ends any round trip.
                if (!ReferenceEquals(_importHistory, value))
                {
                    var previousValue = _importHistory;
                    _importHistory = value;
                    FixupImportHistory(previousValue);
                }
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private ICollection<RespondentBlockMatrix> _respondentBlockMatrices;
        /// <summary>
        /// Same lazy creation and handler hand-over as Historics, wired to
        /// FixupRespondentBlockMatrices.
        /// </summary>
        public virtual ICollection<RespondentBlockMatrix> RespondentBlockMatrices
        {
            get
            {
                if (_respondentBlockMatrices == null)
                {
                    var newCollection = new FixupCollection<RespondentBlockMatrix>();
                    newCollection.CollectionChanged += FixupRespondentBlockMatrices;
                    _respondentBlockMatrices = newCollection;
                }
                return _respondentBlockMatrices;
            }
            set
            {
                if (!ReferenceEquals(_respondentBlockMatrices, value))
                {
                    var previousValue = _respondentBlockMatrices as FixupCollection<RespondentBlockMatrix>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupRespondentBlockMatrices;
                    }
                    _respondentBlockMatrices = value;
                    var newValue = value as FixupCollection<RespondentBlockMatrix>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupRespondentBlockMatrices;
                    }
                }
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private ICollection<Response> _responses;
        /// <summary>
        /// Same lazy creation and handler hand-over as Historics, wired to FixupResponses.
        /// </summary>
        public virtual ICollection<Response> Responses
        {
            get
            {
                if (_responses == null)
                {
                    var newCollection = new FixupCollection<Response>();
                    newCollection.CollectionChanged += FixupResponses;
                    _responses = newCollection;
                }
                return _responses;
            }
            set
            {
                if (!ReferenceEquals(_responses, value))
                {
                    var previousValue = _responses as FixupCollection<Response>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupResponses;
                    }
                    _responses = value;
                    var newValue = value as FixupCollection<Response>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupResponses;
                    }
                }
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private RespondentActivitySummary _respondentActivitySummary;
        public virtual RespondentActivitySummary RespondentActivitySummary
        {
            get
            {
                return _respondentActivitySummary;
            }
            set
            {
                // FixupRespondentActivitySummary sets the summary's Respondent back to this
                // object. That setter in turn assigns this property the instance it already holds,
                // and the ReferenceEquals check here ends the exchange.
                if (!ReferenceEquals(_respondentActivitySummary, value))
                {
                    var previousValue = _respondentActivitySummary;
                    _respondentActivitySummary = value;
                    FixupRespondentActivitySummary(previousValue);
                }
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private ICollection<ResponseModifLog> _responseModifLogs;
        /// <summary>
        /// Same lazy creation and handler hand-over as Historics, wired to FixupResponseModifLogs.
        /// </summary>
        public virtual ICollection<ResponseModifLog> ResponseModifLogs
        {
            get
            {
                if (_responseModifLogs == null)
                {
                    var newCollection = new FixupCollection<ResponseModifLog>();
                    newCollection.CollectionChanged += FixupResponseModifLogs;
                    _responseModifLogs = newCollection;
                }
                return _responseModifLogs;
            }
            set
            {
                if (!ReferenceEquals(_responseModifLogs, value))
                {
                    var previousValue = _responseModifLogs as FixupCollection<ResponseModifLog>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupResponseModifLogs;
                    }
                    _responseModifLogs = value;
                    var newValue = value as FixupCollection<ResponseModifLog>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupResponseModifLogs;
                    }
                }
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private RespondentCATI _respondentCATI;
        public virtual RespondentCATI RespondentCATI
        {
            get
            {
                return _respondentCATI;
            }
            set
            {
                // Same order as RespondentActivitySummary: the field is updated first, and then
                // FixupRespondentCATI updates the old and the new object.
                if (!ReferenceEquals(_respondentCATI, value))
                {
                    var previousValue = _respondentCATI;
                    _respondentCATI = value;
                    FixupRespondentCATI(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// True only while the WaveImportionNumber setter runs. FixupImportHistory reads it to tell
        /// a detach caused by a new number apart from a direct assignment of null to ImportHistory.
        /// </summary>
        private bool _settingFK = false;
    
        /// <summary>
        /// Moves this respondent from the previous history's Respondents to the new one's and
        /// copies the new Number into WaveImportionNumber. Example: attaching a history with Number
        /// 7 sets WaveImportionNumber to 7, and that setter keeps the history because its Number
        /// matches. Assigning null directly clears the number, but a null caused by the
        /// WaveImportionNumber setter keeps it because the flag is up.
        /// </summary>
        private void FixupImportHistory(ImportHistory previousValue)
        {
            // The Contains checks avoid removing an entry that is absent and adding one twice.
            if (previousValue != null && previousValue.Respondents.Contains(this))
            {
                previousValue.Respondents.Remove(this);
            }
    
            if (ImportHistory != null)
            {
                if (!ImportHistory.Respondents.Contains(this))
                {
                    ImportHistory.Respondents.Add(this);
                }
                if (WaveImportionNumber != ImportHistory.Number)
                {
                    WaveImportionNumber = ImportHistory.Number;
                }
            }
            else if (!_settingFK)
            {
                WaveImportionNumber = null;
            }
        }
    
        /// <summary>
        /// Releases the previous summary only if it still points at this respondent, so a summary
        /// already moved elsewhere keeps its new owner. It then points the new summary here, and
        /// that summary's own fixup also copies this Id into its RespondentId.
        /// </summary>
        private void FixupRespondentActivitySummary(RespondentActivitySummary previousValue)
        {
            if (previousValue != null && previousValue.Respondent == this)
            {
                previousValue.Respondent = null;
            }
    
            if (RespondentActivitySummary != null)
            {
                RespondentActivitySummary.Respondent = this;
            }
        }
    
        /// <summary>
        /// Same two steps as FixupRespondentActivitySummary, applied to RespondentCATI.
        /// </summary>
        private void FixupRespondentCATI(RespondentCATI previousValue)
        {
            if (previousValue != null && previousValue.Respondent == this)
            {
                previousValue.Respondent = null;
            }
    
            if (RespondentCATI != null)
            {
                RespondentCATI.Respondent = this;
            }
        }
    
        /// <summary>
        /// Runs on Historics change events. Each added item is pointed at this respondent. Each
        /// removed item is released only if it still points here, so an item reassigned to another
        /// respondent before removal keeps that respondent. If the event carries neither list,
        /// nothing changes.
        /// </summary>
        private void FixupHistorics(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Historic item in e.NewItems)
                {
                    item.Respondent = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Historic item in e.OldItems)
                {
                    if (ReferenceEquals(item.Respondent, this))
                    {
                        item.Respondent = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same rule as FixupHistorics, for RespondentBlockMatrices items.
        /// </summary>
        private void FixupRespondentBlockMatrices(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (RespondentBlockMatrix item in e.NewItems)
                {
                    item.Respondent = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (RespondentBlockMatrix item in e.OldItems)
                {
                    if (ReferenceEquals(item.Respondent, this))
                    {
                        item.Respondent = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same rule as FixupHistorics, for Responses items.
        /// </summary>
        private void FixupResponses(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Response item in e.NewItems)
                {
                    item.Respondent = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Response item in e.OldItems)
                {
                    if (ReferenceEquals(item.Respondent, this))
                    {
                        item.Respondent = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same rule as FixupHistorics, for ResponseModifLogs items.
        /// </summary>
        private void FixupResponseModifLogs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ResponseModifLog item in e.NewItems)
                {
                    item.Respondent = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ResponseModifLog item in e.OldItems)
                {
                    if (ReferenceEquals(item.Respondent, this))
                    {
                        item.Respondent = null;
                    }
                }
            }
        }

        #endregion
    }
}
