/*
 * Exports project data to a .sav file for a MarketSight dataset and records the extraction.
 * ExecuteTask opens a connection and a transaction, and takes an exclusive app lock named after
 * the dataset id, so tasks taking that lock for the same dataset do not overlap. It may build an
 * XML pivot file, then runs the export adaptor, creates a dataset extraction record and attaches
 * the exported respondent ids. Unless ReplaceCases is set, respondents already in the dataset are
 * wrapped in a RespondentSet so the export can leave them out. The transaction is committed only
 * after all of this succeeds.
 */
using Evsano.API.Enums;
using Torrira.Business.DataProcessing;
using Torrira.Business.DataProcessing.DTS.Adaptor;
using Torrira.Diagnostic;
using Evsano.Data;
using Torrira.Business.DataProcessing.Adaptor;
using Torrira.Business.DataProcessing.Adaptor.MarketSight;
using System;
using System.IO;
using System.Linq;
using System.Transactions;
using System.Data.SqlClient;

namespace Torrira.Task.Business.DTS
{
    [Serializable]
    public class MarketSightExportTask : DTSRemoteTask
    {
        #region Constants
        /// <summary>
        /// Format name used to get the adaptor that writes the pivot file.
        /// </summary>
        private const string xmlAdaptorString = "XML";
        private const string savAdaptorString = "sav";
        #endregion

        #region Fields
        /// <summary>
        /// Tracks the pivot export separately so its abort or failure can be copied onto the main
        /// DTS observer.
        /// </summary>
        private DTSTaskObserver xmlTaskObserver;
        #endregion

        #region Constructors
        public MarketSightExportTask(int clientId, int taskId, int projectId, string taskName, DTSTaskConfiguration config, TaskObserver observer)
            : base(clientId, taskId, projectId, taskName, config, observer)
        {

        }
        #endregion

