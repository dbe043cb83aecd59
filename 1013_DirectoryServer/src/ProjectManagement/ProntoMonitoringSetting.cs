/*
 * Monitoring deployment settings that expose two page keys. MaxAgents is an integer with fallback
 * 998, and ValidationCode is a string with fallback "". Both read and write by key name through
 * the base class setting helpers.
 */
using System;

using Vx_Common;
using System.Collections.Generic;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class ProntoMonitoringSetting : ProjectDeploymentSettings
    {
        private List<uint> ProjectsToMonitorId;

        #region Constructor
        public ProntoMonitoringSetting(SortedListEx _pageProperties)
            : base(_pageProperties)
		{
		}

        /// <summary>
        /// Passes no page properties to the base.
        /// </summary>
        public ProntoMonitoringSetting()
        {

        }
        #endregion

        #region Properties

        /// <summary>
        /// Max of active agents for Pronto Monitoring
        /// </summary>
        public int MaxAgents
        {
            get { return GetSettingValueInt("MaxAgents", 998); }
            set { SetSettingValueInt("MaxAgents", value); }
        }

        /// <summary>
        /// Security ValidationCode use to connect to Pronto Monitoring 
        /// </summary>
        public string ValidationCode
        {
            get { return GetSettingValueString("ValidationCode", ""); }
            set { SetSettingValueString("ValidationCode", value); }
        }

        #endregion


    }

}
