namespace Evsano.Model.EvsanoDatabase
{
    using Evsano.Framework.Configuration;

    /// <summary>
    /// The Triple DES key and vector (base64) that client licences, counters and features are
    /// encrypted with. They are the deployment's own secrets, read from its settings; where they are
    /// not set, no licence can be read and none is valid.
    /// </summary>
    public static class ClientLicenseKeys
    {
        public static string ENCRYPTION_KEY
        {
            get { return ConfigManager.ApplicationConfig.GetString("ClientLicenseEncryptionKey", null); }
        }

        public static string ENCRYPTION_VECTOR
        {
            get { return ConfigManager.ApplicationConfig.GetString("ClientLicenseEncryptionVector", null); }
        }
    }
}
