/*
 * Serializable record of one release note, holding content and language for an application,
 * version and page, plus an optional StartDate to EndDate window, a DisplayMode byte and a
 * Permanent flag. Every member is a virtual automatic property marked DataMember, and nothing here
 * checks the window or the values.
 */
namespace Evsano.Model.EvsanoDatabase
{
    using System;
    using System.Runtime.Serialization;
    
    [DataContract(IsReference=true)]
    public class TorriraReleaseNote
    {
        #region Primitive Properties
        [DataMember]
        public virtual int Application
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Version
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Page
        {
            get;
            set;
        }
    
        /// <summary>
        /// Both bounds are nullable, so either end of the window may be left open.
        /// </summary>
        [DataMember]
        public virtual Nullable<System.DateTime> StartDate
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> EndDate
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Language
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Content
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        [DataMember]
        public virtual byte DisplayMode { get; set; }
    
        [DataMember]
        public virtual bool Permanent { get; set; }

        #endregion
    }
}
