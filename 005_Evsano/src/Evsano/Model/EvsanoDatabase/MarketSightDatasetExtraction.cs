/*
 * Holds one extraction record for a MarketSightDataset: a file name, a job id, a creation date and
 * integer status and type codes, all serialized as a data contract. The MarketSightDatasetId key
 * and the MarketSightDataset reference are kept in step both ways. Setting the reference adds this
 * object to the dataset's MarketSightDatasetExtractions and copies the dataset's Id into the key.
 * Setting an id that differs from a loaded dataset's Id drops the reference. The respondent and
 * history collections are created on first read; when they are FixupCollections, their change
 * events point each added child back at this extraction and detach each removed child that still
 * points here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.Model.EvsanoDatabase
{
    [DataContract]
    public class MarketSightDatasetExtraction
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        [DataMember]
        private int _marketSightDatasetId;
        public virtual int MarketSightDatasetId
        {
            get
            {
                return _marketSightDatasetId;
            }
            set
            {
                // Only a real change does any work, so assigning the current value leaves the
                // reference untouched.
                if (_marketSightDatasetId != value)
                {
                    // A loaded dataset with a different Id is cleared before the new value is
                    // stored. For example, with MarketSightDataset.Id 5, setting 7 nulls the
                    // reference, and FixupMarketSightDataset removes this from the old dataset's
                    // extractions; only then is 7 stored. When the Ids match, as when the fixup
                    // itself copies the key, the reference is kept.
                    if (MarketSightDataset != null && MarketSightDataset.Id != value)
                    {
                        MarketSightDataset = null;
                    }
                    _marketSightDatasetId = value;
                }
            }
        }

        [DataMember]
        public virtual string FileName
        {
            get;
            set;
        }

        [DataMember]
        public virtual DateTime CreationDate
        {
            get;
            set;
        }

        [DataMember]
        public virtual string MarketSightJobId
        {
            get;
            set;
        }

        [DataMember]
        public virtual int Status
        {
            get;
            set;
        }

        [DataMember]
        public virtual int Type
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// This field has no DataMember attribute, so only the MarketSightDatasetId key goes
        /// through serialization for this link.
        /// </summary>
        private MarketSightDataset _marketSightDataset;
        public virtual MarketSightDataset MarketSightDataset
        {
            get
            {
                return _marketSightDataset;
            }
            set
            {
                // The reference comparison means reassigning the same dataset object runs no fixup
                // at all.
                if (!ReferenceEquals(_marketSightDataset, value))
                {
                    // The old value is captured before the field is overwritten, so the fixup can
                    // take this extraction out of the previous dataset's collection while the
                    // field already holds the new one.
                    var previousValue = _marketSightDataset;
                    _marketSightDataset = value;
                    FixupMarketSightDataset(previousValue);
                }
            }
        }

        [DataMember]
        private ICollection<MarketSightDatasetExtractionRespondent> _marketSightDatasetExtractionRespondents;
        public virtual ICollection<MarketSightDatasetExtractionRespondent> MarketSightDatasetExtractionRespondents
        {
            get
            {
                // This getter never returns null: even after null is assigned through the setter,
                // the next read builds a fresh, subscribed collection.
                if (_marketSightDatasetExtractionRespondents == null)
                {
                    var newCollection = new FixupCollection<MarketSightDatasetExtractionRespondent>();
                    newCollection.CollectionChanged += FixupMarketSightDatasetExtractionRespondents;
                    _marketSightDatasetExtractionRespondents = newCollection;
                }
                return _marketSightDatasetExtractionRespondents;
            }
            set
            {
                if (!ReferenceEquals(_marketSightDatasetExtractionRespondents, value))
                {
                    // Only FixupCollection instances carry the handler. The replaced one is
                    // unsubscribed so it stops rewiring respondents. A plain ICollection assigned
                    // here is stored without a handler, so adding to it does not set the
                    // respondent's back reference.
                    var previousValue = _marketSightDatasetExtractionRespondents as FixupCollection<MarketSightDatasetExtractionRespondent>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupMarketSightDatasetExtractionRespondents;
                    }
                    _marketSightDatasetExtractionRespondents = value;
                    var newValue = value as FixupCollection<MarketSightDatasetExtractionRespondent>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupMarketSightDatasetExtractionRespondents;
                    }
                }
            }
        }

        [DataMember]
        private ICollection<MarketSightDatasetHistory> _marketSightDatasetHistories;
        public virtual ICollection<MarketSightDatasetHistory> MarketSightDatasetHistories
        {
            get
            {
                // Same lazy creation and subscription as the respondent collection, wired to
                // FixupMarketSightDatasetHistories.
                if (_marketSightDatasetHistories == null)
                {
                    var newCollection = new FixupCollection<MarketSightDatasetHistory>();
                    newCollection.CollectionChanged += FixupMarketSightDatasetHistories;
                    _marketSightDatasetHistories = newCollection;
                }
                return _marketSightDatasetHistories;
            }
            set
            {
                if (!ReferenceEquals(_marketSightDatasetHistories, value))
                {
                    // As with respondents, only FixupCollection values gain or lose the history
                    // handler.
                    var previousValue = _marketSightDatasetHistories as FixupCollection<MarketSightDatasetHistory>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupMarketSightDatasetHistories;
                    }
                    _marketSightDatasetHistories = value;
                    var newValue = value as FixupCollection<MarketSightDatasetHistory>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupMarketSightDatasetHistories;
                    }
                }
            }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Runs after the field has changed. It removes this object from the previous dataset's
        /// list, then adds it to the new dataset's list unless it is already there, then copies the
        /// dataset's Id into the key. Because the Ids now match, the id setter keeps the reference.
        /// For a null new value only the removal happens, and MarketSightDatasetId keeps its old
        /// number.
        /// </summary>
        private void FixupMarketSightDataset(MarketSightDataset previousValue)
        {
            if (previousValue != null && previousValue.MarketSightDatasetExtractions.Contains(this))
            {
                previousValue.MarketSightDatasetExtractions.Remove(this);
            }

            if (MarketSightDataset != null)
            {
                if (!MarketSightDataset.MarketSightDatasetExtractions.Contains(this))
                {
                    MarketSightDataset.MarketSightDatasetExtractions.Add(this);
                }
                if (MarketSightDatasetId != MarketSightDataset.Id)
                {
                    MarketSightDatasetId = MarketSightDataset.Id;
                }
            }
        }

        /// <summary>
        /// Each added respondent is pointed at this extraction, and that respondent's own fixup
        /// skips its Add when it is already listed and copies this Id into its key. A removed
        /// respondent is detached only if it still references this extraction, so one already moved
        /// to another extraction keeps its new parent.
        /// </summary>
        private void FixupMarketSightDatasetExtractionRespondents(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (MarketSightDatasetExtractionRespondent item in e.NewItems)
                {
                    item.MarketSightDatasetExtraction = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (MarketSightDatasetExtractionRespondent item in e.OldItems)
                {
                    if (ReferenceEquals(item.MarketSightDatasetExtraction, this))
                    {
                        item.MarketSightDatasetExtraction = null;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same rule to history entries: added entries are pointed here, and removed
        /// entries are nulled only while they still reference this extraction.
        /// </summary>
        private void FixupMarketSightDatasetHistories(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (MarketSightDatasetHistory item in e.NewItems)
                {
                    item.MarketSightDatasetExtraction = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (MarketSightDatasetHistory item in e.OldItems)
                {
                    if (ReferenceEquals(item.MarketSightDatasetExtraction, this))
                    {
                        item.MarketSightDatasetExtraction = null;
                    }
                }
            }
        }

        #endregion
    }
}
