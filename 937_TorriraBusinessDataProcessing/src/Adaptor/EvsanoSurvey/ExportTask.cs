using System;
using System.Data;
using System.IO;
using System.Xml;
using Torrira.Business.DataProcessing.Project;
using Torrira.Business.DataProcessing.Quotas;
using System.Collections.Generic;
using Torrira.SAT.BLL;
using Evsano.API;
using System.Linq;

namespace Torrira.Business.DataProcessing.Adaptor.EvsanoSurvey
{
    /// <summary>
    /// The DataTransformationService ExportTask. Implements the IDTSExportTask interface.
    /// </summary>
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        private const String INCLUDETIMEQUOTAS = "IncludeTimeQuotas";
        private const String INCLUDEFIELDOPTIONS = "IncludeFieldOptions";

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportTask"/> class.
        /// </summary>
        public ExportTask()
        {
        }

        /// <summary>
        /// Override the base method to add any Evsano Survey specific initialization.
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="projectId"></param>
        /// <param name="config"></param>
        /// <param name="observer"></param>
        protected override void Initialize(int clientId, int projectId, DTSTaskConfiguration config, DTSTaskObserver observer)
        {
            base.Initialize(clientId, projectId, config, observer);
        }
        /// <summary>
        /// Exports the project settings to the output file.
        /// </summary>
        /// <param name="_output">Output stream</param>
        private void ExportProjectSettings(FileStream _output)
        {
            // The name is taken from the stream, which is already closed; the file is reopened by
            // path below.
            var filePath = _output.Name;

            DataSet dataset = new DataSet(EvsanoSurveyAdaptorSharedInfo.DataSet_Export_Name);
            // Each section is skipped once the observer is aborted or its parameter is off; both
            // default to false.
            if (!observer.Aborted && config.GetBoolParameter(INCLUDETIMEQUOTAS, false))
            {
                ExportQuotaSettings(dataset);
            }
            
            if (!observer.Aborted && config.GetBoolParameter(INCLUDEFIELDOPTIONS, false))
            {
                ExportFieldOptions(dataset);
            }

            // Nothing is written when no section produced a table, so the output file keeps
            // whatever the closed stream left.
            if (dataset.Tables.Count > 0)
            {
                // QtQuotaId is dropped from the Stratum table before writing.
                if (dataset.Tables.Contains("Stratum"))
                    dataset.Tables["Stratum"].Columns.Remove("QtQuotaId");
                using (FileStream f = new FileStream(filePath, FileMode.Create))
                {
                    // The XML is written as UTF-16.
                    using (XmlTextWriter w = new XmlTextWriter(f, System.Text.Encoding.Unicode))
                    {
                        dataset.WriteXml(w);
                    }
                }
            }
        }

        /// <summary>
        /// Exports quota definition settings
        /// </summary>
        /// <param name="_dataset"></param>
        private void ExportQuotaSettings(DataSet _dataset)
        {
            QuotasDefinition qdef = new QuotasDefinition();
            qdef.FillGlobalQuotas(this.ClientId, this.ProjectId, _dataset, EvsanoSurveyAdaptorSharedInfo.GlobalQuotas_Table);
            qdef.FillQuotasSettings(this.ClientId, this.ProjectId, _dataset, EvsanoSurveyAdaptorSharedInfo.QuotaSettings_Table);
            qdef.FillStratum(this.ClientId, this.ProjectId, _dataset, EvsanoSurveyAdaptorSharedInfo.QuotasStratum_Table);
        }

        /// <summary>
        /// Exports field options
        /// </summary>
        /// <param name="_dataset"></param>
        private void ExportFieldOptions(DataSet _dataset)
        {
            Torrira.Business.DataProcessing.Project.FieldOption field = new FieldOption();
            field.Fill(this.ClientId, this.ProjectId, config.UserId, _dataset, EvsanoSurveyAdaptorSharedInfo.Cbt_FieldOptions_Table);
        }
        /// <summary>
        /// Exports a Evsano Survey project.
        /// </summary>
        /// <param name="_clientId">Acuity Resolution clent id. It is the active client database id</param>
        /// <param name="_projectId">Evsano Resolution Survey project id</param>
        /// <param name="_sourceFileName">Not used</param>
        /// <param name="_output">Output stream</param>
        /// <param name="_config">Export task configuration</param>
        /// <param name="_observer">Export task observer</param>
        public void Execute(int _clientId, int _projectId, string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            Initialize(_clientId, _projectId, _config, _observer);
            try
            {
                // ---------------- prepare for export of data

                _output.Close();
                ExportProjectSettings((FileStream)_output);
            }
            catch (Exception e)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(e.Message + " \r\n  " + e.StackTrace, e);
                throw;
            }

            finally
            {
                // Runs whether the export succeeded or failed.
                Finalize();
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;
            }
        }
        public void ExecuteForIncludingAttachedFiles(string zipFilePath)
        {
            ExtractRespondentAttachedFiles(zipFilePath);
        }
    
        /// <summary>
        /// Gets the name of the Evsano Survey supported export format name
        /// </summary>
        public override string SupportedFormat
        {
            get
            {
                return "EvsanoSurvey";
            }
        }

        /// <summary>
        /// Gets the export task configuration
        /// </summary>
        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get
            {
                return (DTSBaseExportTaskConfiguration)this.config;
            }
        }

    }
}
