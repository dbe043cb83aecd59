/*
 * A sentence of text at a long Offset and Length, tied to two parents, a TextAnalyticsDocument and
 * a TextAnalyticsScore, and itself the parent of topics. Each parent is held as a reference plus
 * an integer key. Setting a reference moves this sentence between the parents'
 * TextAnalyticsSentences collections and copies the parent's Id into the key. Setting a key that
 * disagrees with the loaded parent drops that reference. The topics collection is created lazily
 * and watched, so added topics point back here. The two parent links are maintained independently
 * of each other.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    [DataContract(IsReference=true)]
    public partial class TextAnalyticsSentence
    {
        #region Primitive Properties
    
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        /// <summary>
        /// A field-level data member: the serializer sets the key without going through the setter,
        /// so no parent is unlinked then.
        /// </summary>
        [DataMember]
 	    private int _textAnalyticsDocumentId;
	    public virtual int TextAnalyticsDocumentId
	    {
	        get { return _textAnalyticsDocumentId; }
	        set
	        {
	            // For example, with TextAnalyticsDocument.Id 3, setting this key to 4 first sets
	            // the document reference to null, which removes the sentence from document 3's
	            // sentences, and then stores 4. Setting 3 again would be a no-op.
	            if (_textAnalyticsDocumentId != value)
	            {
	                if (TextAnalyticsDocument != null && TextAnalyticsDocument.Id != value)
	                {
	                    TextAnalyticsDocument = null;
	                }
	                _textAnalyticsDocumentId = value;
	            }
	        }
	    }

        [DataMember]
 	    private int _textAnalyticsScoreId;
	    public virtual int TextAnalyticsScoreId
	    {
	        get { return _textAnalyticsScoreId; }
	        set
	        {
	            // Same rule for the score key, checked against TextAnalyticsScore.Id.
	            if (_textAnalyticsScoreId != value)
	            {
	                if (TextAnalyticsScore != null && TextAnalyticsScore.Id != value)
	                {
	                    TextAnalyticsScore = null;
	                }
	                _textAnalyticsScoreId = value;
	            }
	        }
	    }

        [DataMember]
        public virtual string Text
        {
            get;
            set;
        }

        [DataMember]
        public virtual long Offset
        {
            get;
            set;
        }

        [DataMember]
        public virtual long Length
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Parent references carry no DataMember, so only the two keys survive serialization.
        /// </summary>
        private TextAnalyticsDocument _textAnalyticsDocument;
        public virtual TextAnalyticsDocument TextAnalyticsDocument
        {
            get
            {
                return _textAnalyticsDocument;
            }
            set
            {
                // The identity check ends the back-and-forth with the parent's collection handler,
                // which assigns this property again.
                if (!ReferenceEquals(_textAnalyticsDocument, value))
                {
                    var previousValue = _textAnalyticsDocument;
                    // Stored before the fixup runs, so re-entrant calls see the new parent and
                    // return early.
                    _textAnalyticsDocument = value;
                    FixupTextAnalyticsDocument(previousValue);
                }
            }
        }
        private TextAnalyticsScore _textAnalyticsScore;
        public virtual TextAnalyticsScore TextAnalyticsScore
        {
            get
            {
                return _textAnalyticsScore;
            }
            set
            {
                if (!ReferenceEquals(_textAnalyticsScore, value))
                {
                    var previousValue = _textAnalyticsScore;
                    _textAnalyticsScore = value;
                    FixupTextAnalyticsScore(previousValue);
                }
            }
        }
        /// <summary>
        /// Topics are serialized through this field and lazily wrapped in a watched FixupCollection
        /// on first read.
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
                // Replacing the collection moves the handler from the old FixupCollection to the
                // new one. Collections of other types, and items already in the new collection,
                // get no fixup.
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
        /// Leaves the old document's sentences, joins the new document's sentences if absent, and
        /// copies its Id. Nulling the reference only leaves, keeping TextAnalyticsDocumentId as it
        /// was.
        /// </summary>
        private void FixupTextAnalyticsDocument(TextAnalyticsDocument previousValue)
        {
            if (previousValue != null && previousValue.TextAnalyticsSentences.Contains(this))
            {
                previousValue.TextAnalyticsSentences.Remove(this);
            }
    
            if (TextAnalyticsDocument != null)
            {
                if (!TextAnalyticsDocument.TextAnalyticsSentences.Contains(this))
                {
                    TextAnalyticsDocument.TextAnalyticsSentences.Add(this);
                }
                if (TextAnalyticsDocumentId != TextAnalyticsDocument.Id)
                {
                    TextAnalyticsDocumentId = TextAnalyticsDocument.Id;
                }
            }
        }
    
        /// <summary>
        /// Same steps against the score's TextAnalyticsSentences and TextAnalyticsScoreId.
        /// </summary>
        private void FixupTextAnalyticsScore(TextAnalyticsScore previousValue)
        {
            if (previousValue != null && previousValue.TextAnalyticsSentences.Contains(this))
            {
                previousValue.TextAnalyticsSentences.Remove(this);
            }
    
            if (TextAnalyticsScore != null)
            {
                if (!TextAnalyticsScore.TextAnalyticsSentences.Contains(this))
                {
                    TextAnalyticsScore.TextAnalyticsSentences.Add(this);
                }
                if (TextAnalyticsScoreId != TextAnalyticsScore.Id)
                {
                    TextAnalyticsScoreId = TextAnalyticsScore.Id;
                }
            }
        }

        /// <summary>
        /// Added topics get this sentence as their TextAnalyticsSentence, which also sets their
        /// TextAnalyticsSentenceId. Removed topics are cleared only if they still point here, so a
        /// topic moved to another sentence keeps its new link.
        /// </summary>
        private void FixupTextAnalyticsTopics(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TextAnalyticsTopic item in e.NewItems)
                {
                    item.TextAnalyticsSentence = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TextAnalyticsTopic item in e.OldItems)
                {
                    if (ReferenceEquals(item.TextAnalyticsSentence, this))
                    {
                        item.TextAnalyticsSentence = null;
                    }
                }
            }
        }

        #endregion
    }
}
