/*
 * Holds a BlockId and CurrentMatrix pair for one respondent as a serializable entity, kept in step
 * with that respondent's RespondentBlockMatrices collection. Attaching a Respondent moves this
 * object from the previous respondent's collection to the new one's and copies the Id into
 * RespondentId. Assigning a RespondentId that differs from the attached respondent's Id drops the
 * link.
 */
namespace Evsano.Data.SurveyDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    
    [global::System.Runtime.Serialization.DataContractAttribute()]
    public class RespondentBlockMatrix
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual int BlockId
        {
            get;
            set;
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual int CurrentMatrix
        {
            get;
            set;
        }

        /// <summary>
        /// A data member field, so a deserialized id bypasses the setter. A different value
        /// detaches any respondent whose Id does not match, as in RespondentActivitySummary.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        private int _respondentId;
        public virtual int RespondentId
        {
            get
            {
                return _respondentId;
            }
            set
            {
                if (_respondentId != value)
                {
                    if (Respondent != null && Respondent.Id != value)
                    {
                        Respondent = null;
                    }
                    _respondentId = value;
                }
            }
        }

        #endregion

        #region Navigation Properties
    
        private Respondent _respondent;
        public virtual Respondent Respondent
        {
            get
            {
                return _respondent;
            }
            set
            {
                if (!ReferenceEquals(_respondent, value))
                {
                    var previousValue = _respondent;
                    _respondent = value;
                    FixupRespondent(previousValue);
                }
            }
        }

        #endregion

        #region Association Fixup
    
        /// <summary>
        /// The Contains checks avoid duplicate entries. If the collections raise change events,
        /// Respondent's handler sees the removed item already pointing elsewhere and leaves it. For
        /// the added item, the handler assigns the respondent it already holds, which the
        /// ReferenceEquals check ignores.
        /// </summary>
        private void FixupRespondent(Respondent previousValue)
        {
            if (previousValue != null && previousValue.RespondentBlockMatrices.Contains(this))
            {
                previousValue.RespondentBlockMatrices.Remove(this);
            }
    
            if (Respondent != null)
            {
                if (!Respondent.RespondentBlockMatrices.Contains(this))
                {
                    Respondent.RespondentBlockMatrices.Add(this);
                }
                if (RespondentId != Respondent.Id)
                {
                    RespondentId = Respondent.Id;
                }
            }
        }

        #endregion
    }
}
