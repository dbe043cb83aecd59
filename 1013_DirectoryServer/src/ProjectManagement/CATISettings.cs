/*
 * Extends ProjectDeploymentSettings with typed accessors for CATI entries, each getter supplying a
 * default when its key is absent from the page property list.
 */
using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class CATISettings : ProjectDeploymentSettings
    {
        #region "Constructors"

        public CATISettings(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
        }

        public CATISettings()
            : base()
        {
        }

        #endregion

        #region "Properties"

        public bool DataEntryMode
        {
            get
            {
                return GetSettingValueBool("DataEntryMode", false);
            }
            set
            {
                SetSettingValueBool("DataEntryMode", value);
            }
        }
        public double DelayBetweenCalls
        {
            // Stored under the key PRONTODELAY rather than the property name, and reads 3 when
            // that key is absent.
            get { return GetSettingValueDouble("PRONTODELAY", 3); }
            set { SetSettingValueDouble("PRONTODELAY", value); }
        }
        #endregion
    }
}
