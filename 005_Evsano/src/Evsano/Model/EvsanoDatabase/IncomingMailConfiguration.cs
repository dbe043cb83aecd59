/*
 * Holds one incoming mail server setting and keeps its links consistent: the Client reference with
 * the int ClientId key, and the collection of email invitation configurations that point at this
 * server. Adding an item to VEM_EmailInvitationMailConfigurations makes the collection's change
 * handler set that item's VEM_IncomingMailConfiguration to this object. The item's own fixup then
 * copies this Id into its key. The password is kept only in encrypted form, with Password
 * converting it on each read and write. GetEmailServerHost resolves ServerAddress through DNS.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Objects;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;

namespace Evsano.Model.EvsanoDatabase
{
    using Torrira.Util;
    
    [DataContract(IsReference = true)]
    [Serializable()]
    public class IncomingMailConfiguration
    {
        #region Primitive Properties
    
        [DataMember]
        public virtual int Id
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string InboxEmail
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string ServerAddress
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual int ServerPort
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Username
        {
            get;
            set;
        }
    
        /// <summary>
        /// Only this encrypted text is a data member; Password below converts to and from it.
        /// </summary>
        [DataMember]
        public virtual string EncryptedPassword
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string Protocol
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool UseSSL
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool IsAutoClean
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual bool Active
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string StatusMessage
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> CreatedBy
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> CreationDate
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<int> ModifiedBy
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> ModificationDate
        {
            get;
            set;
        }
    
        /// <summary>
        /// Nullable, so besides true and false it can hold a not-yet-known connection state.
        /// </summary>
        [DataMember]
        public virtual Nullable<bool> Connected
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual Nullable<System.DateTime> LastConnectionDate
        {
            get;
            set;
        }

        /// <summary>
        /// The backing field is the data member, so deserialization restores the key without
        /// running the setter.
        /// </summary>
        [DataMember]
        private int _clientId;

        /// <summary>
        /// Non-nullable, so the key cannot express a missing client. Setting Client to null leaves
        /// it unchanged, because FixupClient has no branch for a null Client.
        /// </summary>
        public virtual int ClientId
        {
            get { return _clientId; }
            set 
            {
                if (_clientId != value)
                {
                    // A loaded Client with another Id is dropped. For example, with Client.Id 4
                    // and value 9, Client is cleared and FixupClient removes this object from that
                    // client's collection; then the key becomes 9.
                    if (Client != null && Client.Id != value)
                    {
                        Client = null;
                    }
                    _clientId = value;
                }
            }
        }
        #endregion

        #region Navigation Properties
    
        public virtual ICollection<EmailInvitationMailConfiguration> VEM_EmailInvitationMailConfigurations
        {
            get
            {
                // Created on first read and subscribed at once, so every later Add or Remove on
                // the collection reaches FixupVEM_EmailInvitationMailConfigurations.
                if (_vEM_EmailInvitationMailConfigurations == null)
                {
                    var newCollection = new FixupCollection<EmailInvitationMailConfiguration>();
                    newCollection.CollectionChanged += FixupVEM_EmailInvitationMailConfigurations;
                    _vEM_EmailInvitationMailConfigurations = newCollection;
                }
                return _vEM_EmailInvitationMailConfigurations;
            }
            set
            {
                // Moves the handler from the old collection to the new one. Only a FixupCollection
                // gets the handler, and items already in an assigned collection raise no event, so
                // their back references are left as they are.
                if (!ReferenceEquals(_vEM_EmailInvitationMailConfigurations, value))
                {
                    var previousValue = _vEM_EmailInvitationMailConfigurations as FixupCollection<EmailInvitationMailConfiguration>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVEM_EmailInvitationMailConfigurations;
                    }
                    _vEM_EmailInvitationMailConfigurations = value;
                    var newValue = value as FixupCollection<EmailInvitationMailConfiguration>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVEM_EmailInvitationMailConfigurations;
                    }
                }
            }
        }
        private ICollection<EmailInvitationMailConfiguration> _vEM_EmailInvitationMailConfigurations;
    
        public virtual Client Client
        {
            get
            {
                return _client;
            }
            set
            {
                if (!ReferenceEquals(_client, value))
                {
                    var previousValue = _client;
                    _client = value;
                    FixupClient(previousValue);
                }
            }
        }
        private Client _client;

        #endregion

        #region Association Fixup
    
        private void FixupClient(Client previousValue)
        {
            // Leaves the old client's collection first, then joins the new one once, since the
            // Contains check blocks duplicates.
            if (previousValue != null && previousValue.VEM_IncomingMailConfiguration.Contains(this))
            {
                previousValue.VEM_IncomingMailConfiguration.Remove(this);
            }
    
            if (Client != null)
            {
                if (!Client.VEM_IncomingMailConfiguration.Contains(this))
                {
                    Client.VEM_IncomingMailConfiguration.Add(this);
                }
                // Copies the client's Id into the key; with a matching Id, the ClientId setter
                // keeps Client as set.
                if (ClientId != Client.Id)
                {
                    ClientId = Client.Id;
                }
            }
        }
    
        private void FixupVEM_EmailInvitationMailConfigurations(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Each added item is pointed back at this object. Its setter adds it here only if
            // missing and sets its EmailClientId to this Id, for example 12.
            if (e.NewItems != null)
            {
                foreach (EmailInvitationMailConfiguration item in e.NewItems)
                {
                    item.VEM_IncomingMailConfiguration = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (EmailInvitationMailConfiguration item in e.OldItems)
                {
                    // Clears only items that still point here. An item moved to another
                    // configuration through its own property is removed from this collection after
                    // it already points elsewhere, and that new link must stay.
                    if (ReferenceEquals(item.VEM_IncomingMailConfiguration, this))
                    {
                        item.VEM_IncomingMailConfiguration = null;
                    }
                }
            }
        }

        #endregion
    
        /// <summary>
        /// Not a data member, so the plain text is never serialized. Every read calls
        /// Encrypter.Decrypt again, and every write replaces EncryptedPassword.
        /// </summary>
        public string Password 
        { 
            get
            {
                return Encrypter.Decrypt(EncryptedPassword);
            }
            set
            {
		        EncryptedPassword = Encrypter.Encrypt(value);
            }
        }

        /// <summary>
        /// Retrieve the Host name of the email server sent via the DNS
        /// </summary>
        /// <returns>The Host name | empty</returns>
        public string GetEmailServerHost() 
        {
            // A null or empty address returns an empty string without a lookup. Otherwise
            // Dns.GetHostEntry resolves the name, or reverse-resolves an IP address, and blocks
            // until DNS answers or fails.
            if (!string.IsNullOrEmpty(ServerAddress))
            {
                try
                {
                    return Dns.GetHostEntry(ServerAddress).HostName;
                }
                catch (Exception)
                {
                }
            }
            // Any lookup failure, such as an unknown host, is caught and ends here, so callers
            // must test for an empty string rather than catch an exception.
            return string.Empty;
        }
    }
}
