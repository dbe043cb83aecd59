/*
 * Exposes general project settings, namely exit URL, user name and password, head, script and body
 * tag text, and session limits, as typed properties over a page property list through
 * ProjectDeploymentSettings. String entries default to empty, and the numeric entries return fixed
 * defaults when their keys are absent.
 */
using System;
using System.Runtime.InteropServices;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    [ComVisible(false)]
    public class CommonSettings : ProjectDeploymentSettings
    {
        #region "Constructors"

        public CommonSettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public CommonSettings()
            : base()
        {
        }

        #endregion

        #region "Properties"

        public String ExitUrl
        {
            get { return GetSettingValueString("EXITURL", ""); }
            set { SetSettingValueString("EXITURL", value); }
        }

        public String Username
        {
            get { return GetSettingValueString("USRNAME", ""); }
            set { SetSettingValueString("USRNAME", value); }
        }

        public String Password
        {
            get { return GetSettingValueString("PASSWORD", ""); }
            set { SetSettingValueString("PASSWORD", value); }
        }

        public String HeadTag
        {
            get { return GetSettingValueString("HEADTAG", ""); }
            set { SetSettingValueString("HEADTAG", value); }
        }

        public String ScriptTag
        {
            get { return GetSettingValueString("SCRIPTTAG", ""); }
            set { SetSettingValueString("SCRIPTTAG", value); }
        }

        public String BodyTag
        {
            get { return GetSettingValueString("BODYTAG", ""); }
            set { SetSettingValueString("BODYTAG", value); }
        }

        /// <summary>
        /// Reads 30 when INACTIVITYLIMIT is absent; the getter does not check that the value is
        /// positive.
        /// </summary>
        public int MinutesBeforeSessionTimeOut
        {
            get { return GetSettingValueInt("INACTIVITYLIMIT", 30); }
            set { SetSettingValueInt("INACTIVITYLIMIT", value); }
        }

        /// <summary>
        /// Reads 9999 when MAXCONNECTION is absent.
        /// </summary>
        public int MaximumConcurrentConnection
        {
            get { return GetSettingValueInt("MAXCONNECTION", 9999); }
            set { SetSettingValueInt("MAXCONNECTION", value); }
        }

        /// <summary>
        /// Uses the same key as CAPISettings.InterviewerProjectId, so the two properties read one
        /// entry when built over the same list.
        /// </summary>
        public int InterviewerProjectId
        {
            get { return GetSettingValueInt("InterviewerProjectId", 0); }
            set { SetSettingValueInt("InterviewerProjectId", value); }
        }

        #endregion
    }
}
