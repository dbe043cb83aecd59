using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace Torrira.DTS.Adaptor
{
    /// <summary>
    /// Creates the import and export tasks of the adaptors by name. An adaptor named
    /// "Torrira.DTS.Adaptor.CSV" is the assembly Torrira.DTS.Adaptor.CSV.dll of the adaptors folder
    /// (<see cref="WorkingDir"/>), or else of the program's folder, and its tasks are the types
    /// Torrira.DTS.Adaptor.CSV.ImportTask and Torrira.DTS.Adaptor.CSV.ExportTask.
    /// </summary>
    public static class DTSTaskFactory
    {
        private const string AdaptorPrefix = "Torrira.DTS.Adaptor.";

        /// <summary>
        /// Folder of the adaptor assemblies.
        /// </summary>
        public static string WorkingDir { get; set; }

        public static IDTSImportTask CreateImportTask(string _adaptorName)
        {
            return (IDTSImportTask)CreateTask(_adaptorName, "ImportTask");
        }

        public static IDTSExportTask CreateExportTask(string _adaptorName)
        {
            return (IDTSExportTask)CreateTask(_adaptorName, "ExportTask");
        }

        /// <summary>
        /// Adaptor names of the import tasks found in the adaptors folder, keyed on their format.
        /// </summary>
        public static SortedList GetSupportedImportationFormats()
        {
            return GetSupportedFormats("ImportTask");
        }

        public static SortedList GetSupportedExportationFormats()
        {
            return GetSupportedFormats("ExportTask");
        }

        private static IDTSTask CreateTask(string _adaptorName, string _className)
        {
            Type type = LoadAdaptor(_adaptorName).GetType(_adaptorName + "." + _className, false);
            if (type == null)
            {
                throw new DTSTaskException("The adaptor '" + _adaptorName + "' has no " + _className + ".", null);
            }
            return (IDTSTask)Activator.CreateInstance(type, true);
        }

        private static Assembly LoadAdaptor(string _adaptorName)
        {
            if (!string.IsNullOrEmpty(WorkingDir))
            {
                string path = Path.Combine(WorkingDir, _adaptorName + ".dll");
                if (File.Exists(path))
                {
                    return Assembly.LoadFrom(path);
                }
            }
            try
            {
                return Assembly.Load(_adaptorName);
            }
            catch (FileNotFoundException ex)
            {
                throw new DTSTaskException("The adaptor '" + _adaptorName + "' cannot be found.", ex);
            }
        }

        private static SortedList GetSupportedFormats(string _className)
        {
            SortedList formats = new SortedList();
            string folder = string.IsNullOrEmpty(WorkingDir) || !Directory.Exists(WorkingDir) ? AppDomain.CurrentDomain.BaseDirectory : WorkingDir;
            foreach (string file in Directory.GetFiles(folder, AdaptorPrefix + "*.dll"))
            {
                string adaptorName = Path.GetFileNameWithoutExtension(file);
                Type type = Assembly.LoadFrom(file).GetType(adaptorName + "." + _className, false);
                if (type != null)
                {
                    IDTSTask task = (IDTSTask)Activator.CreateInstance(type, true);
                    formats[task.SupportedFormat] = adaptorName;
                }
            }
            return formats;
        }
    }
}
