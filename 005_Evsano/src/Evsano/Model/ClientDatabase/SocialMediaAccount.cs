/*
 * Stores a social media account, with its type byte, account name and OAuth token, owned by a User
 * through UserId. Assigning User moves the account between the users' SocialMediaAccounts
 * collections and copies the user's Id. Setting a UserId that differs from the attached user's Id
 * drops that user. SocialMediaTypeEnum gives a typed view over the stored SocialMediaType byte.
 */
namespace Evsano.Model.ClientDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Evsano.Model;
    
    [DataContract]
    public class SocialMediaAccount
    {
        public SocialMediaAccount()
        {
        }
    
        [DataMember]
        public virtual int Id { get; set; }
    
        /// <summary>
        /// _userId is the serialized member, so deserialization sets the owner id without the check
        /// against User.
        /// </summary>
        [DataMember]
        private int _userId;
    
        [DataMember]
        public virtual byte SocialMediaType { get; set; }
    
        [DataMember]
        public virtual string AccountName { get; set; }
    
        [DataMember]
        public virtual string OAuthToken { get; set; }
    
        public virtual User User
        {
            get
            {
                return _user;
            }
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
        private User _user;
    
        public virtual int UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                // For example, with User.Id 2, assigning 6 clears User, which removes this account
                // from user 2's collection, and then stores 6. Assigning the current value does
                // nothing.
                if (_userId != value)
                {
                    if (User != null && User.Id != value)
                    {
                        User = null;
                    }
                    _userId = value;
                }
            }
        }

        private void FixupUser(User previousValue)
        {
            // The Contains test makes the removal a no-op when the previous user has already
            // dropped this account.
            if (previousValue != null && previousValue.SocialMediaAccounts.Contains(this))
            {
                previousValue.SocialMediaAccounts.Remove(this);
            }
    
            // Setting User to null performs only the removal, so UserId keeps its previous value.
            if (User != null)
            {
                if (!User.SocialMediaAccounts.Contains(this))
                {
                    User.SocialMediaAccounts.Add(this);
                }
                if (UserId != User.Id)
                {
                    // This is written through the UserId setter, and because the value equals
                    // User.Id, the user just assigned is kept.
                    UserId = User.Id;
                }
            }
        }

        /// <summary>
        /// This property has no DataMember attribute, so only the raw byte is serialized. Casting a
        /// byte that matches no enum member yields an undefined enum value rather than an error.
        /// </summary>
        public Evsano.API.Enums.SocialMediaType SocialMediaTypeEnum
        {
            get
            {
                return (Evsano.API.Enums.SocialMediaType)this.SocialMediaType;
            }
            set
            {
                this.SocialMediaType = (byte)value;
            }
        }
    }
}
