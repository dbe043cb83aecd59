/*
 * An entity that ties a question, keyed by id and version, to an indexed object and a string
 * value, and is serialized through data contracts. The Question navigation and the
 * QuestionId/QuestionVersion keys are kept in step both ways. Setting the navigation adds this
 * instance to the question's IndexedQuestionProperties and copies the question's keys. Changing a
 * key to one the loaded question doesn't match drops the navigation.
 */
using System.Runtime.Serialization;
using Evsano.API.Entities;

namespace Torrira.SAT.DAL.Entities
{
    [DataContract]
    public class IndexedQuestionProperty : IIndexedQuestionProperty
    {
    	#region Primitive Properties
    
        /// <summary>
        /// The backing fields are serialized rather than the properties, so deserialization
        /// restores keys without running the setters' navigation checks.
        /// </summary>
        [DataMember]
        private int _questionId;
        
        [DataMember]
        private int _questionVersion;
        
        
        public virtual int QuestionId
        {
            get
            {
                return _questionId;
            }
            set
            {
                if (_questionId != value)
                {
                    // Example: with Question.Id 5 and value 7, the navigation is cleared first,
                    // which also removes this instance from question 5's collection; then the key
                    // becomes 7.
                    if (Question != null && Question.Id!= value)
                    {
                        Question = null;
                    }
                    _questionId = value;
                }
            }
        }
        
        public virtual int QuestionVersion
        {
            get
            {
                return _questionVersion;
            }
            set
            {
                if (_questionVersion != value)
                {
                    // The same rule applies to the version: a version the loaded question doesn't
                    // have detaches that question.
                    if (Question != null && Question.Version != value)
                    {
                        Question = null;
                    }
                    _questionVersion = value;
                }
            }
        }
        [DataMember]
        public virtual int IndexedObjectId
        {
            get;
            set;
        }
        [DataMember]
        public virtual byte IndexedObjectType
        {
            get;
            set;
        }
        [DataMember]
        public virtual int QuestionnaireId
        {
            get;
            set;
        }
        [DataMember]
        public virtual string QuestionName
        {
            get;
            set;
        }
        [DataMember]
        public virtual string Value
        {
            get;
            set;
        }
    
    	#endregion
        #region Navigation Properties
    
        private Question _question;
        public virtual Question Question
        {
            get
            {
                return _question;
            }
            set
            {
                if (!ReferenceEquals(_question, value))
                {
                    var previousValue = _question;
                    _question = value;
                    // The old value is passed so the fixup can detach this instance from the
                    // previous question's collection.
                    FixupQuestion(previousValue);
                }
            }
        }
        IQuestion IIndexedQuestionProperty.Question
        {
            get { return Question;}
            // The value must be a Question or null; any other IQuestion implementation fails the
            // cast.
            set{ Question = (Question) value;}
        }
    
    	#endregion
        #region Association Fixup

        private void FixupQuestion(Question previousValue)
        {
            if (previousValue != null && previousValue.IndexedQuestionProperties.Contains(this))
            {
                previousValue.IndexedQuestionProperties.Remove(this);
            }
    
            if (Question != null)
            {
                if (!Question.IndexedQuestionProperties.Contains(this))
                {
                    Question.IndexedQuestionProperties.Add(this);
                }
                // The key is assigned from the question itself, so the QuestionId setter's
                // mismatch check passes and the navigation stays set.
                if (QuestionId != Question.Id)
                {
                    QuestionId = Question.Id;
                }
                if (QuestionVersion != Question.Version)
                {
                    QuestionVersion = Question.Version;
                }
            }
        }

    	#endregion

    	#region IMetadataEntity Implementation

        public int Id
        {
            get { return IndexedObjectId; }
            set { IndexedObjectId = value; }
        }
        public int Version
        {
            get { return _questionVersion; }
        }
		/// <summary>
		/// Same result as CreateDeepCopy.
		/// </summary>
		public IEntity CreateCopy()
        {
            return CreateDeepCopy();
        }

        public IEntity CreateDeepCopy()
        {
            // Question is set first, which adds the copy to the shared question's collection and
            // syncs its keys. The key assignments after it clear that link only if this instance's
            // keys differ from the question's.
            return new IndexedQuestionProperty
                   {
                       Question = Question,
                       QuestionId = QuestionId,
                       QuestionVersion = QuestionVersion,
                       QuestionnaireId = QuestionnaireId,
                       IndexedObjectId = IndexedObjectId,
                       IndexedObjectType = IndexedObjectType,
                       Value = Value
                   };
        }
        #endregion
    }
}
