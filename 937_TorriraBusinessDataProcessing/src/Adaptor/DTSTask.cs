using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace Torrira.Business.DataProcessing.Adaptor
{
    /// <summary>
    /// An import or export task of an adaptor, created by name by <see cref="DTSTaskFactory"/>.
    /// </summary>
    public interface IDTSTask
    {
        /// <summary>
        /// File format read or written by the task.
        /// </summary>
        string SupportedFormat { get; }
    }

    /// <summary>
    /// Imports the respondents of a file into a project through the respondent importer.
    /// </summary>
    public interface IDTSImportTask : IDTSTask
    {
        void Execute(int _clientId, int _projectId, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer);

        /// <summary>
        /// The first records of the file, for the preview of the import.
        /// </summary>
        DataSet ExecutePreview(int _clientId, int _projectId, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config);
    }

    /// <summary>
    /// Exports the respondents of a project (read from the respondent XML file _sourceFileName) to _output.
    /// </summary>
    public interface IDTSExportTask : IDTSTask
    {
        void Execute(int _clientId, int _projectId, string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer);
    }

    /// <summary>
    /// Base of the adaptors' tasks: the client, project, configuration and observer of the run.
    /// </summary>
    [Serializable]
    public abstract class DTSBaseTask : IDTSTask
    {
        protected DTSTaskConfiguration config;
        protected DTSTaskObserver observer;

        public int ClientId { get; protected set; }

        public int ProjectId { get; protected set; }

        public virtual string SupportedFormat
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Without an observer (a preview) the task reports to one of its own.
        /// </summary>
        protected virtual void Initialize(int clientId, int projectId, DTSTaskConfiguration config, DTSTaskObserver observer)
        {
            ClientId = clientId;
            ProjectId = projectId;
            this.config = config;
            this.observer = observer ?? new DTSTaskObserver(SupportedFormat, config == null ? 0 : config.UserId, projectId);
        }
    }

    /// <summary>
    /// Error of an import or export, kept by its observer.
    /// </summary>
    [Serializable]
    public class DTSTaskException : Exception
    {
        public DTSTaskException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

}

// The observer and the configurations are named from Torrira.Business.DataProcessing by the task server's tasks (996).
namespace Torrira.Business.DataProcessing
{
    using Torrira.Business.DataProcessing.Adaptor;

    /// <summary>
    /// Progress and outcome of one import or export, read by the task server while the task runs.
    /// </summary>
    [Serializable]
    public class DTSTaskObserver
    {
        private bool aborted;

        public DTSTaskObserver(string title, int userId, int projectId)
        {
            Title = title;
            UserId = userId;
            ProjectId = projectId;
            CreatedOn = DateTime.Now;
        }

        public string Title { get; set; }
        public int UserId { get; private set; }
        public int ProjectId { get; private set; }
        public DateTime CreatedOn { get; set; }
        public DateTime TerminatedOn { get; set; }
        public bool Success { get; set; }
        public DTSTaskException Error { get; set; }
        public double ProgressPercentage { get; set; }
        public int CaseCount { get; set; }

        public bool Aborted
        {
            get { return aborted; }
        }

        public void Abort()
        {
            aborted = true;
        }
    }

    /// <summary>
    /// Settings of an import or export, stored as XML with the task. Adaptor options are named
    /// parameters.
    /// </summary>
    [Serializable]
    public class DTSTaskConfiguration
    {
        private Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        public int UserId { get; set; }
        public string UserLanguage { get; set; }
        public int UserTimeZone { get; set; }
        public int TaskId { get; set; }
        public string ProjectName { get; set; }
        public string DataFormat { get; set; }
        public string SourceFileName { get; set; }
        public string TempFolder { get; set; }

        /// <summary>
        /// Version of the format of the file read or written (an ExtractionVersion name, or "A4S").
        /// </summary>
        public string ExportationVersion { get; set; }

        /// <summary>
        /// The schedule of a recurring import or export, with the naming of its files.
        /// </summary>
        public Evsano.API.Schedule.ScheduleDefinition Schedule { get; set; }

        /// <summary>
        /// The FTP server an export sends its file to, or a scheduled import reads its file from.
        /// </summary>
        public Evsano.API.Security.FTPConnection FTPConnection { get; set; }

        /// <summary>
        /// The named parameters, as they are stored.
        /// </summary>
        public DTSTaskParameter[] Parameters
        {
            get
            {
                var list = new List<DTSTaskParameter>();
                foreach (KeyValuePair<string, string> parameter in parameters)
                {
                    list.Add(new DTSTaskParameter { Name = parameter.Key, Value = parameter.Value });
                }
                return list.ToArray();
            }
            set
            {
                parameters = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                foreach (DTSTaskParameter parameter in value ?? new DTSTaskParameter[0])
                {
                    parameters[parameter.Name] = parameter.Value;
                }
            }
        }

        /// <summary>
        /// Replaces the variables of a file name: {ProjectName}, {UserId}, {Date} (yyyyMMdd) and {Time} (HHmmss).
        /// </summary>
        public string ReplaceFileNameVariables(string fileName)
        {
            if (fileName == null)
            {
                return null;
            }
            DateTime now = DateTime.Now;
            return fileName.Replace("{ProjectName}", ProjectName ?? string.Empty)
                .Replace("{UserId}", UserId.ToString(CultureInfo.InvariantCulture))
                .Replace("{Date}", now.ToString("yyyyMMdd"))
                .Replace("{Time}", now.ToString("HHmmss"));
        }

        public string GetParameter(string name)
        {
            string value;
            return parameters.TryGetValue(name, out value) ? value : null;
        }

        public void SetParameter(string name, string value)
        {
            parameters[name] = value;
        }

        public string GetStringParameter(string name, string defaultValue)
        {
            return GetParameter(name) ?? defaultValue;
        }

        public bool GetBoolParameter(string name, bool defaultValue)
        {
            string value = GetParameter(name);
            if (value == "1")
            {
                return true;
            }
            if (value == "0")
            {
                return false;
            }
            bool result;
            return bool.TryParse(value, out result) ? result : defaultValue;
        }

        public void SetBoolParameter(string name, bool value)
        {
            SetParameter(name, value.ToString());
        }

        public int GetIntParameter(string name, int defaultValue)
        {
            int result;
            return int.TryParse(GetParameter(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }
    }

    /// <summary>
    /// A named parameter of a task configuration.
    /// </summary>
    [Serializable]
    public class DTSTaskParameter
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }

    /// <summary>
    /// Settings of an import: the fields mapped to the questions, and how records are numbered,
    /// updated and given a PIN.
    /// </summary>
    [Serializable]
    public class DTSBaseImportTaskConfiguration : DTSTaskConfiguration
    {
        public DTSImportationDataMapCollection ImportationDataMap { get; set; } = new DTSImportationDataMapCollection();
        public int ImportationId { get; set; }
        public bool ImportAllFields { get; set; }
        public int NumberOfRecordsToImport { get; set; }
        public bool SkipFirstRecord { get; set; }
        public bool CanUpdateRecords { get; set; }
        public string UpdateResponsesBaseField { get; set; }
        public bool AutoGeneratePIN { get; set; }
        public string PINQuestion { get; set; }
        public string PINGenerationMASK { get; set; }
        public Evsano.API.Enums.ImportationType ImportationType { get; set; }
        public Evsano.API.Enums.DuplicateEmailsOptions DuplicateEmailsOption { get; set; }
        /// <summary>
        /// The loop mentions of the file are mapped by the reader rather than by the data map.
        /// </summary>
        public bool ImportLoopMentionMapping { get; set; }
        public bool ImportQuotas { get; set; }
        public string FieldDelimitor { get; set; }
    }

    /// <summary>
    /// Settings of an export: the variables written, the respondents filtered, and the output file.
    /// </summary>
    [Serializable]
    public class DTSBaseExportTaskConfiguration : DTSTaskConfiguration
    {
        public DTSExportVariables ExportVariables { get; set; } = new DTSExportVariables();
        public string DataFilter { get; set; }
        public string OutputFileName { get; set; }

        /// <summary>
        /// Key that the export's file names begin with, and the folder they are written to.
        /// </summary>
        public string UniqueFileKey { get; set; }
        public string OutputFileDir { get; set; }
    }
}
