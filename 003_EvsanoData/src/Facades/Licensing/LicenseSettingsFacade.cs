using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.Data.DataGrid;
using Evsano.Data.Licensing;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torrira.Diagnostic;
using Torrira.Util;
using IUnitOfWork = Evsano.Model.Client.IUnitOfWork;
using License = Evsano.Model.ClientDatabase.License;
using DateTime = System.DateTime;

namespace Evsano.Data.Facades.Licensing
{
    public class LicenseSettingsFacade : DataContextFacade
    {
        private ILicenseFacade licenseFacade;

        public LicenseSettingsFacade( DataContext context, IUnitOfWork unitOfWork ) : base( context, unitOfWork )
        {
            licenseFacade = Context.License;
        }

        #region License counters

        public IEnumerable<LicenseCounter> GetLicenseCounters()
        {
            List<LicenseCounter> licenseCounters = new List<LicenseCounter>();

            // Any failure while reading counters is logged and the counters gathered so far are
            // returned, so the list can be partial or empty.
            try
            {
                foreach( LicenseCounterType counterType in Enum.GetValues( typeof( LicenseCounterType ) ) )
                {
                    // For each license counter, get the maximum value, the used value and the remaining value
                    CounterValue maxValue = this.licenseFacade.GetMaxValue( counterType );
                    int usedValue = this.licenseFacade.GetUsedValue( counterType );
                    CounterValue remainingValue = this.licenseFacade.GetRemainingValue( counterType );
                    licenseCounters.Add( new LicenseCounter( counterType, maxValue, usedValue, remainingValue ) );
                }
            }
            catch( Exception e )
            {
                Logger.Error( e );
            }

            return licenseCounters;
        }

        #endregion License counters

        #region License features

        public IEnumerable<LicenseFeature> GetLicenseFeatures()
        {
            List<LicenseFeature> licenseFeatures = new List<LicenseFeature>();

            foreach( FeatureType featureType in Enum.GetValues( typeof( FeatureType ) ) )
            {
                // One entry per FeatureType value, so features the license lacks are listed as off
                // instead of being left out.
                licenseFeatures.Add( new LicenseFeature( featureType, this.licenseFacade.HasFeature( featureType ) ) );
            }

            return licenseFeatures;
        }

        #endregion License features

        #region License methods

        // Get all licenses
        private IQueryable<LicenseDTO> GetLicenses()
        {
            // In SaaS mode only licenses without a request token are listed, otherwise only those
            // with one; user group licenses are always excluded.
            bool isSaas = ConfigManager.ApplicationConfig.IsSaaS;
            // Get all active licenses issued for the entire client (not user group licenses)
            return UnitOfWork.Licenses
                .Where( l => !l.UserGroupId.HasValue && ( isSaas ? l.RequestToken == null : l.RequestToken != null ) )
                .OrderByDescending( l => l.Active )
                .ThenByDescending( l => l.InstallationDate )
                .Select( l => new LicenseDTO()
                {
                    Id = l.Id,
                    IssueDate = l.IssueDate,
                    InstallationDate = l.InstallationDate,
                    Expiration = l.ExpirationDate,
                    Active = l.Active
                } );
        }

        public DataTableResultDTO GetLicenses( DataTableParamsDTO tableParams, bool? activeOnly = null )
        {
            // Get all active licenses issued for the entire client (not user group licenses)
            var licenses = GetLicenses();

            // An explicit activeOnly argument takes precedence over the "active" quick filter from
            // the table parameters; a null result from both leaves the list unfiltered.
            activeOnly ??= DataTableHelper.GetQuickFilterParam<bool?>( tableParams, "active" );

            if( activeOnly.HasValue ) licenses = licenses.Where( l => l.Active == activeOnly.Value );

            // Sorting and filtering are done client side, so the query above keeps the
            // active-first, newest-installation order.
            return DataTableHelper.GetDataTableResult( tableParams, licenses, clientSideFilteringAndSorting: true );
        }

        public License GetLicense( int licenseId )
        {
            // If no license was found, null will be returned
            return UnitOfWork.Licenses.Where( o => o.Id == licenseId ).FirstOrDefault();
        }

