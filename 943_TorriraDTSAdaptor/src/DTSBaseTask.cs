using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Torrira.Data;

namespace Torrira.DTS.Adaptor
{
    /// <summary>
    /// Base of every import and export task of the adaptors: keeps the configuration and the
    /// observer of the run that <see cref="Initialize"/> receives.
    /// </summary>
    [Serializable]
    public abstract class DTSBaseTask : IDTSTask
    {
        protected DTSTaskConfiguration config;
        protected DTSTaskObserver observer;

        /// <summary>
        /// File format handled by the task, as shown to the user; empty unless the task names one.
        /// </summary>
        public virtual string SupportedFormat
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Keeps the configuration and the observer of the current run. A null observer (preview)
        /// is replaced by a private one, so the task can always report to it.
        /// </summary>
        protected virtual void Initialize(DTSTaskConfiguration _config, DTSTaskObserver _observer)
        {
            config = _config;
            observer = _observer ?? new DTSTaskObserver(SupportedFormat, _config == null ? 0 : _config.UserId, _config == null ? 0 : _config.ProjectId);
        }

        /// <summary>
        /// Every variable of the project: the system information variables first, then one
        /// variable per question of the project's questionnaire, in questionnaire order.
        /// </summary>
        protected DTSExportVariables GetAllVariables()
        {
            DTSExportVariables variables = new DTSExportVariables();
            variables.AddAllSystemInformationVariables();
            DBQuestionnaire questionnaire = QuestionnaireManager.GetQuestionnaireForProject(config.ProjectId);
            foreach (DBQuestion question in questionnaire.Questions)
            {
                variables.AddVariable(new DTSExportVariable(question.Alias, question.Alias));
            }
            return variables;
        }

        /// <summary>
        /// Removes the &lt;...&gt; tags, then the {...} blocks, of a label.
        /// </summary>
        protected string StripHTMLFromText(string _label)
        {
            if (_label == null)
            {
                return string.Empty;
            }
            return System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(_label, "<(.|\\n)*?>", string.Empty), "{(.|\\n)*?}", string.Empty);
        }

        /// <summary>
        /// Writes the UTF-8 byte order mark at the start of the output.
        /// </summary>
        protected void WriteBOM_UTF8(Stream _output)
        {
            byte[] bom = System.Text.Encoding.UTF8.GetPreamble();
            _output.Write(bom, 0, bom.Length);
        }
    }

    /// <summary>
    /// Base of the import tasks: unpacks a .zip source next to it before the import, so a task can
    /// take the extracted file of its format.
    /// </summary>
    [Serializable]
    public abstract class DTSBaseImportTask : DTSBaseTask, IDTSImportTask
    {
        protected List<string> extractedFilesInfo = new List<string>();

        public DTSBaseImportTaskConfiguration ImportTaskConfiguration
        {
            get { return (DTSBaseImportTaskConfiguration)config; }
        }

        public virtual void Execute(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            ExtractArchive(_sourceFileName);
        }

        public virtual DataSet ExecutePreview(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
        {
            ExtractArchive(_sourceFileName);
            return null;
        }

        /// <summary>
        /// A .zip source is unpacked into a folder beside it; the extracted paths are kept sorted.
        /// </summary>
        private void ExtractArchive(string _sourceFileName)
        {
            extractedFilesInfo = new List<string>();
            if (_sourceFileName == null || !_sourceFileName.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) || !File.Exists(_sourceFileName))
            {
                return;
            }
            string folder = Path.Combine(Path.GetDirectoryName(_sourceFileName), Path.GetFileNameWithoutExtension(_sourceFileName) + "_" + Guid.NewGuid().ToString("N"));
            System.IO.Compression.ZipFile.ExtractToDirectory(_sourceFileName, folder);
            extractedFilesInfo.AddRange(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            extractedFilesInfo.Sort();
        }

        /// <summary>
        /// First extracted file with the extension (case ignored), or null.
        /// </summary>
        protected string GetFirstExtractedFileWithExtension(string _extension)
        {
            if (string.IsNullOrEmpty(_extension))
            {
                return null;
            }
            foreach (string file in extractedFilesInfo)
            {
                if (file.EndsWith(_extension, StringComparison.InvariantCultureIgnoreCase))
                {
                    return file;
                }
            }
            return null;
        }
    }
}
