/*
 * A key phrase text that belongs to one TextAnalyticsDocument, linked both by reference and by
 * integer key. Setting the reference removes this phrase from the previous document's
 * TextAnalyticsKeyPhrases, adds it to the new one and copies the document's Id into the key.
 * Setting a key that differs from the loaded document's Id drops the reference. Only Id, the key
 * and Text are data members.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    [DataContract(IsReference=true)]
    public partial class TextAnalyticsKeyPhrase
    {
        #region Primitive Properties
    
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        [DataMember]
 	    private int _textAnalyticsDocumentId;
	    public virtual int TextAnalyticsDocumentId
	    {
	        get { return _textAnalyticsDocumentId; }
	        set
	        {
	            // Equal values are ignored. A new value that disagrees with the current document's
	            // Id clears the reference before the key is stored, so the key and the reference
	            // never name different documents.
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
        public virtual string Text
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties

        private TextAnalyticsDocument _textAnalyticsDocument;
        public virtual TextAnalyticsDocument TextAnalyticsDocument
        {
            get
            {
                return _textAnalyticsDocument;
            }
            set
            {
                if (!ReferenceEquals(_textAnalyticsDocument, value))
                {
                    var previousValue = _textAnalyticsDocument;
                    _textAnalyticsDocument = value;
                    FixupTextAnalyticsDocument(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// The Contains checks keep the phrase from being added twice when the document's
        /// collection handler started the change. Clearing the reference leaves
        /// TextAnalyticsDocumentId unchanged.
        /// </summary>
        private void FixupTextAnalyticsDocument(TextAnalyticsDocument previousValue)
        {
            if (previousValue != null && previousValue.TextAnalyticsKeyPhrases.Contains(this))
            {
                previousValue.TextAnalyticsKeyPhrases.Remove(this);
            }
    
            if (TextAnalyticsDocument != null)
            {
                if (!TextAnalyticsDocument.TextAnalyticsKeyPhrases.Contains(this))
                {
                    TextAnalyticsDocument.TextAnalyticsKeyPhrases.Add(this);
                }
                if (TextAnalyticsDocumentId != TextAnalyticsDocument.Id)
                {
                    TextAnalyticsDocumentId = TextAnalyticsDocument.Id;
                }
            }
        }

        #endregion
    }
}
