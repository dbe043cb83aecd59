/*
 * Stores a sentiment value with nullable negative, neutral and positive scores, and acts as parent
 * of documents, sentences and topics. Each of its three child collections is created lazily as a
 * FixupCollection and watched. Adding a child sets that child's TextAnalyticsScore to this score,
 * and the child's setter then ensures membership and copies this score's Id into the child's key.
 * Removing a child clears its reference only when it still points here. Unlike the children, the
 * score holds no parent reference, and its collection fields are serialized directly.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    [DataContract(IsReference=true)]
    public partial class TextAnalyticsScore
    {
        #region Primitive Properties
    
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        [DataMember]
        public virtual int Sentiment
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<double> NegativeScore
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<double> NeutralScore
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<double> PositiveScore
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// The serializer writes and reads this as a field, bypassing the setter, so restoring it
        /// attaches no change handler.
        /// </summary>
        [DataMember]
        private ICollection<TextAnalyticsDocument> _textAnalyticsDocuments;
        public virtual ICollection<TextAnalyticsDocument> TextAnalyticsDocuments
        {
            get
            {
                // Lazily created and subscribed on first access. The children's fixup methods read
                // this getter too, so a child being linked also creates the collection.
                if (_textAnalyticsDocuments == null)
                {
                    var newCollection = new FixupCollection<TextAnalyticsDocument>();
                    newCollection.CollectionChanged += FixupTextAnalyticsDocuments;
                    _textAnalyticsDocuments = newCollection;
                }
                return _textAnalyticsDocuments;
            }
            set
            {
                // Swapping in another collection unhooks the old one first. A replacement that is
                // not a FixupCollection stays unwatched, and items already in it are not pointed
                // at this score.
                if (!ReferenceEquals(_textAnalyticsDocuments, value))
                {
                    var previousValue = _textAnalyticsDocuments as FixupCollection<TextAnalyticsDocument>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupTextAnalyticsDocuments;
                    }
                    _textAnalyticsDocuments = value;
                    var newValue = value as FixupCollection<TextAnalyticsDocument>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupTextAnalyticsDocuments;
                    }
                }
            }
        }
        /// <summary>
        /// Sentences follow the same lazy, hooked pattern, routed to FixupTextAnalyticsSentences.
        /// </summary>
        [DataMember]
        private ICollection<TextAnalyticsSentence> _textAnalyticsSentences;
        public virtual ICollection<TextAnalyticsSentence> TextAnalyticsSentences
        {
            get
            {
                if (_textAnalyticsSentences == null)
                {
                    var newCollection = new FixupCollection<TextAnalyticsSentence>();
                    newCollection.CollectionChanged += FixupTextAnalyticsSentences;
                    _textAnalyticsSentences = newCollection;
                }
                return _textAnalyticsSentences;
            }
            set
            {
                if (!ReferenceEquals(_textAnalyticsSentences, value))
                {
                    var previousValue = _textAnalyticsSentences as FixupCollection<TextAnalyticsSentence>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupTextAnalyticsSentences;
                    }
                    _textAnalyticsSentences = value;
                    var newValue = value as FixupCollection<TextAnalyticsSentence>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupTextAnalyticsSentences;
                    }
                }
            }
        }
        /// <summary>
        /// Topics likewise, routed to FixupTextAnalyticsTopics.
        /// </summary>
        [DataMember]
        private ICollection<TextAnalyticsTopic> _textAnalyticsTopics;
        public virtual ICollection<TextAnalyticsTopic> TextAnalyticsTopics
        {
            get
            {
                if (_textAnalyticsTopics == null)
                {
                    var newCollection = new FixupCollection<TextAnalyticsTopic>();
                    newCollection.CollectionChanged += FixupTextAnalyticsTopics;
                    _textAnalyticsTopics = newCollection;
                }
                return _textAnalyticsTopics;
            }
            set
            {
                if (!ReferenceEquals(_textAnalyticsTopics, value))
                {
                    var previousValue = _textAnalyticsTopics as FixupCollection<TextAnalyticsTopic>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupTextAnalyticsTopics;
                    }
                    _textAnalyticsTopics = value;
                    var newValue = value as FixupCollection<TextAnalyticsTopic>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupTextAnalyticsTopics;
                    }
                }
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Example: adding document D here raises the event and sets D.TextAnalyticsScore to this
        /// score. D's fixup then adds D only if Contains reports it missing, and sets
        /// D.TextAnalyticsScoreId to this Id. If D already points here, D's setter returns at once,
        /// so the exchange ends after one round.
        /// </summary>
        private void FixupTextAnalyticsDocuments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TextAnalyticsDocument item in e.NewItems)
                {
                    item.TextAnalyticsScore = this;
                }
            }
    
            // When D is reassigned to another score, D's fixup removes it from this collection.
            // This check then sees that D already points elsewhere and leaves it alone, so the
            // move is not undone.
            if (e.OldItems != null)
            {
                foreach (TextAnalyticsDocument item in e.OldItems)
                {
                    if (ReferenceEquals(item.TextAnalyticsScore, this))
                    {
                        item.TextAnalyticsScore = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same linking for sentences: each added sentence is pointed at this score, and a removed
        /// one is cleared only if it still points here.
        /// </summary>
        private void FixupTextAnalyticsSentences(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TextAnalyticsSentence item in e.NewItems)
                {
                    item.TextAnalyticsScore = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TextAnalyticsSentence item in e.OldItems)
                {
                    if (ReferenceEquals(item.TextAnalyticsScore, this))
                    {
                        item.TextAnalyticsScore = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same for topics, through TextAnalyticsTopic.TextAnalyticsScore.
        /// </summary>
        private void FixupTextAnalyticsTopics(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TextAnalyticsTopic item in e.NewItems)
                {
                    item.TextAnalyticsScore = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TextAnalyticsTopic item in e.OldItems)
                {
                    if (ReferenceEquals(item.TextAnalyticsScore, this))
                    {
                        item.TextAnalyticsScore = null;
                    }
                }
            }
        }

        #endregion
    }
}
