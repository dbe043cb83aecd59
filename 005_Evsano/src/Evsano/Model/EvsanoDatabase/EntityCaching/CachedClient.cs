using Evsano.API.Exceptions.SurveyEngine;
using System.Collections.Generic;

namespace Evsano.Model.EvsanoDatabase.EntityCaching
{
    /// <summary>
    /// An object cached from a <see cref="Client"/> entity.
    /// </summary>
    public class CachedClient : Client
    {
        /// <summary>
        /// Holds a cached instance of the operating <see cref="DatabaseServer"/> against which this client operates.
        /// </summary>
        private CachedDatabaseServer operatingDatabaseServer = null;

        /// <summary>
        /// Holds a cached instance of the reporting <see cref="DatabaseServer"/> against which this client operates.
        /// </summary>
        private CachedDatabaseServer reportingDatabaseServer = null;

        /// <summary>
        /// Constructs a new instance of <see cref="CachedClient"/> object from a <see cref="Client"/> entity.
        /// </summary>
        /// <param name="clientToCache">The client entity to be cached.</param>
        public CachedClient(Client clientToCache)
        {
            #region Cached Attributes

            // Every scalar is copied once at construction. Later changes to the source entity are
            // not seen by this cached copy.
            this.Id = clientToCache.Id;
            this.Name = clientToCache.Name;
            // These three ids are assigned through the overrides below, which are plain
            // auto-properties, so no entity fixup runs.
            this.OperationDBServerId = clientToCache.OperationDBServerId;
            this.ReportingDBServerId = clientToCache.ReportingDBServerId;
            this.PasswordMinimumLength = clientToCache.PasswordMinimumLength;
            this.PasswordMustContainDigitsNLetters = clientToCache.PasswordMustContainDigitsNLetters;
            this.PasswordMustContainUpperNLowerCase = clientToCache.PasswordMustContainUpperNLowerCase;
            this.PasswordLifeLength = clientToCache.PasswordLifeLength;
            this.EnforcePasswordHistory = clientToCache.EnforcePasswordHistory;
            this.MinimumPasswordAge = clientToCache.MinimumPasswordAge;
            this.MaxLoginAttempts = clientToCache.MaxLoginAttempts;
            this.LockedOutPeriod = clientToCache.LockedOutPeriod;
            this.MustChangePasswordOnCreate = clientToCache.MustChangePasswordOnCreate;
            this.EncryptedDBPassword = clientToCache.EncryptedDBPassword;
            this.DisableRespondentIpPersistence = clientToCache.DisableRespondentIpPersistence;
            this.SurveyEngineURL = clientToCache.SurveyEngineURL;
            this.Currency = clientToCache.Currency;
            this.Active = clientToCache.Active;
            this.CanUsePreviousVersion = clientToCache.CanUsePreviousVersion;
            this.PanelDBServerId = clientToCache.PanelDBServerId;
            this.CreatedBy = clientToCache.CreatedBy;
            this.CreationDate = clientToCache.CreationDate;
            this.LastModifiedBy = clientToCache.LastModifiedBy;
            this.LastModificationDate = clientToCache.LastModificationDate;
            this.UseADAuthentication = clientToCache.UseADAuthentication;
            this.ADDomain = clientToCache.ADDomain;
            this.ApplicationMode = clientToCache.ApplicationMode;
            this.CommandCenterContextId = clientToCache.CommandCenterContextId;
            this.CommandCenterSynchronizationDate = clientToCache.CommandCenterSynchronizationDate;
            this.RecycleBinRetentionInDays = clientToCache.RecycleBinRetentionInDays;
            this.MarketSightId = clientToCache.MarketSightId;
            this.MarketSightClientId = clientToCache.MarketSightClientId;
            this.MarketSightClientSecret = clientToCache.MarketSightClientSecret;
            this.MarketSightBaseUrl = clientToCache.MarketSightBaseUrl;
            this.TorriraCustomerGuid = clientToCache.TorriraCustomerGuid;
            this.MfaActive = clientToCache.MfaActive;
            this.MfaTokenLifespanMinutes = clientToCache.MfaTokenLifespanMinutes;
            this.MfaOutgoingMailConfigurationId = clientToCache.MfaOutgoingMailConfigurationId;
            this.MfaSenderEmailAddress = clientToCache.MfaSenderEmailAddress;
            this.MfaSenderName = clientToCache.MfaSenderName;

            #endregion

            // OperatingDatabaseServer is dereferenced without a null check, so the source must
            // have it loaded. A missing server throws here, while a missing reporting server is
            // cached as null.
            this.operatingDatabaseServer = new CachedDatabaseServer(clientToCache.OperatingDatabaseServer);
            this.reportingDatabaseServer = clientToCache.ReportingDatabaseServer == null ? null : new CachedDatabaseServer(clientToCache.ReportingDatabaseServer);
        }

        /// <summary>
        /// Gets the ID of the SQL Server 2005 or higher database server against which this client operates.
        /// </summary>
        public override int OperationDBServerId { get; set; }

        /// <summary>
        /// Gets the Database server's Id for this transaction.
        /// </summary>
        public override int ReportingDBServerId { get; set; }

        /// <summary>
        /// Gets the ID of the SQL Server 2005 or higher database server that hosts the panel database against which this client operates.
        /// </summary>
        public override int PanelDBServerId { get; set; }

        /// <summary>
        /// Gets the operating <see cref="DatabaseServer"/> against which this client operates.
        /// </summary>
        public override DatabaseServer OperatingDatabaseServer
        {
            get { return this.operatingDatabaseServer; }
            // The cached server objects are fixed at construction, so any write throws rather than
            // being silently ignored.
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        /// <summary>
        /// Gets the reporting <see cref="DatabaseServer"/> against which this client operates.
        /// </summary>
        public override DatabaseServer ReportingDatabaseServer
        {
            get { return this.reportingDatabaseServer; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        /// <summary>
        /// Gets the Login Users for this client.
        /// </summary>
        public override ICollection<UserLogin> UserLogins
        {
            // Collections are not cached. Even reading them throws, so callers that need them must
            // load the real Client entity.
            get { throw new PropertyNotCachedException("CachedClient.UserLogin"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        /// <summary>
        /// Gets the email invitation <see cref="EmailInvitationMailConfiguration"/> for this client.
        /// </summary>
        public override ICollection<EmailInvitationMailConfiguration> VEM_EmailInvitationMailConfigurations
        {
            get { throw new PropertyNotCachedException("CachedClient.VEM_EmailInvitationMailConfigurations"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        /// <summary>
        /// Gets the incoming emails <see cref="IncomingMailConfiguration"/> for this client.
        /// </summary>
        public override ICollection<IncomingMailConfiguration> VEM_IncomingMailConfiguration
        {
            get { throw new PropertyNotCachedException("CachedClient.VEM_IncomingMailConfiguration");}
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        /// <summary>
        /// Gets the outgoing emails <see cref="OutgoingMailConfiguration"/> for this client.
        /// </summary>
        public override ICollection<OutgoingMailConfiguration> VEM_OutgoingMailConfiguration
        {
            get { throw new PropertyNotCachedException("CachedClient.VEM_OutgoingMailConfiguration"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        /// <summary>
        /// Gets the reporting <see cref="DatabaseServer"/> against which this client operates.
        /// </summary>
        public override DatabaseServer DatabaseServer1
        {
            // Not cached; use ReportingDatabaseServer, which is populated, instead of this member.
            get { throw new PropertyNotCachedException("CachedClient.DatabaseServer1"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
    }
}
