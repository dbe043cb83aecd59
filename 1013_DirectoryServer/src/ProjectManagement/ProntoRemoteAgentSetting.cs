/*
 * Remote agent settings. ValidationCode and AccessPhoneNumber are stored page keys with "" as the
 * fallback. ConnectMessage and DisconnectMessage return fixed text and have no setter, so they
 * never read or change the page.
 */
using System;

using Vx_Common;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    /// <summary>
    /// The RemoteAgent module settings.
    /// </summary>
    [Serializable]
    public class ProntoRemoteAgentSetting : ProjectDeploymentSettings
    {
        #region Constructor
        public ProntoRemoteAgentSetting(SortedListEx _pageProperties)
            : base(_pageProperties)
		{
		}

        public ProntoRemoteAgentSetting()
        {

        }
        #endregion

        #region Properties
        public string ValidationCode
        {
            get { return GetSettingValueString("ValidationCode", ""); }
            set { SetSettingValueString("ValidationCode", value); }
        }

        public string AccessPhoneNumber
        {
            get { return GetSettingValueString("AccessPhoneNumber", ""); }
            set { SetSettingValueString("AccessPhoneNumber", value); }
        }

        public string ConnectMessage
        {
            // Fixed text that no stored setting can change. The outbound settings class reads its
            // connection message from the "ConnectMessage" key instead.
            get { return "Don't hang up to stay connected!"; }
        }

        public string DisconnectMessage
        {
            get { return "You can now release the line!"; }
        }
        #endregion
    }

}