        public IEnumerable<License> GetLicensesByToken( string token )
        {
            // A null token matches licenses that have no request token.
            return UnitOfWork.Licenses.Where( o => o.RequestToken == token ).ToArray();
        }

        public virtual IEnumerable<Limit> GetLimits()
        {
            return UnitOfWork.Limits.Select( l => l ).ToArray();
        }

        /// <summary>
        /// Create new license with counters and feature set
        /// </summary>
        /// <returns>License id</returns>
        public int CreateLicense( DateTime expirationDate, IDictionary<LicenseCounterType, CounterValue> counters, IEnumerable<FeatureType> enabledFeatures, bool deactivateExisting,
                                                                                                                                                int? userGroupId = null, string token = null )
        {
            // Ensure if the feature being enabled is the panel integration then check if the panel client
            // database has been initialized or not - if it has not then initialize it.
            if( enabledFeatures != null && enabledFeatures.Contains( FeatureType.PANEL_INTEGRATION ) )
            {
                // The panel client database is prepared before any license rows are saved, even
                // when the license later turns out empty and is not installed.
                DataContext.System.CreatePanelClientDatabase( this.ClientId );
            }

            int licenseId = 0;
            // A license created with a token starts inactive, and one created without a token
            // starts active.
            License license = new License()
            {
                Active = token == null,
                InstallationDate = DateTime.UtcNow,
                IssueDate = DateTime.UtcNow,
                ExpirationDate = expirationDate,
                UserGroupId = userGroupId,
                RequestToken = token
            };

            if( counters != null && counters.Count > 0 )
            {
                foreach( LicenseCounterType counterType in counters.Keys )
                {
                    Counter counter = this.CreateLicenseCounter( counterType, counters[counterType] );
                    license.Counters.Add( counter );
                }
            }

            if( enabledFeatures != null && enabledFeatures.Count() > 0 )
            {
                foreach( FeatureType feature in enabledFeatures )
                {
                    license.Features.Add( new Feature()
                    {
                        FeatureType = (byte)feature,
                        IsEnabled = true
                    } );
                }
            }

            // Install license if there are any counters, features or a token in the license
            if( license.Counters.Count > 0 || license.Features.Count > 0 || !String.IsNullOrEmpty( token ) )
            {
                // Deactivate existing active licenses if requested
                if( deactivateExisting )
                {
                    // Every active license is switched off, user group licenses included, before
                    // the new one is added, and both changes are saved together.
                    foreach( License l in this.UnitOfWork.Licenses.Where( l => l.Active ) )
                    {
                        l.Active = false;
                    }
                }

                this.UnitOfWork.Licenses.Add( license );
                this.SaveChanges();

                licenseId = license.Id;
            }

            return licenseId;
        }

        /// <summary>
        /// Build counter database object
        /// </summary>

        private Counter CreateLicenseCounter( LicenseCounterType counterType, CounterValue counterValue )
        {
            return this.CreateLicenseCounter( counterType, counterValue.Value, counterValue.IsUnlimited );
        }

        private Counter CreateLicenseCounter( LicenseCounterType counterType, int maxValue, bool unlimited, string encryptedJson = null )
        {
            // Build counter
            Counter counter = new Counter();
            counter.CounterType = (int)counterType;
            counter.IsUnlimited = unlimited;
            // An unlimited counter leaves MaxValue and RemainingValue unset, so only the
            // IsUnlimited flag carries its meaning.
            if( !unlimited )
            {
                counter.MaxValue = maxValue;
                counter.RemainingValue = maxValue;
            }
            if( encryptedJson != null )
            {
                // Only counters built from installed license data carry encrypted JSON; counters
                // from CreateLicense pass no data and leave Data empty.
                counter.Data = Encrypter.Encrypt( encryptedJson, ClientLicenseKeys.ENCRYPTION_KEY, ClientLicenseKeys.ENCRYPTION_VECTOR );
            }
            return counter;
        }

