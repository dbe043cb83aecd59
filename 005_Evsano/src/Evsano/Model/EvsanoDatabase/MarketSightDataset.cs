/*
 * Holds one dataset record for a client item and owns the collection of its extraction records.
 * The collection is a FixupCollection whose change handler keeps each extraction's
 * MarketSightDataset reference aligned with membership. Adding an extraction points it at this
 * dataset, and removing it clears the reference if it still points here. Both the lazy getter and
 * the setter attach that handler to whichever FixupCollection is current.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Objects;
using System.Security.Cryptography;
using Data = System.Data;
using System.Runtime.Serialization;

namespace Evsano.Model.EvsanoDatabase
{
    [DataContract(IsReference = true)]
    [Serializable()]
    public class MarketSightDataset
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        [DataMember]
        public virtual int ClientId
        {
            get;
            set;
        }

        [DataMember]
        public virtual int ItemId
        {
            get;
            set;
        }

        [DataMember]
        public virtual bool IsProject
        {
            get;
            set;
        }

        [DataMember]
        public virtual string DatasetId
        {
            get;
            set;
        }

        [DataMember]
        public virtual string DatasetName
        {
            get;
            set;
        }

        [DataMember]
        public virtual string DatasetFolderPath
        {
            get;
            set;
        }

        [DataMember]
        public virtual System.DateTime CreationDate
        {
            get;
            set;
        }

        [DataMember]
        public virtual int ExtractionStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Raw bytes; as a data member, the whole array is serialized with the object.
        /// </summary>
        [DataMember]
        public virtual byte[] DatasetMetaData
        {
            get;
            set;
        }
        #endregion

        #region Navigation Properties

        /// <summary>
        /// This backing collection is a data member, so its extractions are serialized together
        /// with the dataset; IsReference keeps shared references as single objects.
        /// </summary>
        [DataMember]
        private ICollection<MarketSightDatasetExtraction> _marketSightDatasetExtractions;
        public virtual ICollection<MarketSightDatasetExtraction> MarketSightDatasetExtractions
        {
            get
            {
                // Built on first read with the handler already attached, so every item added
                // afterwards gets its back reference set.
                if (_marketSightDatasetExtractions == null)
                {
                    var newCollection = new FixupCollection<MarketSightDatasetExtraction>();
                    newCollection.CollectionChanged += FixupMarketSightDatasetExtractions;
                    _marketSightDatasetExtractions = newCollection;
                }
                return _marketSightDatasetExtractions;
            }
            set
            {
                // Reassigning the same collection does nothing. Otherwise the handler leaves the
                // old FixupCollection and joins the new one, while a plain ICollection gets no
                // handler and therefore no fixup.
                if (!ReferenceEquals(_marketSightDatasetExtractions, value))
                {
                    var previousValue = _marketSightDatasetExtractions as FixupCollection<MarketSightDatasetExtraction>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupMarketSightDatasetExtractions;
                    }
                    _marketSightDatasetExtractions = value;
                    var newValue = value as FixupCollection<MarketSightDatasetExtraction>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupMarketSightDatasetExtractions;
                    }
                }
            }
        }

        /// <summary>
        /// Added extractions are pointed at this dataset. Removed ones are cleared only if they
        /// still point here, so an extraction already moved to another dataset keeps its new link.
        /// </summary>
        private void FixupMarketSightDatasetExtractions(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (MarketSightDatasetExtraction item in e.NewItems)
                {
                    item.MarketSightDataset = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (MarketSightDatasetExtraction item in e.OldItems)
                {
                    if (ReferenceEquals(item.MarketSightDataset, this))
                    {
                        item.MarketSightDataset = null;
                    }
                }
            }
        }

        #endregion
    }
}
