/*
 * Holds one text of a report variable, with Language and Text values, and keeps VariableId, the
 * Variable reference and that variable's VariableTexts collection consistent. Setting Variable
 * runs FixupVariable, which moves this text between collections and copies the variable's Id into
 * the key. Setting a VariableId that differs from a loaded Variable's Id drops the reference.
 */
using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Lorvelin.Model.ClientReportingDatabase
{
    [DataContract]
    public class ReportVariableText
    {
        [DataMember]
        private int _variableId;
        private ReportVariable _variable;

        #region Primitive Properties
    
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
    
        public virtual int VariableId
        {
            get { return _variableId; }
            set
            {
                if (_variableId != value)
                {
                    // There is no _settingFK flag here; FixupVariable has no branch for a null
                    // Variable, so dropping the reference leaves the next line to store the key.
                    if (Variable != null && Variable.Id != value)
                    {
                        Variable = null;
                    }
                    _variableId = value;
                }
            }
        }
    
        [DataMember]
        public virtual string Language
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Text
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        public virtual ReportVariable Variable
        {
            get { return _variable; }
            set
            {
                if (!ReferenceEquals(_variable, value))
                {
                    var previousValue = _variable;
                    _variable = value;
                    FixupVariable(previousValue);
                }
            }
        }

        #endregion
        #region Association Fixup
    
        private void FixupVariable(ReportVariable previousValue)
        {
            if (previousValue != null && previousValue.VariableTexts.Contains(this))
            {
                previousValue.VariableTexts.Remove(this);
            }
    
            if (Variable != null)
            {
                if (!Variable.VariableTexts.Contains(this))
                {
                    // If VariableTexts raises CollectionChanged for this Add,
                    // ReportVariable.FixupVariableTexts sets Variable to this again, which the
                    // reference check in the setter ignores.
                    Variable.VariableTexts.Add(this);
                }
                if (VariableId != Variable.Id)
                {
                    VariableId = Variable.Id;
                }
            }
        }

        #endregion
    }
}