        #region ExecuteTask
        protected override void ExecuteTask()
        {
            string xmlFileName = string.Empty;
            // A new GUID keys both the pivot and .sav names of this run.
            string fileKey = Guid.NewGuid().ToString();
            int extractionId = -1;
            DataContext.System.GetClient(this.ClientId, true);
            if (this.config != null)
            {
                this.task = DTSTaskFactory.CreateExportTask(this.config.DataFormat);
                if (this.task != null)
                {
                    var outputRootDir = this.config.GetStringParameter("OutputFileDir", TaskFactory.TempFolder);
                    this.DataFormat = this.config.DataFormat;

                    // The lock is requested with the Transaction owner, so it is held for the life
                    // of this transaction.
                    using (var conn = DataContext.Config.CreateNewEvsanoConnection())
                    {
                        conn.Open();
                        using (var transaction = conn.BeginTransaction())
                        {
                            // Without dataset info, extractionId stays -1, no lock is taken, and
                            // the export still proceeds after a warning.
                            var datasetInfo = DataContext.Current.MarketSight.GetDatasetInfo(this.ProjectId, false);
                            if (datasetInfo != null)
                            {
                                extractionId = datasetInfo.Id;
                                var lockName = $"MarketSightDatasetExtraction_{extractionId}";
                                var lockResult = DataContext.System.GetAppLock(conn, transaction, lockName, "Exclusive", "Transaction");
                                // Non-negative result codes count as granted. A negative code
                                // throws before any export, and the uncommitted transaction is
                                // disposed with the using block.
                                if (lockResult >= 0)
                                {
                                    Logger.Info($"Lock \"{lockName}\" granted with result code: {lockResult}", taskId, nameof(MarketSightExportTask));
                                }
                                else
                                {
                                    throw new Exception($"Could not retrieve lock \"{lockName}\". Result code: {lockResult}");
                                }
                            }
                            else
                            {
                                Logger.Warning(taskId, nameof(MarketSightExportTask), $"datasetInfo is null (itemId: {ProjectId}, isProject: {false})");
                            }

                            if (!outputRootDir.EndsWith(@"\")) outputRootDir += @"\";
                            // The type comes from an integer parameter and defaults to
                            // AppendVariables, in which case no pivot file is built and
                            // xmlFileName stays empty.
                            var marketSightExtractionType = (MarketSightExtractionType)config.GetIntParameter("MarketSightExtractionType", (int)MarketSightExtractionType.AppendVariables);
                            // The XML pivot file is built only for extraction types other than
                            // AppendVariables (the variables alone, no case).
                            if (marketSightExtractionType != MarketSightExtractionType.AppendVariables)
                            {
                                Logger.Info("Marketsight creation of xml respondent data started!");
                                if (((DTSBaseExportTaskConfiguration)this.config).IsExportXmlPivotFileRequired)
                                {
                                    // The pivot file is keyed only by the GUID, without the
                                    // project's output name.
                                    xmlFileName = outputRootDir + this.config.ReplaceFileNameVariables(CreateUniqueFileName(fileKey, ".xml"));

                                    var xmlTask = DTSTaskFactory.CreateExportTask(MarketSightExportTask.xmlAdaptorString);

                                    FileStream xmlFile = null;
                                    this.xmlTaskObserver = new DTSTaskObserver("##ExportToXML## " + xmlFileName, this.config.UserId, this.ProjectId);
                                    try
                                    {
                                        xmlFile = new FileStream(xmlFileName, FileMode.Create);
                                        xmlTask.Execute(this.ClientId, this.ProjectId, "", xmlFile, (DTSBaseExportTaskConfiguration)this.config, this.xmlTaskObserver);

                                        // Progress reaches 50 only when the XML adaptor returns
                                        // without throwing.
                                        this.observer.Progress = 50;
                                    }
                                    catch (Exception ex)
                                    {
                                        // The exception is recorded on the XML observer but not
                                        // logged or rethrown here.
                                        this.xmlTaskObserver.Success = false;
                                        this.xmlTaskObserver.Error = new DTSTaskException(ex.Message, ex);
                                    }
                                    finally
                                    {
                                        if (xmlFile != null)
                                            xmlFile.Close();
                                    }

                                    // An abort takes precedence over a failure; either one is
                                    // mirrored onto the main DTS observer.
                                    if (this.xmlTaskObserver.Aborted)
                                    {
                                        this.observer.DTSObserver.Abort();
                                    }
                                    else if (!this.xmlTaskObserver.Success)
                                    {
                                        this.observer.DTSObserver.Success = false;
                                        this.observer.DTSObserver.Error = this.xmlTaskObserver.Error;
                                    }

                                    // Returns without committing and without throwing, so the task
                                    // ends with the error only on the DTS observer.
                                    if (!this.xmlTaskObserver.Success || this.xmlTaskObserver.Aborted)
                                    {
                                        return;
                                    }
                                }
                                Logger.Info("Marketsight creation of xml respondent data done!");
                            }


                            FileStream archiveFile = null;
                            if (this.task != null)
                            {
                                // The output name always ends in ".sav", whatever format selected
                                // the adaptor.
                                string ext = ".sav";
                                string outFileName = this.config.ReplaceFileNameVariables(CreateUniqueFileName(fileKey, ext));
                                string outFilePath = Path.Combine(outputRootDir, outFileName);

                                this.observer.DTSObserver.CreatedOn = DateTime.Now;
                                // The title gets the directory and GUID key, not the full .sav
                                // file name.
                                this.observer.DTSObserver.Title += " " + Path.Combine(outputRootDir, fileKey);

                                try
                                {
                                    if (this.task is DTSBaseTask _dtsTask)
                                    {
                                        // A fresh set is assigned on each run, and its ids are
                                        // read back through GetIds after the export.
                                        _dtsTask.Respondents = new DTSRespondentSet();
                                        // Unless cases are replaced, respondents already held in
                                        // the dataset are wrapped in a RespondentSet so the export
                                        // can leave them out, which makes the extraction
                                        // incremental.
                                        if (!marketSightExtractionType.HasFlag(MarketSightExtractionType.ReplaceCases))
                                        {
                                            // Ids already held for extractionId are loaded into a
                                            // hash set; with no dataset info this lookup uses -1.
                                            var existingRespondentIds = DataContext.Current.MarketSight.GetDatasetRespondentIds(extractionId).ToHashSet();
                                            _dtsTask.Respondents = new RespondentSet(_dtsTask.Respondents, existingRespondentIds);
                                        }
                                    }

                                    // In both cases no stream is passed. With the generate flag,
                                    // the full .sav path goes through "OutputFileName" and the
                                    // adaptor gets the pivot name; otherwise the .sav path is the
                                    // file name argument.
                                    if (((DTSBaseExportTaskConfiguration)this.config).IsExportGenerateOutputFile)
                                    {
                                        this.config.SetParameter("OutputFileName", outFilePath);
                                        ((IDTSExportTask)this.task).Execute(this.ClientId, this.ProjectId, xmlFileName, null, (DTSBaseExportTaskConfiguration)this.config, this.observer.DTSObserver);
                                    }
                                    else
                                    {
                                        ((IDTSExportTask)this.task).Execute(this.ClientId, this.ProjectId, outFilePath, null, (DTSBaseExportTaskConfiguration)this.config, this.observer.DTSObserver);
                                    }

                                    this.observer.DTSObserver.TerminatedOn = DateTime.Now;

                                    //delete xml file after task
                                    if (File.Exists(xmlFileName))
                                        File.Delete(xmlFileName);

                                    // Only a .sav file under the temp folder is registered as an
                                    // output.
                                    if (outFilePath.StartsWith(TaskFactory.TempFolder))
                                        this.AddOutputFile(outFilePath);

                                    // The record stores the bare .sav file name rather than its
                                    // full path, along with the project name, survey folder path
                                    // and extraction type. The returned id is used below to attach
                                    // respondents.
                                    var extractionInfoId = DataContext.Current.MarketSight.CreateDatasetExtraction(
                                        ProjectId,
                                        false,
                                        this.config.ProjectName,
                                        DataContext.Current.Survey.GetSurveyFolderPath(ProjectId),
                                        outFileName,
                                        marketSightExtractionType);

                                    if (this.task is DTSBaseTask dtsTask)
                                    {
                                        if (dtsTask.Respondents == null)
                                        {
                                            Logger.Warning(taskId, nameof(MarketSightExportTask), $"Respondents is null (extractionId: {extractionInfoId})");
                                        }
                                        else
                                        {
                                            // The exported respondent ids are attached to the
                                            // newly created extraction record.
                                            DataContext.Current.MarketSight.AddDatasetExtractionRespondents(extractionInfoId, dtsTask.Respondents.GetIds());
                                        }
                                    }
                                    else
                                    {
                                        Logger.Warning(taskId, nameof(MarketSightExportTask), $"task is not DTSBaseTask (extractionId: {extractionInfoId})");
                                    }

                                    this.observer.Progress = 100;
                                }
                                catch (Exception ex)
                                {
                                    this.observer.DTSObserver.Success = false;
                                    this.observer.DTSObserver.Error = new DTSTaskException(ex.Message, ex);
                                    // Rethrowing skips the commit, so the transaction is disposed
                                    // uncommitted.
                                    throw;
                                }
                                finally
                                {
                                    if (archiveFile != null)
                                        archiveFile.Close();
                                }
                            }
                            // Reached only when every step above completed without throwing or
                            // returning early.
                            transaction.Commit();
                        }
                    }
                    
                }
                else
                {
                    // Thrown before any connection is opened or lock taken.
                    throw new Exception("Cannot create results extraction task");
                }
            }
            else
            {
                throw new Exception("Invalid results extraction configuration");
            }           
        }
        #endregion
    }
}
