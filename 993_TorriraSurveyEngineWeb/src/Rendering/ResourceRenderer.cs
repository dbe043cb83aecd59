/*
 * Collects script or stylesheet file names and renders each one as a script or link tag under the
 * application path. The ResourceType given at construction chooses the tag. A version query
 * string, computed once per process from the application version with dots removed, is appended to
 * each URL. Files render in the order they were added.
 */
namespace Torrira.SurveyEngine.Web.Rendering
{
    using System.Collections.Generic;
    using System.Text;

    using Torrira.StateManagement;

    public class ResourceRenderer : IResourceRenderer
    {
        #region Constructors

        public ResourceRenderer(ResourceType ressourceType) { resourceType = ressourceType; }

        #endregion Constructors

        #region Other Members

        private const string scriptFormat = "<script src='{0}/scripts/{1}?v={2}' type='text/javascript'></script>\n";

        private const string cssFormat = "<link href='{0}/styles/{1}?v={2}' rel='stylesheet' type='text/css'/>\n";

        private static string version;

        private readonly ResourceType resourceType;

        public void Add(string fileName) { files.Add(fileName); }

        public void Add(IEnumerable<string> fileNames) { files.AddRange(fileNames); }

        public StringBuilder Render()
        {
            StringBuilder sb = new StringBuilder();
            string basePath = SurveyHttpContext.Current.CurrentHttpContext.Request.ApplicationPath;
            // A root application path of "/" becomes empty, so URLs start with "/scripts/" instead
            // of "//scripts/".
            if (basePath == "/")
            {
                basePath = "";
            }
            string version = GetVersion();
            foreach (string file in files)
            {
                sb.AppendFormat(resourceType == ResourceType.Javascript ? scriptFormat : cssFormat, basePath, file, version);
            }
            return sb;
        }

        private string GetVersion()
        {
            if (version == null)
            {
                // For example, a version "4.1.0" becomes "410". The static field caches it for all
                // instances.
                version = Torrira.StateManagement.ApplicationInformation.ApplicationVersion.Replace(".", "");
            }
            return version;
        }

        private List<string> files = new List<string>();

        #endregion Other Members
    }
}
