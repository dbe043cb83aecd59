/*
 * Records one language available in a questionnaire and keeps its two-way link with
 * ReportQuestionnaire. Assigning Questionnaire moves the entry from the old Languages collection
 * to the new one and copies the Id into QuestionnaireId. Assigning a QuestionnaireId that differs
 * from the attached questionnaire's Id detaches it first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lorvelin.Model.ClientReportingDatabase
{
    [DataContract]
    public class ReportQuestionnaireLanguage
    {
        /// <summary>
        /// Only the key is serialized; the Questionnaire reference is not, so it is null after
        /// deserialization.
        /// </summary>
        [DataMember]
        private int _questionnaireId;
        [DataMember]
        public virtual int Id { get; set; }
        public virtual int QuestionnaireId
        {
            get { return _questionnaireId; }
            set
            {
                if (_questionnaireId != value)
                {
                    if (Questionnaire != null && Questionnaire.Id != value)
                    {
                        Questionnaire = null;
                    }
                    _questionnaireId = value;
                }
            }
        }
        [DataMember]
        public virtual string Language { get; set; }
        private ReportQuestionnaire _questionnaire;
    
        public virtual ReportQuestionnaire Questionnaire
        {
            get { return _questionnaire; }
            set
            {
                // The identity check stops the loop in which this setter adds to Languages and
                // that collection's handler assigns Questionnaire back.
                if (!ReferenceEquals(_questionnaire, value))
                {
                    var previousValue = _questionnaire;
                    _questionnaire = value;
                    FixupQuestionnaire(previousValue);
                }
            }
        }

        #region Association Fixup
    
        private void FixupQuestionnaire(ReportQuestionnaire previousValue)
        {
            // Removing from the previous owner first keeps the entry from being listed in two
            // questionnaires.
            if (previousValue != null && previousValue.Languages.Contains(this))
            {
                previousValue.Languages.Remove(this);
            }
    
            if (Questionnaire != null)
            {
                if (!Questionnaire.Languages.Contains(this))
                {
                    Questionnaire.Languages.Add(this);
                }
                // Synced last, so the key setter finds a matching reference and leaves it in
                // place.
                if (QuestionnaireId != Questionnaire.Id)
                {
                    QuestionnaireId = Questionnaire.Id;
                }
            }
        }

        #endregion
    }
}
