/*
 * Holds one analysed text with an optional respondent, variable, matrix, mention and timestamp,
 * and keeps both ends of its relations consistent in memory. Its single TextAnalyticsScore parent
 * is linked both by a reference and by an integer key. Assigning the reference moves this document
 * between the scores' document collections and copies the score's Id into the key. Assigning a key
 * that disagrees with the loaded score drops the reference. The key-phrase and sentence
 * collections are created lazily and watched, so adding an item points that item back at this
 * document, and removing it clears the link if it still points here.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    [DataContract(IsReference=true)]
    public partial class TextAnalyticsDocument
    {
        #region Primitive Properties
    
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        /// <summary>
        /// The serializer reads and writes this backing field directly, so restoring the key does
        /// not run the setter below and unlinks no parent.
        /// </summary>
        [DataMember]
 	    private int _textAnalyticsScoreId;
	    public virtual int TextAnalyticsScoreId
	    {
	        get { return _textAnalyticsScoreId; }
	        // Setting the value it already has does nothing. A different value that disagrees with
	        // the loaded score clears the reference first. For example, with key 5 and a score
	        // whose Id is 5, setting 7 nulls TextAnalyticsScore, which removes this document from
	        // that score's collection, and then stores 7.
	        set
	        {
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
        public virtual Nullable<int> RespondentId
        {
            get;
            set;
        }

        [DataMember]
        public virtual string Variable
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<int> Matrix
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<int> Mention
        {
            get;
            set;
        }

        [DataMember]
        public virtual Nullable<System.DateTime> DateTime
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Carries no DataMember, so the parent reference is not serialized; only
        /// TextAnalyticsScoreId identifies the score afterwards.
        /// </summary>
        private TextAnalyticsScore _textAnalyticsScore;
        public virtual TextAnalyticsScore TextAnalyticsScore
        {
            get
            {
                return _textAnalyticsScore;
            }
            set
            {
                // The identity check ends the re-entrant calls that the fixup triggers through the
                // score's collection handler, which assigns this property again.
                if (!ReferenceEquals(_textAnalyticsScore, value))
                {
                    var previousValue = _textAnalyticsScore;
                    // The field is updated before the fixup so that the fixup, and any calls it
                    // causes back into this setter, already see the new parent.
                    _textAnalyticsScore = value;
                    FixupTextAnalyticsScore(previousValue);
                }
            }
        }
        /// <summary>
        /// Serialized through this field directly, so deserialization neither goes through the
        /// setter nor attaches the change handler.
        /// </summary>
        [DataMember]
        private ICollection<TextAnalyticsKeyPhrase> _textAnalyticsKeyPhrases;
        public virtual ICollection<TextAnalyticsKeyPhrase> TextAnalyticsKeyPhrases
        {
            get
            {
                // Created on first read and subscribed at once, so items added to it get their
                // back-reference set.
                if (_textAnalyticsKeyPhrases == null)
                {
                    var newCollection = new FixupCollection<TextAnalyticsKeyPhrase>();
                    newCollection.CollectionChanged += FixupTextAnalyticsKeyPhrases;
                    _textAnalyticsKeyPhrases = newCollection;
                }
                return _textAnalyticsKeyPhrases;
            }
            set
            {
                if (!ReferenceEquals(_textAnalyticsKeyPhrases, value))
                {
                    // The old collection is unsubscribed so that later edits to it no longer touch
                    // this document.
                    var previousValue = _textAnalyticsKeyPhrases as FixupCollection<TextAnalyticsKeyPhrase>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupTextAnalyticsKeyPhrases;
                    }
                    _textAnalyticsKeyPhrases = value;
                    // The event is hooked only when the new value is a FixupCollection; any other
                    // ICollection is stored without fixup. Items already inside the new collection
                    // are not re-pointed, because no change event is raised for them.
                    var newValue = value as FixupCollection<TextAnalyticsKeyPhrase>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupTextAnalyticsKeyPhrases;
                    }
                }
            }
        }
        /// <summary>
        /// Same lazy creation, subscription and replacement rules as the key phrases, driving
        /// FixupTextAnalyticsSentences.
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

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Runs after the reference has changed. It removes this document from the old score's
        /// collection, then adds it to the new score's collection if missing and copies the score's
        /// Id into TextAnalyticsScoreId. The Contains checks prevent a duplicate Add when the
        /// collection side started the change. Setting the reference to null only removes it from
        /// the old score; the key keeps its previous value.
        /// </summary>
        private void FixupTextAnalyticsScore(TextAnalyticsScore previousValue)
        {
            if (previousValue != null && previousValue.TextAnalyticsDocuments.Contains(this))
            {
                previousValue.TextAnalyticsDocuments.Remove(this);
            }
    
            if (TextAnalyticsScore != null)
            {
                if (!TextAnalyticsScore.TextAnalyticsDocuments.Contains(this))
                {
                    TextAnalyticsScore.TextAnalyticsDocuments.Add(this);
                }
                if (TextAnalyticsScoreId != TextAnalyticsScore.Id)
                {
                    // The key setter now sees TextAnalyticsScore.Id equal to the new value, so it
                    // keeps the reference instead of clearing it.
                    TextAnalyticsScoreId = TextAnalyticsScore.Id;
                }
            }
        }

        /// <summary>
        /// Handles the key-phrase collection's change events. Each added phrase is pointed at this
        /// document, which in turn runs the phrase's own fixup and key copy. A removed phrase is
        /// cleared only if it still refers to this document, so a phrase already moved to another
        /// document keeps that link.
        /// </summary>
        private void FixupTextAnalyticsKeyPhrases(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TextAnalyticsKeyPhrase item in e.NewItems)
                {
                    item.TextAnalyticsDocument = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TextAnalyticsKeyPhrase item in e.OldItems)
                {
                    if (ReferenceEquals(item.TextAnalyticsDocument, this))
                    {
                        item.TextAnalyticsDocument = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Mirrors the key-phrase handler for sentences: added sentences point here and take this
        /// Id as TextAnalyticsDocumentId; removed ones are cleared only while still pointing here.
        /// </summary>
        private void FixupTextAnalyticsSentences(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TextAnalyticsSentence item in e.NewItems)
                {
                    item.TextAnalyticsDocument = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (TextAnalyticsSentence item in e.OldItems)
                {
                    if (ReferenceEquals(item.TextAnalyticsDocument, this))
                    {
                        item.TextAnalyticsDocument = null;
                    }
                }
            }
        }

        #endregion
    }
}
