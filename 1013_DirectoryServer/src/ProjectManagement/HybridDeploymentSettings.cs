/*
 * Predictive deployment settings variant that adds one flag, automatic call disposition, kept as a
 * string under the AutomaticCallDisposition key; its page-properties constructor passes false to
 * the base constructor.
 */
using DirectoryServer.ProjectManagement;
using Torrira.Common;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
    public class HybridDeploymentSettings : PredictiveDeploymentSettings
    {
        
        public HybridDeploymentSettings(SortedListEx _pageProperties) : base(_pageProperties,false)
        {
            
        }

        public HybridDeploymentSettings() : base()
        {

        }
               
        public bool UseAutoDisp
        {                                                                   
            // An absent setting defaults to "0", so a missing value and anything other than "1"
            // both read as false.
            get { return GetSettingValueString("AutomaticCallDisposition", "0") == "1"; }
            set { SetSettingValueString("AutomaticCallDisposition", ProjectDeploymentSettings.BoolToNumStr(value)); }
        }
    }
}
