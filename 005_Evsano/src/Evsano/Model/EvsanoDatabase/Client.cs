/*
 * Defines the data-contract entity for a client: its login, password and MFA settings, three
 * database-server links, and five child collections of logins and mail/SMS configurations. Each
 * server link pairs an integer id with a DatabaseServer reference, and the setters keep the two in
 * step. Setting the reference copies its Id into the id property. Setting a different id drops a
 * reference whose Id no longer matches. Each child collection is created lazily with a
 * CollectionChanged handler that points added items' Client at this object and clears it on
 * removed items, so both sides of the link stay consistent.
 */
namespace Evsano.Model.EvsanoDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class Client
    {
        /// <summary>
        /// The serializer reads and writes this field directly, not through OperationDBServerId. A
        /// deserialized value therefore never runs the setter and never clears
        /// OperatingDatabaseServer.
        /// </summary>
        [DataMember]
        private int _operationDBServerId;

        [DataMember]
        private int _reportingDBServerId;

        [DataMember]
        private int _panelDBServerId;

        /// <summary>
        /// Serialized through the field; the MfaActive property below only passes the value
        /// through, with no extra logic.
        /// </summary>
        [DataMember]
        private bool _mfaActive;

        [DataMember]
        public virtual int Id { get; set; }

        [DataMember]
        public virtual string Name { get; set; }

        /// <summary>
        /// Writing the same value does nothing. For a new value, a loaded OperatingDatabaseServer
        /// whose Id differs is dropped first, so the id and the reference never disagree. Example:
        /// with a server of Id 4 attached, setting 9 leaves the reference null and the id 9;
        /// setting 4 keeps both.
        /// </summary>
        public virtual int OperationDBServerId
        {
            get
            {
                return this._operationDBServerId;
            }
            set
            {
                if (this._operationDBServerId != value)
                {
                    // The reference is nulled before the field is written.
                    // FixupOperatingDatabaseServer does nothing for a null reference, so it cannot
                    // write the old id back.
                    if (OperatingDatabaseServer != null && OperatingDatabaseServer.Id != value)
                    {
                        OperatingDatabaseServer = null;
                    }
                    this._operationDBServerId = value;
                }
            }
        }

        /// <summary>
        /// Same rule as OperationDBServerId, paired with ReportingDatabaseServer.
        /// </summary>
        public virtual int ReportingDBServerId
        {
            get
            {
                return this._reportingDBServerId;
            }
            set
            {
                if (this._reportingDBServerId != value)
                {
                    if (ReportingDatabaseServer != null && ReportingDatabaseServer.Id != value)
                    {
                        ReportingDatabaseServer = null;
                    }
                    this._reportingDBServerId = value;
                }
            }
        }

        [DataMember]
        public virtual int PasswordMinimumLength { get; set; }

        [DataMember]
        public virtual bool PasswordMustContainDigitsNLetters { get; set; }

        [DataMember]
        public virtual bool PasswordMustContainUpperNLowerCase { get; set; }

        /// <summary>
        /// Stored encrypted; DatabasePassword decrypts it on demand.
        /// </summary>
        [DataMember]
        public virtual string EncryptedDBPassword { get; set; }

        [DataMember]
        public virtual int CreatedBy { get; set; }

        [DataMember]
        public virtual DateTime CreationDate { get; set; }

        [DataMember]
        public virtual int? LastModifiedBy { get; set; }

        [DataMember]
        public virtual DateTime? LastModificationDate { get; set; }

        [DataMember]
        public virtual string Currency { get; set; }

        [DataMember]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Same rule as OperationDBServerId, but the paired reference is DatabaseServer1,
        /// synchronised by FixupDatabaseServer1.
        /// </summary>
        public virtual int PanelDBServerId
        {
            get
            {
                return this._panelDBServerId;
            }
            set
            {
                if (this._panelDBServerId != value)
                {
                    if (DatabaseServer1 != null && DatabaseServer1.Id != value)
                    {
                        DatabaseServer1 = null;
                    }
                    this._panelDBServerId = value;
                }
            }
        }

        [DataMember]
        public virtual bool CanUsePreviousVersion { get; set; }

        [DataMember]
        public virtual bool UseADAuthentication { get; set; }

        [DataMember]
        public virtual string ADDomain { get; set; }

        [DataMember]
        public virtual bool DisableRespondentIpPersistence { get; set; }

        [DataMember]
        public virtual string SurveyEngineURL { get; set; }

        public virtual bool MfaActive
        {
            get
            {
                return this._mfaActive;
            }
            set
            {
                this._mfaActive = value;
            }
        }

        [DataMember]
        public virtual bool MustChangePasswordOnCreate { get; set; }

        [DataMember]
        public virtual int PasswordLifeLength { get; set; }

        [DataMember]
        public virtual int EnforcePasswordHistory { get; set; }

        [DataMember]
        public virtual int MinimumPasswordAge { get; set; }

        /// <summary>
        /// Nullable, and not checked by HasPasswordPolicies (nor is LockedOutPeriod).
        /// </summary>
        [DataMember]
        public virtual Nullable<int> MaxLoginAttempts { get; set; }

        [DataMember]
        public virtual Nullable<int> LockedOutPeriod { get; set; }

        /// <summary>
        /// Raw byte storage for the mode; ApplicationModeEnum gives the typed view over this same
        /// value.
        /// </summary>
        [DataMember]
        public virtual System.Byte ApplicationMode { get; set; }

        [DataMember]
        public virtual Nullable<int> CommandCenterContextId { get; set; }

        [DataMember]
        public virtual int RecycleBinRetentionInDays { get; set; }

        [DataMember]
        public virtual Nullable<DateTime> CommandCenterSynchronizationDate { get; set; }

        [DataMember]
        public virtual string MarketSightId { get; set; }

        [DataMember]
        public virtual string MarketSightClientId { get; set; }

        [DataMember]
        public virtual string MarketSightClientSecret { get; set; }

        [DataMember]
        public virtual string MarketSightBaseUrl { get; set; }

        [DataMember]
        public virtual System.Guid TorriraCustomerGuid { get; set; }

        [DataMember]
        public virtual Nullable<int> MfaTokenLifespanMinutes { get; set; }

        [DataMember]
        public virtual Nullable<int> MfaOutgoingMailConfigurationId { get; set; }

        [DataMember]
        public virtual string MfaSenderEmailAddress { get; set; }

        [DataMember]
        public virtual string MfaSenderName { get; set; }

        /// <summary>
        /// Assigning the same instance is a no-op. The field is written before the fixup runs, so
        /// the fixup reads the new reference. Assigning null leaves OperationDBServerId at its last
        /// value. This property carries no DataMember, so only the id is serialized.
        /// </summary>
        public virtual DatabaseServer OperatingDatabaseServer
        {
            get
            {
                return this._operatingDatabaseServer;
            }
            set
            {
                if (!ReferenceEquals(this._operatingDatabaseServer, value))
                {
                    var previousValue = this._operatingDatabaseServer;
                    this._operatingDatabaseServer = value;
                    FixupOperatingDatabaseServer(previousValue);
                }
            }
        }
        private Model.EvsanoDatabase.DatabaseServer _operatingDatabaseServer;

        /// <summary>
        /// Same pattern as OperatingDatabaseServer, kept in step with ReportingDBServerId.
        /// </summary>
        public virtual DatabaseServer ReportingDatabaseServer
        {
            get
            {
                return this._reportingDatabaseServer;
            }
            set
            {
                if (!ReferenceEquals(this._reportingDatabaseServer, value))
                {
                    var previousValue = this._reportingDatabaseServer;
                    this._reportingDatabaseServer = value;
                    FixupReportingDatabaseServer(previousValue);
                }
            }
        }
        private Model.EvsanoDatabase.DatabaseServer _reportingDatabaseServer;

        /// <summary>
        /// On first read, creates a FixupCollection with FixupUserLogins attached, so the getter
        /// never returns null, even after null is assigned. The setter moves the handler from the
        /// old collection to the new one. Only changes made after assignment are synchronised, so
        /// items already inside an assigned collection keep their current Client. Any ICollection
        /// that is not a FixupCollection gets no handler at all.
        /// </summary>
        public virtual ICollection<UserLogin> UserLogins
        {
            get
            {
                if (this._userLogins == null)
                {
                    var newCollection = new FixupCollection<UserLogin>();
                    newCollection.CollectionChanged += FixupUserLogins;
                    this._userLogins = newCollection;
                }
                return this._userLogins;
            }
            set
            {
                if (!ReferenceEquals(this._userLogins, value))
                {
                    // Detaching from the replaced collection means later edits to it no longer
                    // touch the Client of its items.
                    var previousValue = this._userLogins as FixupCollection<UserLogin>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupUserLogins;
                    }
                    this._userLogins = value;
                    var newValue = value as FixupCollection<UserLogin>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupUserLogins;
                    }
                }
            }
        }
        private ICollection<UserLogin> _userLogins;

        /// <summary>
        /// Same lazy-creation and handler-swapping pattern as UserLogins, for email invitation
        /// configurations.
        /// </summary>
        public virtual ICollection<EmailInvitationMailConfiguration> VEM_EmailInvitationMailConfigurations
        {
            get
            {
                if (this._vEM_EmailInvitationMailConfigurations == null)
                {
                    var newCollection = new FixupCollection<EmailInvitationMailConfiguration>();
                    newCollection.CollectionChanged += FixupVEM_EmailInvitationMailConfigurations;
                    this._vEM_EmailInvitationMailConfigurations = newCollection;
                }
                return this._vEM_EmailInvitationMailConfigurations;
            }
            set
            {
                if (!ReferenceEquals(this._vEM_EmailInvitationMailConfigurations, value))
                {
                    var previousValue = this._vEM_EmailInvitationMailConfigurations as FixupCollection<EmailInvitationMailConfiguration>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVEM_EmailInvitationMailConfigurations;
                    }
                    this._vEM_EmailInvitationMailConfigurations = value;
                    var newValue = value as FixupCollection<EmailInvitationMailConfiguration>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVEM_EmailInvitationMailConfigurations;
                    }
                }
            }
        }
        private ICollection<EmailInvitationMailConfiguration> _vEM_EmailInvitationMailConfigurations;

        /// <summary>
        /// Same pattern as UserLogins, for incoming mail configurations.
        /// </summary>
        public virtual ICollection<IncomingMailConfiguration> VEM_IncomingMailConfiguration
        {
            get
            {
                if (this._vEM_IncomingMailConfiguration == null)
                {
                    var newCollection = new FixupCollection<IncomingMailConfiguration>();
                    newCollection.CollectionChanged += FixupVEM_IncomingMailConfiguration;
                    this._vEM_IncomingMailConfiguration = newCollection;
                }
                return this._vEM_IncomingMailConfiguration;
            }
            set
            {
                if (!ReferenceEquals(this._vEM_IncomingMailConfiguration, value))
                {
                    var previousValue = this._vEM_IncomingMailConfiguration as FixupCollection<IncomingMailConfiguration>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVEM_IncomingMailConfiguration;
                    }
                    this._vEM_IncomingMailConfiguration = value;
                    var newValue = value as FixupCollection<IncomingMailConfiguration>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVEM_IncomingMailConfiguration;
                    }
                }
            }
        }
        /// <summary>
        /// Serialized through the field, so deserialization writes it directly. The property
        /// setter, and its handler wiring, does not run then.
        /// </summary>
        [DataMember]
        private ICollection<IncomingMailConfiguration> _vEM_IncomingMailConfiguration;

        /// <summary>
        /// Same pattern as UserLogins, for outgoing mail configurations; this one is not
        /// serialized.
        /// </summary>
        public virtual ICollection<OutgoingMailConfiguration> VEM_OutgoingMailConfiguration
        {
            get
            {
                if (this._vEM_OutgoingMailConfiguration == null)
                {
                    var newCollection = new FixupCollection<OutgoingMailConfiguration>();
                    newCollection.CollectionChanged += FixupVEM_OutgoingMailConfiguration;
                    this._vEM_OutgoingMailConfiguration = newCollection;
                }
                return this._vEM_OutgoingMailConfiguration;
            }
            set
            {
                if (!ReferenceEquals(this._vEM_OutgoingMailConfiguration, value))
                {
                    var previousValue = this._vEM_OutgoingMailConfiguration as FixupCollection<OutgoingMailConfiguration>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupVEM_OutgoingMailConfiguration;
                    }
                    this._vEM_OutgoingMailConfiguration = value;
                    var newValue = value as FixupCollection<OutgoingMailConfiguration>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupVEM_OutgoingMailConfiguration;
                    }
                }
            }
        }
        private ICollection<OutgoingMailConfiguration> _vEM_OutgoingMailConfiguration;

        /// <summary>
        /// The reference paired with PanelDBServerId. Assigning it copies its Id there through
        /// FixupDatabaseServer1.
        /// </summary>
        public virtual DatabaseServer DatabaseServer1
        {
            get
            {
                return this._databaseServer1;
            }
            set
            {
                if (!ReferenceEquals(this._databaseServer1, value))
                {
                    var previousValue = this._databaseServer1;
                    this._databaseServer1 = value;
                    FixupDatabaseServer1(previousValue);
                }
            }
        }
        private Model.EvsanoDatabase.DatabaseServer _databaseServer1;

        /// <summary>
        /// Same pattern as UserLogins, for outgoing SMS configurations. Its field below is
        /// serialized directly.
        /// </summary>
        public virtual ICollection<OutgoingSMSConfiguration> OutgoingSMSConfigurations
        {
            get
            {
                if (this._outgoingSMSConfigurations == null)
                {
                    var newCollection = new FixupCollection<OutgoingSMSConfiguration>();
                    newCollection.CollectionChanged += FixupOutgoingSMSConfigurations;
                    this._outgoingSMSConfigurations = newCollection;
                }
                return this._outgoingSMSConfigurations;
            }
            set
            {
                if (!ReferenceEquals(this._outgoingSMSConfigurations, value))
                {
                    var previousValue = this._outgoingSMSConfigurations as FixupCollection<OutgoingSMSConfiguration>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupOutgoingSMSConfigurations;
                    }
                    this._outgoingSMSConfigurations = value;
                    var newValue = value as FixupCollection<OutgoingSMSConfiguration>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupOutgoingSMSConfigurations;
                    }
                }
            }
        }
        [DataMember]
        private ICollection<OutgoingSMSConfiguration> _outgoingSMSConfigurations;

        /// <summary>
        /// Copies the new server's Id through the OperationDBServerId setter. That setter sees a
        /// matching Id and keeps the reference. Example: assigning a server with Id 12 while the id
        /// is 3 leaves both at 12. A null reference leaves the id alone.
        /// </summary>
        private void FixupOperatingDatabaseServer(DatabaseServer previousValue)
        {
            if (this.OperatingDatabaseServer != null)
            {
                if (this.OperationDBServerId != this.OperatingDatabaseServer.Id)
                {
                    this.OperationDBServerId = this.OperatingDatabaseServer.Id;
                }
            }
        }

        /// <summary>
        /// Same as FixupOperatingDatabaseServer, for the reporting pair.
        /// </summary>
        private void FixupReportingDatabaseServer(DatabaseServer previousValue)
        {
            if (this.ReportingDatabaseServer != null)
            {
                if (this.ReportingDBServerId != this.ReportingDatabaseServer.Id)
                {
                    this.ReportingDBServerId = this.ReportingDatabaseServer.Id;
                }
            }
        }

        /// <summary>
        /// Same as FixupOperatingDatabaseServer, writing DatabaseServer1's Id into PanelDBServerId.
        /// </summary>
        private void FixupDatabaseServer1(DatabaseServer previousValue)
        {
            if (this.DatabaseServer1 != null)
            {
                if (this.PanelDBServerId != this.DatabaseServer1.Id)
                {
                    this.PanelDBServerId = this.DatabaseServer1.Id;
                }
            }
        }

        /// <summary>
        /// Added logins get this client as their Client. Removed logins are cleared only while they
        /// still point here, so a login already assigned to another client keeps that owner. An
        /// event carrying both lists, such as a replacement, processes additions first and removals
        /// second.
        /// </summary>
        private void FixupUserLogins(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (UserLogin item in e.NewItems)
                {
                    item.Client = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (UserLogin item in e.OldItems)
                {
                    if (ReferenceEquals(item.Client, this))
                    {
                        item.Client = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same add/remove rule as FixupUserLogins, for email invitation configurations.
        /// </summary>
        private void FixupVEM_EmailInvitationMailConfigurations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (EmailInvitationMailConfiguration item in e.NewItems)
                {
                    item.Client = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (EmailInvitationMailConfiguration item in e.OldItems)
                {
                    if (ReferenceEquals(item.Client, this))
                    {
                        item.Client = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same add/remove rule as FixupUserLogins, for incoming mail configurations.
        /// </summary>
        private void FixupVEM_IncomingMailConfiguration(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (IncomingMailConfiguration item in e.NewItems)
                {
                    item.Client = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (IncomingMailConfiguration item in e.OldItems)
                {
                    if (ReferenceEquals(item.Client, this))
                    {
                        item.Client = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same add/remove rule as FixupUserLogins, for outgoing mail configurations.
        /// </summary>
        private void FixupVEM_OutgoingMailConfiguration(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (OutgoingMailConfiguration item in e.NewItems)
                {
                    item.Client = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (OutgoingMailConfiguration item in e.OldItems)
                {
                    if (ReferenceEquals(item.Client, this))
                    {
                        item.Client = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same add/remove rule as FixupUserLogins, for outgoing SMS configurations.
        /// </summary>
        private void FixupOutgoingSMSConfigurations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (OutgoingSMSConfiguration item in e.NewItems)
                {
                    item.Client = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (OutgoingSMSConfiguration item in e.OldItems)
                {
                    if (ReferenceEquals(item.Client, this))
                    {
                        item.Client = null;
                    }
                }
            }
        }

        /// <summary>
        /// Explicit casts both ways, so the stored byte is not checked against the enum's defined
        /// values. Not a DataMember, so it travels only as ApplicationMode.
        /// </summary>
        public Evsano.Framework.ApplicationMode ApplicationModeEnum
        {
            get { return (Framework.ApplicationMode)ApplicationMode; }
            set { ApplicationMode = (Byte)value; }
        }

        private string databasePassword;

        /// <summary>
        /// Decrypts EncryptedDBPassword on the first read and caches the result. If the decrypted
        /// text is null or empty, every later read calls Decrypt again. Once a non-empty value is
        /// cached, changing EncryptedDBPassword does not change what this returns. The property has
        /// no DataMember, so it is not serialized.
        /// </summary>
        public string DatabasePassword
        {
            get
            {
                if (string.IsNullOrEmpty(databasePassword))
                {
                    databasePassword = Torrira.Util.Encrypter.Decrypt(EncryptedDBPassword);
                }
                return databasePassword;
            }
        }

        /// <summary>
        /// True when any of the seven password settings is active. Example: every flag false and
        /// every count zero except MinimumPasswordAge = 1 gives true; all zero and false gives
        /// false.
        /// </summary>
        public bool HasPasswordPolicies
        {
            get { return PasswordMinimumLength > 0 || PasswordMustContainDigitsNLetters || PasswordMustContainUpperNLowerCase || MustChangePasswordOnCreate || PasswordLifeLength > 0 || EnforcePasswordHistory > 0 || MinimumPasswordAge > 0; }
        }
    }
}
