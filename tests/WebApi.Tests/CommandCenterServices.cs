using System.Collections;
using System.Xml;
using Torrira.Service;

namespace WebApi.Tests
{
    /// <summary>
    /// The services the Command Center API's Web.config gives it: its settings (the key and vector
    /// of the API access keys, the Directory Server on this machine) and the Directory Server client.
    /// </summary>
    internal static class CommandCenterServices
    {
        private static readonly object sync = new object();
        private static bool initialized;

        public static void Initialize()
        {
            lock (sync)
            {
                if (initialized)
                {
                    return;
                }
                ServiceBroker.Initialize(new Configuration(new Hashtable
                {
                    { "ConfigService.type", "Torrira.Service.DefaultConfigService, Torrira.Service.Config" },
                    { "DirectoryServerService.type", "Torrira.Service.DefaultDirectoryServerService, Torrira.Service.Directory" }
                }));
                var doc = new XmlDocument();
                doc.LoadXml("<c><CriptoKey>DBAu5w6L12p28i37cOLnVEze8SsFvhgA</CriptoKey><CriptoVector>t2YluQ0LMvo=</CriptoVector><namingAddress>127.0.0.1</namingAddress></c>");
                ((DefaultConfigService)ConfigService.Instance).SetConfiguration(new Configuration(doc));
                initialized = true;
            }
        }
    }
}
