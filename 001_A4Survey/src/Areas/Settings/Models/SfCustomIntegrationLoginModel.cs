/*
 * Read-only view state for the connection panel, fixed at construction. The display properties
 * turn IsConnected into CSS display values.
 */
namespace A4Survey.Areas.Settings.Models
{
    public class SfCustomIntegrationLoginModel
    {
        public SfCustomIntegrationLoginModel(bool isConnected, string instanceType, string instanceUrl, string createdOn)
        {
            IsConnected = isConnected;
            InstanceType = instanceType;
            InstanceUrl = instanceUrl;
            CreatedOn = createdOn;
        }
        public bool IsConnected { get; }
        /// <summary>
        /// Account details show only when connected. Account type selection and the connect button
        /// show only when not connected, so exactly one of the two groups is visible.
        /// </summary>
        public string AccountDetailsDisplay
        {
            get
            {
                return IsConnected ? "block" : "none";
            }
        }
        public string AccountTypeSelectionDisplay
        {
            get
            {
                return IsConnected ? "none" : "block";
            }
        }
        public string ConnectButtonDisplay
        {
            get
            {
                return IsConnected ? "none" : "block";
            }
        }
        public string InstanceType { get; }
        public string InstanceUrl { get; }
        public string CreatedOn { get; }
    }
}
