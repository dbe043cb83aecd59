/*
 * Holds a serializable page configuration record keyed by user and survey ids, with a type byte, a
 * settings string and an optional key, and it has no references or fixup logic.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    #pragma warning disable 1591
    
    /// <summary>
    /// UserId and SurveyId are plain integers here, so changing them updates no related object or
    /// collection.
    /// </summary>
    [DataContract(IsReference = true)]
    public class UserPageConfiguration
    {
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int UserId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int SurveyId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual byte Type
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Settings
        {
            get;
            set;
        }
    
        /// <summary>
        /// Nullable, so a record may carry no key at all.
        /// </summary>
        [DataMember]
        public virtual Nullable<int> Key
        {
            get;
            set;
        }
    }
    
    #pragma warning restore 1591
}
