#region Usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;

#endregion

namespace Torrira.Reporting
{
	/// <summary>
	/// Looks up labels, stored queries and stylesheets from resources in the executing assembly;
	/// GetResourceManager also keeps a per-instance cache of resource managers.
	/// </summary>
	public class ReportResources
	{
		#region Resources

		public const String Resource_ReportsSql = "Torrira.Reporting.ReportsSql";
		public const String Resource_ReportsXsl = "Torrira.Reporting.ReportsXsl";
		/// <summary>
		/// Prefix only: GetLabelFromResources appends a language code, so "fr" gives
		/// Resource_ReportsLabels_fr.
		/// </summary>
		public const String Resource_ReportsLabels = "Torrira.Reporting.ReportsLabels_";
		public const String Resource_ReportsLabels_en = "Torrira.Reporting.ReportsLabels_en";
		public const String Resource_ReportsLabels_fr = "Torrira.Reporting.ReportsLabels_fr";

        #endregion Resources

        /// <summary>
        /// Cache of ResourceManager objects for GetResourceManager, keyed by assembly name followed
        /// directly by the resource file name, with no separator.
        /// </summary>
        private SortedList rmlist = new SortedList();

        #region methods

        #region static 

        /// <summary>
        /// Retrieves a string from the given resource file
        /// </summary>
        /// <param name="_resourceFile">the base name of the resource file</param>
        /// <param name="_resourceName">the resource Id</param>
        /// <returns>the value from the resource</returns>
        public static string GetResource(String _resourceFile, string _resourceName)
        {
            ResourceManager rm = null;
            // A new ResourceManager is built on every call; a missing resource file throws
            // MissingManifestResourceException, which reaches the caller.
            rm = new ResourceManager(_resourceFile, Assembly.GetExecutingAssembly());
            return rm.GetString(_resourceName);         
        }

        /// <summary>
        /// Tries to retrieve a label from the resources based on a specific language
        /// </summary>
        /// <param name="language">the language code e.g fr or en</param>
        /// <param name="labelId">the resource Id</param>
        /// <returns>the value from the resource</returns>
        public static string GetLabelFromResources(string language, string labelId)
        {
            return GetLabelFromResources(language, labelId, "");
        }

        /// <summary>
        /// Tries to retrieve a label from the resources based on a specific language
        /// </summary>
        /// <param name="language">the language code e.g fr or en</param>
        /// <param name="labelId">the resource Id</param>
        /// <param name="defaultvalue">default value if else</param>
        /// <returns>the value from the resource</returns>
        public static string GetLabelFromResources(string language, string labelId, string defaultvalue)
        {
            try
            {
                // An unknown culture name makes GetCultureInfo throw, not return null, so the
                // catch below is what sends unknown codes to English.
                if (language == null || language.Length == 0 || System.Globalization.CultureInfo.GetCultureInfo(language) == null)
                {
                    language = "en";
                }
            }
            catch (Exception)
            {
                language = "en";
            }
            // Only the language code is checked; if the culture exists but no label file is
            // embedded for it, the lookup below throws and the default is returned.
            String resourcefile = Resource_ReportsLabels + language;
            try
            {
                ResourceManager rm = new ResourceManager(resourcefile, Assembly.GetExecutingAssembly());
                string response = rm.GetString(labelId);
                // A label file that exists but lacks the id gives null, which is replaced by the
                // default too.
                if (response != null)
                {
                    return response;
                }
                else
                {
                    return defaultvalue;
                }
            }
            catch (Exception)
            {
                // Any failure, including a missing resource file, yields the default; with the
                // two-argument overload that is an empty string.
                return defaultvalue;
            }
        }

        /// <summary>
        /// Tries to retrieve a query from the resources 
        /// </summary>
        /// <param name="resourceId">the resource Id</param>
        /// <returns>the query from the resource</returns>
        public string GetReportQueryFromResources(string assemblyname, string resourceId)
        {
            // The assemblyname argument has no effect on the lookup; the base name "ReportsSql" is
            // resolved in the executing assembly.
            return GetResourceString(assemblyname, "ReportsSql", resourceId);
        }

