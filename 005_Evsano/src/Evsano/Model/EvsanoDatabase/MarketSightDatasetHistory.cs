/*
 * Records one history entry, with an action type, a status, a creation date and a message, for a
 * MarketSightDatasetExtraction. The MarketSightDatasetExtractionId key and the extraction
 * reference are kept consistent. Assigning the reference moves this entry between the extractions'
 * MarketSightDatasetHistories collections and copies the extraction's Id. Assigning a different
 * key drops a loaded extraction whose Id differs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.Model.EvsanoDatabase
{
    [DataContract]
    public class MarketSightDatasetHistory
    {
        #region Primitive Properties

        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        [DataMember]
        private int _marketSightDatasetExtractionId;
        public virtual int MarketSightDatasetExtractionId
        {
            get
            {
                return _marketSightDatasetExtractionId;
            }
            set
            {
                if (_marketSightDatasetExtractionId != value)
                {
                    // The mismatched reference is cleared before the new key is stored, so the
                    // fixup removes this entry from the old extraction's histories first. When the
                    // fixup itself copies a matching Id, the reference survives.
                    if (MarketSightDatasetExtraction != null && MarketSightDatasetExtraction.Id != value)
                    {
                        MarketSightDatasetExtraction = null;
                    }
                    _marketSightDatasetExtractionId = value;
                }
            }
        }

        [DataMember]
        public virtual int ActionType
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
        public virtual int Status
        {
            get;
            set;
        }

        [DataMember]
        public virtual string Message
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// This field has no DataMember attribute, so serialization carries only the key for this
        /// link.
        /// </summary>
        private MarketSightDatasetExtraction _marketSightDatasetExtraction;
        public virtual MarketSightDatasetExtraction MarketSightDatasetExtraction
        {
            get
            {
                return _marketSightDatasetExtraction;
            }
            set
            {
                // Reassigning the same extraction object does nothing. Otherwise the previous
                // value is passed to the fixup, so this entry leaves that extraction's collection.
                if (!ReferenceEquals(_marketSightDatasetExtraction, value))
                {
                    var previousValue = _marketSightDatasetExtraction;
                    _marketSightDatasetExtraction = value;
                    FixupMarketSightDatasetExtraction(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// The old extraction loses this entry if it lists it. The new one gains it unless it is
        /// already present, which avoids a duplicate when this runs from the extraction's history
        /// handler. The key is then set to the new extraction's Id. Assigning null only removes the
        /// entry and keeps the old key.
        /// </summary>
        private void FixupMarketSightDatasetExtraction(MarketSightDatasetExtraction previousValue)
        {
            if (previousValue != null && previousValue.MarketSightDatasetHistories.Contains(this))
            {
                previousValue.MarketSightDatasetHistories.Remove(this);
            }

            if (MarketSightDatasetExtraction != null)
            {
                if (!MarketSightDatasetExtraction.MarketSightDatasetHistories.Contains(this))
                {
                    MarketSightDatasetExtraction.MarketSightDatasetHistories.Add(this);
                }
                if (MarketSightDatasetExtractionId != MarketSightDatasetExtraction.Id)
                {
                    MarketSightDatasetExtractionId = MarketSightDatasetExtraction.Id;
                }
            }
        }

        #endregion
    }
}
