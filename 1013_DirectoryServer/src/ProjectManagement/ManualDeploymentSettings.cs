/*
 * Serializable variant that carries the same automatic call disposition flag as the hybrid
 * settings, but its page-properties constructor passes true rather than false to the base
 * constructor.
 */
using Torrira.Common;
using Torrira.Common.Collections;
using System;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    public class ManualDeploymentSettings : PredictiveDeploymentSettings
    {

        public ManualDeploymentSettings(SortedListEx _pageProperties) : base(_pageProperties,true)
        {
            
        }

        public ManualDeploymentSettings() : base()
        {

        }
        
        public bool UseAutoDisp
        {
            get { return GetSettingValueString("AutomaticCallDisposition", "0")=="1"; }
            // Writes through the shared ProjectDeploymentSettings.BoolToNumStr conversion, the
            // same one the hybrid variant uses.
            set { SetSettingValueString("AutomaticCallDisposition", ProjectDeploymentSettings.BoolToNumStr(value)); }
        }
    }
}
