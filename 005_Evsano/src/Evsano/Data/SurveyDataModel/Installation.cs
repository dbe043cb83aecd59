/*
 * A flat serialized record of three string values plus an optional project id, modifier id and
 * modification time, with no relations or logic.
 */
using System.Runtime.Serialization;
using Evsano.API.Enums;
using Evsano.Model;
using System;
namespace Evsano.Data.SurveyDataModel
{
    /// <summary>
    /// There are no comments for Installation in the schema.
    /// </summary>
    [DataContract]
    public  class Installation
    {
        [DataMember]
        public virtual string INSSECTION
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string INSIDENT
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string INSVALUE
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> projectId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> modifiedBy
        {
            get;
            set;
        }
    
        /// <summary>
        /// All three lowercase members are nullable, so a record can be stored without project or
        /// audit data.
        /// </summary>
        [DataMember]
        public virtual Nullable<System.DateTime> modified
        {
            get;
            set;
        }
}
}
