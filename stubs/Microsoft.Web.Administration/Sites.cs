// Stand-in for Microsoft.Web.Administration sites, applications and virtual directories (IIS host,
// not served): plain in-memory lists.
using System;
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
    public sealed class Site
    {
        private readonly ApplicationCollection applications = new ApplicationCollection();

        /// <summary>
        /// The library's Site has no public constructor; sites there come from SiteCollection.Add,
        /// which here is the plain List.Add.
        /// </summary>
        public Site(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public ApplicationCollection Applications { get { return applications; } }
    }

    public sealed class SiteCollection : List<Site>
    {
    }

    public sealed class Application
    {
        private readonly VirtualDirectoryCollection virtualDirectories = new VirtualDirectoryCollection();

        public string Path { get; set; }

        public string ApplicationPoolName { get; set; }

        public VirtualDirectoryCollection VirtualDirectories { get { return virtualDirectories; } }
    }

    public sealed class ApplicationCollection : List<Application>
    {
        /// <summary>
        /// Adds an application whose root virtual directory points at physicalPath.
        /// </summary>
        public Application Add(string path, string physicalPath)
        {
            Application application = new Application();
            application.Path = path;
            application.VirtualDirectories.Add("/", physicalPath);
            Add(application);
            return application;
        }
    }

    public sealed class VirtualDirectory
    {
        public string Path { get; set; }

        public string PhysicalPath { get; set; }
    }

    public sealed class VirtualDirectoryCollection : List<VirtualDirectory>
    {
        public VirtualDirectory Add(string path, string physicalPath)
        {
            VirtualDirectory directory = new VirtualDirectory();
            directory.Path = path;
            directory.PhysicalPath = physicalPath;
            Add(directory);
            return directory;
        }
    }
}
