/*
 * Stores one language's text for a ReportQuestion and keeps the link consistent both ways.
 * Assigning Question moves the text from the old question's QuestionTexts to the new one's and
 * copies the question's Id into QuestionId. Assigning a QuestionId that differs from the current
 * question's Id drops that reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lorvelin.Model.ClientReportingDatabase
{
    [DataContract]
    public class ReportQuestionText
    {
        /// <summary>
        /// Only the key field is serialized; Question stays null after deserialization until it is
        /// assigned.
        /// </summary>
        [DataMember]
        private int _questionId;
        public virtual int QuestionId
        {
            get { return _questionId; }
            set
            {
                if (_questionId != value)
                {
                    if (Question != null && Question.Id != value)
                    {
                        Question = null;
                    }
                    _questionId = value;
                }
            }
        }
        [DataMember]
        public virtual string Language { get; set; }
        [DataMember]
        public virtual string Text { get; set; }
        private ReportQuestion _question;

        public virtual ReportQuestion Question
        {
            get { return _question; }
            set
            {
                if (!ReferenceEquals(_question, value))
                {
                    var previousValue = _question;
                    _question = value;
                    FixupQuestion(previousValue);
                }
            }
        }
        #region Association Fixup
        /// <summary>
        /// Runs after _question holds the new value. The Contains checks avoid a duplicate entry
        /// when the question's collection handler started the change and has already added this
        /// text.
        /// </summary>
        private void FixupQuestion(ReportQuestion previousValue)
        {
            if (previousValue != null && previousValue.QuestionTexts.Contains(this))
            {
                previousValue.QuestionTexts.Remove(this);
            }
    
            if (Question != null)
            {
                if (!Question.QuestionTexts.Contains(this))
                {
                    Question.QuestionTexts.Add(this);
                }
                if (QuestionId != Question.Id)
                {
                    QuestionId = Question.Id;
                }
            }
        }
        #endregion
    }
}
