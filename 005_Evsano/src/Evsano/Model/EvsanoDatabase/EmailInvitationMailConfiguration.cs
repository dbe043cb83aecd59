/*
 * Holds one email-invitation row and keeps its two optional foreign keys, EmailClientId and
 * ClientId, in step with the matching navigation references and with the reverse collections on
 * IncomingMailConfiguration and Client. Setting a navigation property runs a Fixup method. That
 * method moves this object from the old parent's collection to the new one and copies the new
 * parent's Id into the key. Setting a key clears any navigation reference whose Id no longer
 * matches. The shared _settingFK flag marks that a key setter is running, so the fixup it triggers
 * does not write null back into the key being set.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace Evsano.Model.EvsanoDatabase
{
    /// <summary>
    /// IsReference makes the data contract serializer write repeated references to the same object
    /// once and restore them as a single object.
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable()]
    public class EmailInvitationMailConfiguration
    {
        #region Primitive Properties
    
        /// <summary>
        /// The key backing fields, not the properties, carry DataMember, so deserialization writes
        /// them directly and skips the setters' navigation clearing.
        /// </summary>
        [DataMember]
        private Nullable<int> _emailClientId;
        [DataMember]
        private Nullable<int> _clientId;

        public virtual Nullable<int> EmailClientId
        {
            get { return _emailClientId; }
            set
            {
                try
                {
                    // The flag stays raised for the whole setter. If dropping the navigation below
                    // runs FixupVEM_IncomingMailConfiguration, its else branch sees the flag and
                    // does not reset the key to null. Example: the key is 3 with a parent whose Id
                    // is 3, and it is set to 5. The parent is dropped, this object leaves the
                    // parent's collection, and the key ends as 5.
                    _settingFK = true;
                    if (_emailClientId != value)
                    {
                        if (VEM_IncomingMailConfiguration != null && VEM_IncomingMailConfiguration.Id != value)
                        {
                            VEM_IncomingMailConfiguration = null;
                        }
                        _emailClientId = value;
                    }
                }
                finally
                {
                    // Reset in finally so an exception thrown during the fixup cannot leave the
                    // flag raised, which would stop a later clearing of the reference from nulling
                    // the key.
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        public virtual int EmailInvitationId
        {
            get;
            set;
        }
    
        [DataMember]
        public virtual string InvitationName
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

        /// <summary>
        /// Follows the same rule as EmailClientId: a Client whose Id differs from the new key is
        /// detached first, and the flag keeps FixupClient from clearing the key during that step.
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
                    _settingFK = false;
                }
            }
        }
    
        [DataMember]
        public virtual int ProjectId
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Not a data member, so this reference is not serialized; only the EmailClientId key
        /// travels with the object.
        /// </summary>
        public virtual IncomingMailConfiguration VEM_IncomingMailConfiguration
        {
            get
            {
                return _vEM_IncomingMailConfiguration;
            }
            set
            {
                // Reassigning the same object does nothing, which also ends the back-and-forth
                // calls between this setter and the parent's collection handler.
                if (!ReferenceEquals(_vEM_IncomingMailConfiguration, value))
                {
                    var previousValue = _vEM_IncomingMailConfiguration;
                    _vEM_IncomingMailConfiguration = value;
                    FixupVEM_IncomingMailConfiguration(previousValue);
                }
            }
        }
        private IncomingMailConfiguration _vEM_IncomingMailConfiguration;
    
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
    
        private bool _settingFK = false;
    
        private void FixupVEM_IncomingMailConfiguration(IncomingMailConfiguration previousValue)
        {
            // Removing this object from the old parent's collection raises that parent's change
            // handler. The handler clears this object's reference only if it still points at that
            // parent, which it no longer does here.
            if (previousValue != null && previousValue.VEM_EmailInvitationMailConfigurations.Contains(this))
            {
                previousValue.VEM_EmailInvitationMailConfigurations.Remove(this);
            }
    
            if (VEM_IncomingMailConfiguration != null)
            {
                // The Contains check keeps this object from being added twice. The Add raises the
                // parent's handler, which assigns the same parent back, and that assignment
                // returns at once.
                if (!VEM_IncomingMailConfiguration.VEM_EmailInvitationMailConfigurations.Contains(this))
                {
                    VEM_IncomingMailConfiguration.VEM_EmailInvitationMailConfigurations.Add(this);
                }
                // Copies the parent's Id into the key; for example, a parent with Id 7 makes
                // EmailClientId 7. The key setter then finds the reference already matching and
                // keeps it.
                if (EmailClientId != VEM_IncomingMailConfiguration.Id)
                {
                    EmailClientId = VEM_IncomingMailConfiguration.Id;
                }
            }
            else if (!_settingFK)
            {
                // Only a direct clearing of the reference nulls the key. When a key setter caused
                // the clearing, _settingFK is true and the key being set is kept.
                EmailClientId = null;
            }
        }
    
        /// <summary>
        /// Same steps as FixupVEM_IncomingMailConfiguration, applied to Client, its
        /// VEM_EmailInvitationMailConfigurations collection and ClientId.
        /// </summary>
        private void FixupClient(Client previousValue)
        {
            if (previousValue != null && previousValue.VEM_EmailInvitationMailConfigurations.Contains(this))
            {
                previousValue.VEM_EmailInvitationMailConfigurations.Remove(this);
            }
    
            if (Client != null)
            {
                if (!Client.VEM_EmailInvitationMailConfigurations.Contains(this))
                {
                    Client.VEM_EmailInvitationMailConfigurations.Add(this);
                }
                if (ClientId != Client.Id)
                {
                    ClientId = Client.Id;
                }
            }
            else if (!_settingFK)
            {
                ClientId = null;
            }
        }

        #endregion
    }
}