        /// <summary>
        /// Rebuild license from client license database information
        /// </summary>
        /// <param name="license">License object to extract core data from</param>
        public void InstallLicense( License license, IEnumerable<LicenseCounterDTO> counters, IEnumerable<LicenseFeatureDTO> features, bool invalidateExisting )
        {
            // Enabling panel integration needs the panel client database, so it is created before
            // the license is built; this also runs when nothing ends up being installed.
            if( features != null )
            {
                var panelClientFlag = features.Any( x => x.Type == FeatureType.PANEL_INTEGRATION );

                if( panelClientFlag )
                {
                    // if the license contains panel client flag then check if the panel client
                    // database has been initialized or not - if it has not then initialize it.
                    DataContext.System.CreatePanelClientDatabase( this.ClientId );
                }
            }

            // Build counters
            if( counters != null && counters.Count() > 0 )
            {
                foreach( LicenseCounterDTO counter in counters )
                {
                    // Installed counters take max 0 and limited; their real values travel only in
                    // the encrypted Data, which holds the DTO serialized as JSON.
                    Counter lc = this.CreateLicenseCounter( counter.Type, 0, false, JsonConvert.SerializeObject( counter ) );
                    license.Counters.Add( lc );
                }
            }

            // Build feature set
            if( features != null && features.Count() > 0 )
            {
                foreach( LicenseFeatureDTO feature in features )
                {
                    // Each feature is stored disabled, and its full DTO is kept encrypted in Data.
                    string json = JsonConvert.SerializeObject( feature );
                    // Feature is added in deactivated state
                    Feature lf = new Feature()
                    {
                        FeatureType = (byte)feature.Type,
                        IsEnabled = false,
                        Data = Encrypter.Encrypt( json, ClientLicenseKeys.ENCRYPTION_KEY, ClientLicenseKeys.ENCRYPTION_VECTOR )
                    };
                    license.Features.Add( lf );
                }
            }

            // Install license if there are any counters or features in the license
            if( license.Counters.Count > 0 || license.Features.Count > 0 )
            {
                if( invalidateExisting )
                {
                    // First deactivate any licenses that are still active to avoid
                    // problems with the license that's being installed
                    foreach( License l in this.UnitOfWork.Licenses.Where( l => l.Active ) )
                    {
                        l.Active = false;
                    }
                }

                // Update the estimated expiration date to match the counter definition
                license.ExpirationDate = license.Counters.Count > 0 ? counters.First().Expiration :
                                                                      features.First().Expiration;

                // Activate the license we are installing
                license.Active = true;

                // The license passed in is not added to the Licenses set here, so it is saved only
                // if the caller already attached it to the context.
                this.SaveChanges();
            }
        }

        public void DeactivateLicense( int id, int userId )
        {
            License license = this.UnitOfWork.Licenses.FirstOrDefault( o => o.Id == id );
            if( license != null )
            {
                license.Active = false;

                // An unknown id is ignored without error; userId is not used here.
                SaveChanges();
            }
        }

        // Update any custom license limits
        public void UpdateLicenseLimits( IDictionary<LicenseCounterType, CounterValue> counters )
        {
            // Update license counter custom limits
            if( counters != null && counters.Count > 0 )
            {
                foreach( LicenseCounterType counterType in counters.Keys )
                {
                    // At most one Limit row per counter type is kept up to date; a missing row is
                    // created and then filled in below.
                    Limit limit = this.UnitOfWork.Limits.FirstOrDefault( l => l.CounterType == (int)counterType );

                    if( limit == null )
                    {
                        // Counter limit entry does not exist, create one now
                        limit = new Limit()
                        {
                            CounterTypeEnum = counterType
                        };

                        this.UnitOfWork.Limits.Add( limit );
                    }

                    // Update counter limit
                    CounterValue counter = counters[counterType];
                    // Both Value and IsUnlimited are overwritten, so the caller must send the full
                    // CounterValue even for an unlimited limit.
                    limit.Value = counter.Value;
                    limit.IsUnlimited = counter.IsUnlimited;
                }

                // Save changes
                this.SaveChanges();
            }
        }

        #endregion License methods
    }
}
