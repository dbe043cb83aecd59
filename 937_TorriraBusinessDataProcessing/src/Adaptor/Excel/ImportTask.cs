/*
 * Imports respondents from an Excel file, either as a full import reported through an observer or
 * as a preview returned as a DataSet. Both paths let the base task run first, then point the
 * configuration at an extracted .xls or .xlsx file if one exists, initialise, and hand an Excel
 * Reader to the respondent importer. In loop-and-mention mode, the full import loads the
 * questionnaire's variables. It then uses the column map the reader builds from the sheet's header
 * row instead of the configured map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Torrira.Business.DataProcessing.DTS.Adaptor;
using Torrira.SAT.BLL;

namespace Torrira.Business.DataProcessing.Adaptor.Excel
{
    public class ImportTask : DTSBaseImportTask, IDTSImportTask
    {
        #region Constructor
        public ImportTask()
        {
        }
        #endregion

        public DTSBaseImportTaskConfiguration ImportTaskConfiguration
        {
            get
            {
                throw new NotImplementedException();
            }
        }
                     
        #region Methods
        private const string xlsFormatExtension = ".xls";
 
        private const string xlsxFormatExtension = ".xlsx";
        
        public override void Execute(int clientId, int projectId, DTSRespondentImporter respondentImporter, DTSBaseImportTaskConfiguration config, DTSTaskObserver observer)
        {
            base.Execute(clientId, projectId, respondentImporter, config, observer);

            // An extracted .xls file wins over an .xlsx one; if neither exists, SourceFileName
            // keeps the value it already had.
            string xlsFormatPath = GetFirstExtractedFileWithExtension(xlsFormatExtension);
            string xlsxFormatPath = GetFirstExtractedFileWithExtension(xlsxFormatExtension);
            if (xlsFormatPath != null)
            {
                config.SourceFileName = xlsFormatPath;
            }
            else if (xlsxFormatPath != null)
            {
                config.SourceFileName = xlsxFormatPath;
            }

            // Initialize runs after SourceFileName is settled, so it sees the chosen path.
            Initialize(clientId, projectId, config, observer);

            Reader reader = null;
            try
            {
                IEnumerable<VariableInfo> questionnaireVariables = null;
                // support loop and multiple questions import TD-13949
                if (config.ImportLoopMentionMapping)
                {
                    // The Select is lazy: each variable is looked up in variablesCache when the
                    // reader enumerates the sequence, not here.
                    questionnaireVariables = ContextProvider.GetQuestionnaireContext(ClientId, ProjectId, config.UserId, false).Variables.GetAllVariables(false, false, false).Select(x => variablesCache.GetVariableInfo(x.Name));
                }
                 // Passing projectId makes the reader load the project's stored respondents, which
                 // supply existing open-end text for imported responses.
                 reader = new Reader(config.SourceFileName, config, questionnaireVariables, projectId);

                // support loop and multiple questions import TD-13949
                respondentImporter.Execute(ClientId, ProjectId, reader, config.ImportLoopMentionMapping ? reader.SourceFileDataMap : config.ImportationDataMap, config, observer, true, variablesCache);
                observer.Success = true;

            }
            catch (Exception ex)
            {
                // The reader is closed here only when the import fails; the exception is then
                // recorded on the observer and rethrown.
                if (reader != null) reader.Close();
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
                throw;
            }
            finally
            {
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100.00;
            }
        }
        public override System.Data.DataSet ExecutePreview(int clientId, int projectId, DTSRespondentImporter respondentImporter, DTSBaseImportTaskConfiguration config)
        {
            base.ExecutePreview(clientId, projectId, respondentImporter, config);

            string xlsFormatPath = GetFirstExtractedFileWithExtension(xlsFormatExtension);
            string xlsxFormatPath = GetFirstExtractedFileWithExtension(xlsxFormatExtension);
            if (xlsFormatPath != null)
            {
                config.SourceFileName = xlsFormatPath;
            }
            else if (xlsxFormatPath != null)
            {
                config.SourceFileName = xlsxFormatPath;
            }

            // The preview has no observer.
            Initialize(clientId, projectId, config, null);

            Reader reader = null;
            try
            {
                // No questionnaire variables and no project id, so the reader loads no stored
                // respondent data for the preview.
                reader = new Reader(config.SourceFileName, config, null);
                return respondentImporter.ExecutePreview(ClientId, ProjectId, reader, config);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        public string[] SupportedFormat
        {
            // A new array is built on each access, so changing it does not affect other callers.
            get { return new string[] { "xls", "xlsx" }; }
        }
    }
}
