/*
 * Links a RespondentId to one MarketSightDatasetExtraction through the
 * MarketSightDatasetExtractionId key and a navigation reference, which is not serialized, and
 * keeps the two in step. Setting the reference moves this respondent between the extractions'
 * MarketSightDatasetExtractionRespondents collections and copies the extraction's Id. Setting a
 * different id clears a loaded reference whose Id no longer matches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.Model.EvsanoDatabase
{
    [DataContract]
    public class MarketSightDatasetExtractionRespondent
    {
        #region Primitive Properties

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
                    // Clearing runs before the new id is stored. With the extraction's Id 3,
                    // setting 4 first removes this respondent from extraction 3's list through the
                    // fixup, then stores 4.
                    if (MarketSightDatasetExtraction != null && MarketSightDatasetExtraction.Id != value)
                    {
                        MarketSightDatasetExtraction = null;
                    }
                    _marketSightDatasetExtractionId = value;
                }
            }
        }

        [DataMember]
        public virtual int RespondentId
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        private MarketSightDatasetExtraction _marketSightDatasetExtraction;
        public virtual MarketSightDatasetExtraction MarketSightDatasetExtraction
        {
            get
            {
                return _marketSightDatasetExtraction;
            }
            set
            {
                // The reference comparison skips the fixup when the same extraction object is
                // assigned again; the previous value is kept so it can be unlinked.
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
        /// Removes this respondent from the old extraction's collection, adds it to the new one
        /// unless it is already there, then syncs the key. The Contains checks keep it from being
        /// listed twice when the extraction's collection handler calls back into this setter. A
        /// null new value leaves the key at its old number.
        /// </summary>
        private void FixupMarketSightDatasetExtraction(MarketSightDatasetExtraction previousValue)
        {
            if (previousValue != null && previousValue.MarketSightDatasetExtractionRespondents.Contains(this))
            {
                previousValue.MarketSightDatasetExtractionRespondents.Remove(this);
            }

            if (MarketSightDatasetExtraction != null)
            {
                if (!MarketSightDatasetExtraction.MarketSightDatasetExtractionRespondents.Contains(this))
                {
                    MarketSightDatasetExtraction.MarketSightDatasetExtractionRespondents.Add(this);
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