        /// <summary>
        /// Tries to retrieve an XSL from the resources
        /// </summary>
        /// <param name="resourceId">the resource Id</param>
        /// <returns>the value from the resource</returns>
        public string GetXslFromResources(string assemblyname, string resourceId)
        {
            return GetResourceString(assemblyname, "ReportsXsl", resourceId);
        }

        /// <summary>
        /// Tries to retrieve an XSL from the resources as a stream
        /// </summary>
        /// <param name="resourceId">the resource Id</param>
        /// <returns>the value from the resource</returns>
        public Stream GetXslStreamFromResources(string assemblyname, string resourceId)
        {
            // The caller owns the returned stream; the writer is not disposed, because disposing
            // it would close the stream.
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);

            string sheetXsl = GetXslFromResources(assemblyname, resourceId);
            // AutoFlush must be on before Write, or the text could stay in the writer's buffer and
            // the stream would be empty when read.
            writer.AutoFlush = true;
            writer.Write(sheetXsl);
            // Have to set the position back to the beginning
            // so StreamReader reads it from the beginning
            stream.Position = 0;

            return stream;
        }


        #endregion static

        /// <summary>
        /// Gets the assembly's resource manager
        /// </summary>
        /// <returns>ResourceManager object</returns>
        protected ResourceManager GetResourceManager(Assembly assembly, String resourceFile)
        {
            ResourceManager res;

            AssemblyName assemblyName = assembly.GetName();

            String sSearch = assemblyName.Name + resourceFile;

            // First request for a key creates and stores a manager; later requests reuse it.
            if (rmlist[sSearch] == null)
            {
                // Load a resource manager for the format specific labels
                res = new ResourceManager(assemblyName.Name + "." + resourceFile, assembly);
                // SortedList is not synchronized, so concurrent first calls on one instance could
                // race on Add and throw for a duplicate key.
                rmlist.Add(sSearch, res);
            }
            else
            {
                res = (ResourceManager)rmlist[sSearch];
            }
            return res;
        }

        protected ResourceManager GetResourceManager(string assemblyname, string resourceFile)
        {
            // Assembly.Load throws if the name cannot be resolved.
            Assembly assembly = Assembly.Load(assemblyname);
            return GetResourceManager(assembly, resourceFile);
        }

        /// <summary>
        /// Gets the reporting resource string for a language, falling back to English
        /// </summary>
        /// <param name="assemblyname">Assembly name</param>
        /// <param name="resourceId">Requested resource string</param>
        /// <param name="language">language of request</param>
        /// <returns>Specified resource string (null if not found)</returns>
        public static string GetResourceString(string assemblyname, string resourceFile, string language, string resourceId)
        {
            // Language-specific file first, e.g. "ReportsXsl" and "fr" give "ReportsXsl_fr"; a
            // null result retries with "_en".
            String res = GetResourceString(assemblyname, resourceFile + "_" + language, resourceId);
            if (res == null)
            {
                // The English retry can also return null, so callers must handle null.
                return GetResourceString(assemblyname, resourceFile + "_en", resourceId);
            }
            else
            {
                return res;
            }
        }

       

        /// <summary>
        /// Gets the resource string from the executing assembly
        /// </summary>
        /// <param name="assemblyname">Assembly name</param>
        /// <param name="resourceId">Requested resource string</param>
        /// <returns>Specified resource string (null if not found)</returns>
        public static string GetResourceString(string assemblyname, string resourceFile, string resourceId)
        {
            // Lookup is always in the executing assembly; assemblyname does not choose the
            // assembly.
            ResourceManager rm = new ResourceManager(resourceFile, Assembly.GetExecutingAssembly());
            return rm.GetString(resourceId);
        }

        public static string GetResourceString(Assembly assembly, String resourceFile, string resourceId)
        {
            // The assembly parameter does not choose the assembly either; the executing assembly
            // is always used.
            ResourceManager rm = new ResourceManager(resourceFile, Assembly.GetExecutingAssembly());

            return rm.GetString(resourceId);
        }

        #endregion  methods
    }
}
