/*
 * Holds one login account as a serializable entity and keeps its links to a Client, its
 * PasswordHistory records and its UserToken records consistent from both sides. Setting Client or
 * ClientId goes through FixupClient, which moves the login between clients' UserLogins collections
 * and keeps the key in step. The ClientId setter raises _settingFK so that dropping Client there
 * does not also null the key it is about to write. The two collections are created lazily as
 * FixupCollection instances whose CollectionChanged events point each added item back at this
 * login and detach removed ones.
 */
namespace Evsano.Model.EvsanoDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference makes DataContractSerializer write each instance once and refer back to it,
    /// which the two-way links with UserToken and PasswordHistory need in order to serialize
    /// without looping.
    /// </summary>
    [DataContract(IsReference=true)]
    public class UserLogin
    {
        #region Primitive Properties
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }

        /// <summary>
        /// The backing field carries the DataMember, not ClientId, so deserialization writes the
        /// key directly without running the setter's fixup; null means no client.
        /// </summary>
        [DataMember]
        private Nullable<int> _clientId;
        /// <summary>
        /// Changing the key to one that differs from the attached Client's Id drops that Client
        /// first. For example, if Client has Id 5 and ClientId is set to 7, Client becomes null and
        /// FixupClient removes this login from the old client's UserLogins. Seeing _settingFK, it
        /// leaves the key alone, and then _clientId becomes 7. Setting the same value does nothing.
        /// </summary>
        public virtual Nullable<int> ClientId
        {
            get { return _clientId; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_clientId != value)
                    {
                        if (Client != null && Client.Id != value)
                        {
                            Client = null;
                        }
                        _clientId = value;
                    }
                }
                finally
                {
                    // Cleared in finally so that a throw from the fixup does not leave the flag
                    // raised.
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        public virtual string Email
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Password
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string UserName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string FirstName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string LastName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Language { get; set; }
    
        [DataMember]
        public virtual string TimeZoneName
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool Active { get; set; }
    
        [DataMember]
        public virtual short Applications { get; set; }
    
        [DataMember]
        public virtual Nullable<System.DateTime> LastLoginTime
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string ResetToken
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool UseADAuthentication
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> CommandCenterUserId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool MustChangePassword { get; set; }
    
        [DataMember]
        public virtual bool PasswordNeverExpires { get; set; }
    
        [DataMember]
        public virtual bool Locked
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int LoginAttempts { get; set; }
    
        [DataMember]
        public virtual Nullable<System.DateTime> LastLoginAttempt
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string APIToken
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> APITokenLastModification
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string MfaCode
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> MfaCodeGenerationTime
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
        /// <summary>
        /// The field has no DataMember, so the linked Client is not serialized; only ClientId
        /// travels.
        /// </summary>
        private Client _client;
        public virtual Client Client
        {
            get { return _client; }
            set
            {
                // Only a different reference triggers FixupClient; reassigning the same instance
                // does nothing.
                if (!ReferenceEquals(_client, value))
                {
                    var previousValue = _client;
                    _client = value;
                    FixupClient(previousValue);
                }
            }
        }

        /// <summary>
        /// Serialized together with the login. The getter never returns null, because it creates
        /// the collection on first read.
        /// </summary>
        [DataMember]
        private ICollection<PasswordHistory> _passwordHistories;
        public virtual ICollection<PasswordHistory> PasswordHistories
        {
            get
            {
                if (_passwordHistories == null)
                {
                    var newCollection = new FixupCollection<PasswordHistory>();
                    newCollection.CollectionChanged += FixupPasswordHistories;
                    _passwordHistories = newCollection;
                }
                return _passwordHistories;
            }
            set
            {
                // Moves the CollectionChanged subscription from the old collection to the new one.
                // A collection that is not a FixupCollection gets no handler, so adds and removes
                // on it leave items' UserLogin untouched. Items already in an assigned collection
                // are not re-pointed.
                if (!ReferenceEquals(_passwordHistories, value))
                {
                    var previousValue = _passwordHistories as FixupCollection<PasswordHistory>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupPasswordHistories;
                    }
                    _passwordHistories = value;
                    var newValue = value as FixupCollection<PasswordHistory>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupPasswordHistories;
                    }
                }
            }
        }

        [DataMember]
        private ICollection<UserToken> _userTokens;
        /// <summary>
        /// Same lazy creation and subscription hand-over as PasswordHistories, wired to
        /// FixupUserTokens.
        /// </summary>
        public virtual ICollection<UserToken> UserTokens
        {
            get
            {
                if (_userTokens == null)
                {
                    var newCollection = new FixupCollection<UserToken>();
                    newCollection.CollectionChanged += FixupUserTokens;
                    _userTokens = newCollection;
                }
                return _userTokens;
            }
            set
            {
                if (!ReferenceEquals(_userTokens, value))
                {
                    var previousValue = _userTokens as FixupCollection<UserToken>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupUserTokens;
                    }
                    _userTokens = value;
                    var newValue = value as FixupCollection<UserToken>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupUserTokens;
                    }
                }
            }
        }

        #endregion

        #region Association Fixup
        /// <summary>
        /// True only while the ClientId setter runs; FixupClient reads it to tell a Client dropped
        /// because the key changed from a Client cleared by a caller.
        /// </summary>
        private bool _settingFK = false;

        /// <summary>
        /// Runs after _client has been replaced. It removes this login from the previous client's
        /// UserLogins, adds it to the new client's when missing and copies the new client's Id into
        /// ClientId. When Client becomes null outside the ClientId setter, ClientId is cleared too.
        /// The Contains checks keep the collections' own fixup from adding or removing twice.
        /// Because it reads UserLogins, a CachedClient, whose UserLogins getter throws
        /// PropertyNotCachedException, cannot be assigned or replaced here without that exception.
        /// </summary>
        private void FixupClient(Client previousValue)
        {
            if (previousValue != null && previousValue.UserLogins.Contains(this))
            {
                previousValue.UserLogins.Remove(this);
            }
    
            if (Client != null)
            {
                if (!Client.UserLogins.Contains(this))
                {
                    Client.UserLogins.Add(this);
                }
                if (ClientId != Client.Id)
                {
                    // The ClientId setter then finds Client.Id equal to the new value, so it does
                    // not drop Client again.
                    ClientId = Client.Id;
                }
            }
            else if (!_settingFK)
            {
                ClientId = null;
            }
        }
    
        /// <summary>
        /// Added items are pointed at this login. Removed items are detached only if they still
        /// point here, so an item already moved to another login keeps its new owner.
        /// </summary>
        private void FixupPasswordHistories(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (PasswordHistory item in e.NewItems)
                {
                    item.UserLogin = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (PasswordHistory item in e.OldItems)
                {
                    if (ReferenceEquals(item.UserLogin, this))
                    {
                        item.UserLogin = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// For example, setting token.UserLogin to another login first removes the token from this
        /// login's UserTokens; the resulting event sees the token already pointing elsewhere and
        /// leaves it. Adding a token here sets its UserLogin, whose own fixup finds it already in
        /// the collection and only syncs UserLoginId.
        /// </summary>
        private void FixupUserTokens(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (UserToken item in e.NewItems)
                {
                    item.UserLogin = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (UserToken item in e.OldItems)
                {
                    if (ReferenceEquals(item.UserLogin, this))
                    {
                        item.UserLogin = null;
                    }
                }
            }
        }

        #endregion
    }
}
