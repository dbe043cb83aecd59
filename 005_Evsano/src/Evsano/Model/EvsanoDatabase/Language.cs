/*
 * Data contract for one language row: its code, its name in French, in English and in its own
 * language, a free comment, and an IsActive flag. The class has no behavior; it only carries
 * values between the database and callers.
 */
using System;
using System.Runtime.Serialization;

namespace Evsano.Model.EvsanoDatabase
{
    [DataContract(IsReference = true)]
    [Serializable()]
    public class Language
    {
        #region Primitive Properties
    
        [DataMember]
        public virtual string LanguageCode
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string LanguageNameFr
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string LanguageNameEn
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string LanguageNameNative
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Comment
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool IsActive
        {
            get;
            set;
        }

        #endregion
    }
}
