/*
 * Data-contract record holding one translated text value, described by an object id, object type,
 * property name and language, with no navigation links or logic.
 */
#pragma warning disable 1591

namespace Evsano.Model.ClientDatabase
{
    using System.Runtime.Serialization;
    
    [DataContract()]
    public class VFW_TextTranslation
    {
        #region Primitive Properties
    
        [DataMember()]
        public virtual int ObjectId
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string ObjectType
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string ObjectProperty
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string Language
        {
            get;
            set;
        }
    
        [DataMember()]
        public virtual string TextValue
        {
            get;
            set;
        }

        #endregion

    }
}
#pragma warning restore 1591
