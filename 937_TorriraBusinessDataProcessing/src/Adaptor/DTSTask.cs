using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Data;
using Torrira.Business.DataProcessing.DTS.Adaptor;
using Torrira.SAT.BLL;
using Torrira.Util;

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

        /// <summary>
        /// Packs the files uploaded by the respondents the last Execute exported into the zip file.
        /// </summary>
        void ExecuteForIncludingAttachedFiles(string zipFilePath);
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
        /// Without an observer (a preview) the task reports to one of its own. The respondents
        /// read are kept when the export includes their files, or in the set the task server gave.
        /// </summary>
        protected virtual void Initialize(int clientId, int projectId, DTSTaskConfiguration config, DTSTaskObserver observer)
        {
            ClientId = clientId;
            ProjectId = projectId;
            this.config = config;
            this.observer = observer ?? new DTSTaskObserver(SupportedFormat, config == null ? 0 : config.UserId, projectId);
            if (Respondents == null && config != null && config.GetBoolParameter("IncludeRespondentFiles", false))
            {
                Respondents = new DTSRespondentSet();
            }
            var exportConfig = config as DTSBaseExportTaskConfiguration;
            if (exportConfig != null && exportConfig.IncludeAllVariables && exportConfig.ExportVariables.Count == 0)
            {
                exportConfig.ExportVariables.AddAllSystemInformationVariables();
                foreach (IVariable variable in questionnaireContext.Variables.GetAllVariables(false, false, false))
                {
                    exportConfig.ExportVariables.Add(new DTSExportVariable(variable.Name, variable.Name));
                }
            }
        }

        private IQuestionnaireContext context;
        private VariablesCache cache;
        private string language;
        private bool? canReadPII;
        private ICollection<string> piiVariables;

        /// <summary>
        /// The respondents the export has read, whose files ExtractRespondentAttachedFiles packs.
        /// </summary>
        public IDTSRespondentSet Respondents { get; set; }

        /// <summary>
        /// The questionnaire of the project, opened on first use for the user of the task.
        /// </summary>
        protected IQuestionnaireContext questionnaireContext
        {
            get { return context ?? (context = ContextProvider.GetQuestionnaireContext(ClientId, ProjectId, config.UserId, false)); }
        }

        /// <summary>
        /// The variables of the project as the export reads them, made on first use.
        /// </summary>
        protected VariablesCache variablesCache
        {
            get { return cache ?? (cache = new VariablesCache(ClientId, ProjectId, config.UserId, config, questionnaireContext)); }
        }

        /// <summary>
        /// Default language of the questionnaire.
        /// </summary>
        protected string questionnaireLanguage
        {
            get { return language ?? (language = DataContext.Current.Questionnaire[ProjectId, 0].GetDefaultLanguage()); }
        }

        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get { return config as DTSBaseExportTaskConfiguration; }
        }

        /// <summary>
        /// Offset in hours of the user's time zone from UTC now; 0 when the task names no zone.
        /// </summary>
        protected double UtcOffset
        {
            get
            {
                return string.IsNullOrWhiteSpace(config.UserTimeZone) ? 0 : TimeZoneInfo.FindSystemTimeZoneById(config.UserTimeZone).GetUtcOffset(DateTime.UtcNow).TotalHours;
            }
        }

        protected string UserTimeZone
        {
            get { return config.UserTimeZone; }
        }

        /// <summary>
        /// The user of the task may read personal information (e-mail, phone, personal variables).
        /// </summary>
        protected bool TaskUserCanReadPII
        {
            get { return (canReadPII ?? (canReadPII = DataContext.Current.Security.CanReadPII(config.UserId))).Value; }
        }

        /// <summary>
        /// The personal variables of the survey that the user of the task may not read; null when
        /// the user may read them.
        /// </summary>
        protected ICollection<string> SurveyPiiVariables
        {
            get { return TaskUserCanReadPII ? null : piiVariables ?? (piiVariables = DataContext.Current.Questionnaire[ProjectId].GetPersonalVariables()); }
        }

        protected VariableInfo GetVariable(string variableName)
        {
            return variablesCache.GetVariableInfo(variableName);
        }

        protected string GetQuestionText(IQuestion question, string language)
        {
            return question == null ? null : question.GetText(language);
        }

        protected string GetQuestionShortText(IQuestion question, string language)
        {
            return question == null ? null : question.GetShortText(language);
        }

        protected string GetChoiceText(IChoice choice, string language)
        {
            return choice == null ? null : choice.GetText(language);
        }

        protected string GetVariableAdditionalLabel(IVariable variable, string language)
        {
            return DataContext.Current.Analyze.GetVariableAdditionalLabel(variable, language);
        }

        /// <summary>
        /// Name of a system variable in the culture of the task, as the export variables are
        /// named (resource DTSSystemVariable_NAME, else the display name).
        /// </summary>
        protected string GetSystemVariableDisplayName(DTSExportVariable variable)
        {
            string name = global::Resources.Types.ResourceManager.GetString("DTSSystemVariable_" + variable.Name.ToUpper(), CultureInfo.CurrentUICulture);
            return string.IsNullOrWhiteSpace(name) ? variable.DisplayName : name;
        }

        /// <summary>
        /// A column name that no exported variable bears: the name, else the name followed by _1,
        /// _2 ... (as the export variables of one name are told apart).
        /// </summary>
        protected string GetUniqueColumnName(string name, IEnumerable<ExportVariableInfo> variables)
        {
            string candidate = name;
            for (int index = 1; variables != null && variables.Any(v => string.Equals(v.VariableName, candidate, StringComparison.OrdinalIgnoreCase)); index++)
            {
                candidate = name + "_" + index;
            }
            return candidate;
        }

        /// <summary>
        /// The variables once each, in their order (the first of a name is kept).
        /// </summary>
        protected DTSExportVariables RemoveDoubleEntries(DTSExportVariables variables)
        {
            var result = new DTSExportVariables();
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DTSExportVariable variable in variables)
            {
                if (names.Add(variable.Name))
                {
                    result.Add(variable);
                }
            }
            return result;
        }

        /// <summary>
        /// Labels and numbers of the task in the language given (left as they are when it names no culture).
        /// </summary>
        protected void SetTaskCulture(string language)
        {
            if (string.IsNullOrWhiteSpace(language))
            {
                return;
            }
            try
            {
                CultureInfo culture = CultureInfo.GetCultureInfo(language);
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            catch (CultureNotFoundException)
            {
            }
        }

        protected string StripHTMLFromText(string label)
        {
            return string.IsNullOrWhiteSpace(label) ? string.Empty : Regex.Replace(label, @"<(.|\n)*?>", string.Empty);
        }

        protected void WriteBOM_UTF8(Stream output)
        {
            byte[] bom = Encoding.UTF8.GetPreamble();
            output.Write(bom, 0, bom.Length);
        }

        /// <summary>
        /// Packs the files that the respondents read by the export uploaded, by variable or by
        /// respondent as the task asks (RespondentFileExtractionStructure).
        /// </summary>
        protected void ExtractRespondentAttachedFiles(string zipFilePath)
        {
            var ids = new HashSet<int>(Respondents == null ? Enumerable.Empty<int>() : Respondents.GetIds());
            var respondentFacade = DataContext.Current.Respondent[ProjectId];
            var files = respondentFacade.GetRespondentFiles().Where(file => ids.Contains(file.RespondentId)).ToList();
            var structure = (RespondentFileExtractionStructureType)config.GetIntParameter("RespondentFileExtractionStructure", (int)RespondentFileExtractionStructureType.Variable);
            Compresser.CompressRespondentFiles(respondentFacade.GetSurveyFilesPath(), zipFilePath, files, structure);
        }

        /// <summary>
        /// Closes the questionnaire and variables the task opened.
        /// </summary>
#pragma warning disable CS0465
        protected new void Finalize()
#pragma warning restore CS0465
        {
            if (cache != null)
            {
                cache.Dispose();
                cache = null;
                context = null;
            }
            if (context != null)
            {
                context.Dispose();
                context = null;
            }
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
        public string UserTimeZone { get; set; }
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

        public bool GetBoolParameter(string name, bool defaultValue = false)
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

        public void SetIntParameter(string name, int value)
        {
            SetParameter(name, value.ToString(CultureInfo.InvariantCulture));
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
        /// <summary>
        /// Source fields mapped to no question get a hidden question of their name.
        /// </summary>
        public bool AutoGenerateQuestions { get; set; }
        /// <summary>
        /// How the imported respondents are linked to the panelists of the survey's panel.
        /// </summary>
        public Evsano.API.Enums.LinkPanelistType LinkPanelistType { get; set; }
        public bool ImportAsInactiveSample { get; set; }
        public bool ImportCallHistory { get; set; }
        public int FreshSamplePriority { get; set; }
        /// <summary>
        /// The file gives a multiple-answer question one column per choice.
        /// </summary>
        public bool DichotomizedMultiple { get; set; }
    }

    /// <summary>
    /// Settings of an export: the variables written, the respondents filtered, and the output file.
    /// </summary>
    [Serializable]
    public class DTSBaseExportTaskConfiguration : DTSTaskConfiguration
    {
        public DTSExportVariables ExportVariables { get; set; } = new DTSExportVariables();
        /// <summary>
        /// Which respondents are exported; all when null.
        /// </summary>
        public Evsano.Data.Respondent.RespondentFilter DataFilter { get; set; }
        /// <summary>
        /// The exported respondents are numbered from StartNumberingRespondentAt.
        /// </summary>
        public bool UseStartNumberingRespondent { get; set; }
        public string StartNumberingRespondentAt { get; set; }
        public string OutputFileName { get; set; }

        /// <summary>
        /// Key that the export's file names begin with, and the folder they are written to.
        /// </summary>
        public string UniqueFileKey { get; set; }
        public string OutputFileDir { get; set; }

        /// <summary>
        /// The respondent XML (pivot file) is exported first and read by the chosen adaptor.
        /// </summary>
        public bool IsExportXmlPivotFileRequired { get; set; } = true;

        /// <summary>
        /// The task server opens the output file and hands its stream to the adaptor; otherwise the
        /// adaptor is given the output path in place of the pivot file.
        /// </summary>
        public bool IsExportGenerateOutputFile { get; set; } = true;

        /// <summary>
        /// Every variable of the project is exported (the portal and the Web API leave
        /// ExportVariables empty then): the system variables, then the questionnaire's.
        /// </summary>
        public bool IncludeAllVariables { get; set; }

        /// <summary>
        /// Which responses the user chose to export, as the portal and the Web API show it.
        /// </summary>
        public Evsano.API.Enums.ResponsesSubsetType ResponsesSubsetType { get; set; }
    }
}
