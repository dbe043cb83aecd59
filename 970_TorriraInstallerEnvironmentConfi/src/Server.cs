/*
 * Describes one server as plain get/set properties with no validation or logic. It also owns
 * RoleList, a map from string keys to Role objects that this class never fills or checks.
 */
using System;
using System.Collections.Generic;

namespace Torrira.Installer.EnvironmentConfig
{
    /// <summary>
    /// Model for server
    /// </summary>
    public class Server
    {

        /// <summary>
        /// Starts at -1, like Role.Id, until assigned.
        /// </summary>
        private int id = -1;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Not generated here: it holds Guid.Empty until a value is assigned.
        /// </summary>
        private Guid serverGuid;
        public Guid ServerGuid
        {
            get
            {
                return serverGuid;
            }
            set
            {
                serverGuid = value;
            }
        }

        private string serverAddress = "";
        public string ServerAddress
        {
            get
            {
                return serverAddress;
            }
            set
            {
                serverAddress = value;
            }
        }
        /// <summary>
        /// Starts as an empty string; the setter accepts any string, including null.
        /// </summary>
        private string req = "";
        public string Req
        {
            get
            {
                return req;
            }
            set
            {
                req = value;
            }
        }

        private bool forceInstall = false;
        public bool ForceInstall
        {
            get
            {
                return forceInstall;
            }
            set
            {
                forceInstall = value;
            }
        }

        private bool forceUninstall = false;
        public bool ForceUninstall
        {
            get
            {
                return forceUninstall;
            }
            set
            {
                forceUninstall = value;
            }
        }

        /// <summary>
        /// Free-form text, separate from the InstallState of each Role in RoleList; starts empty.
        /// </summary>
        private string installState = "";
        public string InstallState
        {
            get
            {
                return installState;
            }
            set
            {
                installState = value;
            }
        }

        /// <summary>
        /// Starts as an empty dictionary so roles can be added to a new Server right away. Keys use
        /// the default string comparer, so they are case-sensitive. Add throws on a duplicate key,
        /// while the indexer overwrites the existing Role.
        /// </summary>
        private Dictionary<string, Role> roleList = new Dictionary<string, Role>();
        public Dictionary<string, Role> RoleList
        {
            get
            {
                return roleList;
            }
            // Replaces the whole map rather than merging into it, and accepts null.
            set
            {
                roleList = value;
            }
        }
    }
}
