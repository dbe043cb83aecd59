/*
 * Data contract for one translated text: a ResourceValue stored with its Language, ResourceKey and
 * ApplicationName, plus a ResourceWasModifiedByClient flag. It carries data only and has no
 * behavior.
 */
using System;
using System.Runtime.Serialization;

namespace Evsano.Model.EvsanoDatabase
{
    [DataContract(IsReference = true)]
    [Serializable()]
    public class LinguisticResource
    {
        #region Primitive Properties
    
        [DataMember]
        public virtual string Language
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string ResourceKey
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string ResourceValue
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string ApplicationName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool ResourceWasModifiedByClient
        {
            get;
            set;
        }

        #endregion
    }
}
