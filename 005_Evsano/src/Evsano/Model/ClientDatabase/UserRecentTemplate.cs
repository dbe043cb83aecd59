/*
 * Records a template a user used, with its date, name and a PublicSource flag, and keeps UserId in
 * step with the User reference and that user's UserRecentTemplates collection.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    #pragma warning disable 1591
    
    [DataContract(IsReference = true)]
    public class UserRecentTemplate
    {
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
    
        /// <summary>
        /// Serialized field; deserialization sets it without running the reference check below.
        /// </summary>
        [DataMember]
        private int _userId;
        public virtual int UserId
        {
            get { return _userId; }
            set
            {
                if (_userId != value)
                {
                    // A mismatched User is dropped before storing the key, removing this from that
                    // user's UserRecentTemplates.
                    if (User != null && User.Id != value)
                    {
                        User = null;
                    }
                    _userId = value;
                }
            }
        }
    
        /// <summary>
        /// TemplateId has no matching reference, so it is stored as given with no consistency
        /// checks.
        /// </summary>
        [DataMember]
        public virtual int TemplateId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual System.DateTime UsedDate
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool PublicSource
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Name
        {
            get;
            set;
        }
    
        /// <summary>
        /// Not serialized; only UserId survives a round trip.
        /// </summary>
        private User _user;
        public virtual User User
        {
            get { return _user; }
            set
            {
                if (!ReferenceEquals(_user, value))
                {
                    var previousValue = _user;
                    _user = value;
                    FixupUser(previousValue);
                }
            }
        }
    
        /// <summary>
        /// Moves this entry from the old user's UserRecentTemplates to the new user's, then sets
        /// UserId to User.Id; clearing User leaves UserId unchanged.
        /// </summary>
        private void FixupUser(User previousValue)
        {
            if (previousValue != null && previousValue.UserRecentTemplates.Contains(this))
            {
                previousValue.UserRecentTemplates.Remove(this);
            }
    
            if (User != null)
            {
                if (!User.UserRecentTemplates.Contains(this))
                {
                    User.UserRecentTemplates.Add(this);
                }
                if (UserId != User.Id)
                {
                    UserId = User.Id;
                }
            }
        }
    }
    
    #pragma warning restore 1591
}
