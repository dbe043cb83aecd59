/*
 * A topic text at a long Offset and Length, linked to a parent TextAnalyticsSentence and a parent
 * TextAnalyticsScore, each by reference and by integer key. Setting either reference moves this
 * topic between that parent's TextAnalyticsTopics collections and copies the parent's Id into the
 * matching key. Setting a key that differs from the loaded parent's Id drops that reference first.
 * Only Id, the two keys, Text, Offset and Length are data members.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    [DataContract(IsReference=true)]
    public partial class TextAnalyticsTopic
    {
        #region Primitive Properties
    
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        [DataMember]
 	    private int _textAnalyticsSentenceId;
	    public virtual int TextAnalyticsSentenceId
	    {
	        get { return _textAnalyticsSentenceId; }
	        set
	        {
	            // A key change that disagrees with the loaded sentence's Id nulls
	            // TextAnalyticsSentence, whose fixup removes this topic from that sentence's
	            // TextAnalyticsTopics, before the new key is stored.
	            if (_textAnalyticsSentenceId != value)
	            {
	                if (TextAnalyticsSentence != null && TextAnalyticsSentence.Id != value)
	                {
	                    TextAnalyticsSentence = null;
	                }
	                _textAnalyticsSentenceId = value;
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
	            // The score key follows the same rule against TextAnalyticsScore.Id.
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

        private TextAnalyticsScore _textAnalyticsScore;
        public virtual TextAnalyticsScore TextAnalyticsScore
        {
            get
            {
                return _textAnalyticsScore;
            }
            set
            {
                // The reference check, plus storing the field before the fixup, lets the score's
                // collection handler assign this property back without recursing further.
                if (!ReferenceEquals(_textAnalyticsScore, value))
                {
                    var previousValue = _textAnalyticsScore;
                    _textAnalyticsScore = value;
                    FixupTextAnalyticsScore(previousValue);
                }
            }
        }
        /// <summary>
        /// Not serialized; after deserialization only TextAnalyticsSentenceId identifies the
        /// sentence.
        /// </summary>
        private TextAnalyticsSentence _textAnalyticsSentence;
        public virtual TextAnalyticsSentence TextAnalyticsSentence
        {
            get
            {
                return _textAnalyticsSentence;
            }
            set
            {
                if (!ReferenceEquals(_textAnalyticsSentence, value))
                {
                    var previousValue = _textAnalyticsSentence;
                    _textAnalyticsSentence = value;
                    FixupTextAnalyticsSentence(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Removes this topic from the old score, adds it to the new score's topics only if
        /// missing, and syncs TextAnalyticsScoreId. The key setter then sees matching Ids and keeps
        /// the reference. A null assignment leaves the key unchanged.
        /// </summary>
        private void FixupTextAnalyticsScore(TextAnalyticsScore previousValue)
        {
            if (previousValue != null && previousValue.TextAnalyticsTopics.Contains(this))
            {
                previousValue.TextAnalyticsTopics.Remove(this);
            }
    
            if (TextAnalyticsScore != null)
            {
                if (!TextAnalyticsScore.TextAnalyticsTopics.Contains(this))
                {
                    TextAnalyticsScore.TextAnalyticsTopics.Add(this);
                }
                if (TextAnalyticsScoreId != TextAnalyticsScore.Id)
                {
                    TextAnalyticsScoreId = TextAnalyticsScore.Id;
                }
            }
        }
    
        /// <summary>
        /// Same sequence for the sentence link. For example, assigning a sentence with Id 12 puts
        /// this topic in its TextAnalyticsTopics and sets TextAnalyticsSentenceId to 12.
        /// </summary>
        private void FixupTextAnalyticsSentence(TextAnalyticsSentence previousValue)
        {
            if (previousValue != null && previousValue.TextAnalyticsTopics.Contains(this))
            {
                previousValue.TextAnalyticsTopics.Remove(this);
            }
    
            if (TextAnalyticsSentence != null)
            {
                if (!TextAnalyticsSentence.TextAnalyticsTopics.Contains(this))
                {
                    TextAnalyticsSentence.TextAnalyticsTopics.Add(this);
                }
                if (TextAnalyticsSentenceId != TextAnalyticsSentence.Id)
                {
                    TextAnalyticsSentenceId = TextAnalyticsSentence.Id;
                }
            }
        }

        #endregion
    }
}
