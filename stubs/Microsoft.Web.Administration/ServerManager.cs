// Stand-in for Microsoft.Web.Administration (the IIS configuration API; IIS is a host that does not
// run here and no registry serves the assembly). Only the members the installer modules call. One
// in-memory server configuration is shared by every ServerManager of the process: a "Default Web
// Site" with its root application, the application pools and the web configuration sections that
// were asked for. Nothing reaches IIS; CommitChanges only counts the commits.
using System;
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
    public sealed class ServerManager : IDisposable
    {
        private static readonly SiteCollection sites = new SiteCollection();
        private static readonly ApplicationPoolCollection applicationPools = new ApplicationPoolCollection();
        private static readonly Dictionary<string, Configuration> webConfigurations = new Dictionary<string, Configuration>(StringComparer.OrdinalIgnoreCase);

        static ServerManager()
        {
            Site site = new Site("Default Web Site");
            site.Applications.Add("/", "");
            sites.Add(site);
        }

        public static int CommitCount { get; private set; }

        public SiteCollection Sites { get { return sites; } }

        public ApplicationPoolCollection ApplicationPools { get { return applicationPools; } }

        public Configuration GetWebConfiguration(string siteName)
        {
            return GetWebConfiguration(siteName, "/");
        }

        public Configuration GetWebConfiguration(string siteName, string virtualPath)
        {
            Configuration configuration;
            string key = siteName + virtualPath;
            if (!webConfigurations.TryGetValue(key, out configuration))
            {
                configuration = new Configuration();
                webConfigurations.Add(key, configuration);
            }
            return configuration;
        }

        public void CommitChanges()
        {
            CommitCount++;
        }

        public void Dispose()
        {
        }
    }
}
