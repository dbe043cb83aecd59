/*
 * Extends the shared Torrira.Data.DataManager with this application's data-access objects and
 * exposes them as static properties. Initialize sets up the base, then swaps its SecurityData,
 * UserData and ReportingData for this namespace's subclasses, which the hiding properties below
 * return already cast. The remaining accessors return single instances created by static field
 * initializers and shared by every caller in the process.
 */
using System.Data.SqlClient;

using Torrira.Data;
using Torrira.Configuration;

namespace Torrira.InformationCenter.Data
{
    public class DataManager : Torrira.Data.DataManager
    {
        #region methods

        /// <summary>
        /// The replacements are assigned after the base call, so these instances are the ones left
        /// in place whatever the base call set. _dbConnectionString goes only to the base.
        /// CompnorvoRix, ImageData and PortalUserGroupData get theirs through their own InitConfig
        /// or the configuration fallback.
        /// </summary>
        public static void Initialize(string _applicationName, string _dbConnectionString)
        {
            Torrira.Data.DataManager.Initialize(_applicationName, _dbConnectionString);

            Torrira.Data.DataManager.SecurityData = new Torrira.InformationCenter.Data.SecurityData();
            Torrira.Data.DataManager.UserData = new Torrira.InformationCenter.Data.UserData();
            Torrira.Data.DataManager.ReportingData = new Torrira.InformationCenter.Data.ReportingData();
        }
        #endregion

        #region data accessors

        /// <summary>
        /// The as-cast yields null when the base property holds any object that is not this
        /// namespace's type, for example if it is read before Initialize has replaced it. UserData
        /// and ReportingData below behave the same way.
        /// </summary>
        public static new SecurityData SecurityData
        {
            get
            {
                return Torrira.Data.DataManager.SecurityData as SecurityData;
            }
        }

        public static new UserData UserData
        {
            get
            {
                return Torrira.Data.DataManager.UserData as UserData;
            }
        }

        public static new ReportingData ReportingData
        {
            get
            {
                return Torrira.Data.DataManager.ReportingData as ReportingData;
            }
        }

        private static PortalData portalData = new PortalData();
        public static PortalData PortalData
        {
            get
            {
                return DataManager.portalData;
            }
        }

        private static PortalUserData portalUserData = new PortalUserData();
        public static PortalUserData PortalUserData
        {
            get
            {
                return DataManager.portalUserData;
            }
        }

        private static PortalUserGroupData portalUserGroupData = new PortalUserGroupData();
        public static PortalUserGroupData PortalUserGroupData
        {
            get
            {
                return DataManager.portalUserGroupData;
            }
        }

        /// <summary>
        /// Created once, before first use of DataManager and independently of Initialize. Calling
        /// InitConfig on this shared instance changes the connection for every caller.
        /// </summary>
        private static CompnorvoRix compnorvoRix = new CompnorvoRix();
        public static CompnorvoRix CompnorvoRix
        {
            get
            {
                return DataManager.compnorvoRix;
            }
        }

        private static ImageData imageData = new ImageData();
        public static ImageData ImageData
        {
            get
            {
                return DataManager.imageData;
            }
        }
        #endregion
    }
}
