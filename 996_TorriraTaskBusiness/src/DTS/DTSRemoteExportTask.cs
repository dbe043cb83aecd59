/*
 * Exports a project's results through an adaptor chosen from config.DataFormat. The Archive format
 * is handed straight to AddArchiveExtractionToOutputFiles. Other formats may first write an
 * intermediate XML pivot file with a separate XML adaptor in ExportXmlPivotFile. The chosen
 * adaptor then runs against that pivot file and an output path built from a unique key, the output
 * directory and a cleaned file name. Outcomes are written to the shared observer, produced files
 * are registered with AddOutputFile, and the pivot file is either kept (XML) or deleted after its
 * side files are collected. Respondent attachments are zipped last when requested.
 */
using Evsano.API.Enums;
using Torrira.Business.DataProcessing;
using Torrira.Diagnostic;
using Evsano.Data;
using Torrira.Business.DataProcessing.Adaptor;
using Torrira.Util;
using System;
using System.IO;
using System.Reflection;
using Evsano.Utilities;
using Evsano.API.Survey;
using Evsano.API.DTO;

namespace Torrira.Task.Business.DTS
{
    [Serializable]
    public class DTSRemoteExportTask : DTSRemoteTask
    {
        #region Constants
        /// <summary>
        /// Format name passed to DTSTaskFactory to get the adaptor that writes the pivot file.
        /// </summary>
        private const string xmlAdaptorString = "XML";
        /// <summary>
        /// Suffix of the attachment archive, which is prefixed with a fresh unique key in
        /// ExecuteTask.
        /// </summary>
        private const string respondentAttachmentFileName = "Files.zip";
        #endregion

        #region Fields
        /// <summary>
        /// Set by ExportXmlPivotFile and read afterwards by ExecuteTask to decide whether the main
        /// export may continue; it stays null when no pivot file was needed.
        /// </summary>
        private DTSTaskObserver xmlTaskObserver;
        #endregion

        #region Constructors
        public DTSRemoteExportTask(int clientId, int taskId, int projectId, string taskName, DTSTaskConfiguration config, TaskObserver observer)
            : base(clientId, taskId, projectId, taskName, config, observer)
        {
            // Excel is swapped to CSVeX at construction unless MergeMultipleOpenEnd is set, so
            // ExecuteTask later gets the CSVeX adaptor and GetDataFormatExtension returns ".csv".
            if (config.DataFormat == ExtractionFormat.Excel.ToString() && !config.GetBoolParameter("MergeMultipleOpenEnd", false))
            {
                config.DataFormat = "CSVeX";
            }
        }
        #endregion

        /// <summary>
        /// Returns the extension with a leading dot. Access and Excel read it from the
        /// "AccessFormat" and "Excel" parameters (defaults mdb and xlsx). Any other format uses the
        /// lower-cased format name with "csvex" turned into "csv"; for example "CSVeX" gives ".csv"
        /// and "SPSS" would give ".spss".
        /// </summary>
        private string GetDataFormatExtension(string dataFormat)
        {
            string ext = "";

            if (dataFormat == ExtractionFormat.XML.ToString())
            {
                ext = "xml";
            }
            else if (dataFormat == ExtractionFormat.Access.ToString())
            {
                ext = this.config.GetStringParameter("AccessFormat", "mdb");
            }
            else if (dataFormat == ExtractionFormat.Excel.ToString())
            {
                ext = this.config.GetStringParameter("Excel", "xlsx");
            }
            else
            {
                ext = config.DataFormat.ToLower().Replace("csvex", "csv");
            }

            return "." + ext;
        }

        #region AddArchiveExtractionToOutputFiles
        /// <summary>
        /// Archive path. The output name is cleaned (diacritics removed, file name variables
        /// replaced, spaces turned into underscores) and written, together with the unique key,
        /// directory and temp folder, onto the configuration. The adaptor then runs with an empty
        /// pivot name and no stream. With key "K1", directory "C:\out\" and name "My Data" (no
        /// variables), the registered file is "C:\out\K1My_Data.zip".
        /// </summary>
        private void AddArchiveExtractionToOutputFiles()
        {
            string fileKey = TaskFactory.UniqueFileKey;
            string xmlFileName = "";
            string directory = config.GetStringParameter("OutputFileDir", TaskFactory.TempFolder);
            // Paths in this class are built by plain string concatenation, so the directory needs
            // its trailing backslash.
            if (!directory.EndsWith(@"\")) directory += @"\";

            string outputFileName = config.GetStringParameter("OutputFileName", Name);
            // The configuration must be a DTSBaseExportTaskConfiguration, or this cast throws
            // InvalidCastException.
            DTSBaseExportTaskConfiguration archiveConfig = (DTSBaseExportTaskConfiguration)config;
            outputFileName = Html.RemoveDiacritics(outputFileName);
            outputFileName = config.ReplaceFileNameVariables(outputFileName).Replace(" ", "_");
            DestinationFileName = outputFileName;
            archiveConfig.UniqueFileKey = fileKey;
            archiveConfig.OutputFileDir = directory;
            archiveConfig.OutputFileName = outputFileName;
            archiveConfig.TempFolder = TaskFactory.TempFolder;
            string archiveFilePath = directory + fileKey + outputFileName + ".zip";
            ((IDTSExportTask)this.task).Execute(this.ClientId, this.ProjectId, xmlFileName, null, archiveConfig, this.observer.DTSObserver);
            this.AddOutputFile(archiveFilePath);
        }
        #endregion

        #region ExportXmlPivotFile
        // The DTSC has the concept of an 'intermediate xml pivot file' to allow 
        // flexibility in structuring multiple interview data more efficiently.
        private string ExportXmlPivotFile(string fileKey, string directory, string destinationFileName)
        {
            // The pivot base name is the unique key followed by the cleaned destination name, for
            // example "K1" and "My Data" give "K1My_Data". It is then passed with ".xml" to
            // CreateUniqueFileName.
            string pivotfileName = fileKey + Html.RemoveDiacritics(destinationFileName).Replace(" ", "_");
            string xmlFileName = directory + config.ReplaceFileNameVariables(CreateUniqueFileName(pivotfileName, ".xml"));

            var xmlTask = DTSTaskFactory.CreateExportTask(DTSRemoteExportTask.xmlAdaptorString);
            FileStream xmlFile = null;
            // A separate observer tracks the XML step, so its outcome can be checked and then
            // copied onto the main DTS observer.
            xmlTaskObserver = new DTSTaskObserver("##ExportToXML## " + xmlFileName, this.config.UserId, this.ProjectId);
            try
            {
                xmlFile = new FileStream(xmlFileName, FileMode.Create);
                xmlTask.Execute(this.ClientId, this.ProjectId, "", xmlFile, (DTSBaseExportTaskConfiguration)this.config, this.xmlTaskObserver);
                // Progress reaches 50 only when the XML adaptor returns without throwing.
                this.observer.Progress = 50;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. It is recorded on the XML observer as a
                // DTSTaskException, and the checks below pass it on to the main observer.
                Logger.Error(ex);
                this.xmlTaskObserver.Success = false;
                this.xmlTaskObserver.Error = new DTSTaskException(ex.Message, ex);
            }
            finally
            {
                // Closing in finally releases the file even on failure, so it is not held open
                // when its path is later handed to the main adaptor.
                if (xmlFile != null)
                    xmlFile.Close();
            }

            // An abort takes precedence over a failure; either one is mirrored onto the main DTS
            // observer.
            if (this.xmlTaskObserver.Aborted)
            {
                this.observer.DTSObserver.Abort();
            }
            else if (!this.xmlTaskObserver.Success)
            {
                this.observer.DTSObserver.Success = false;
                this.observer.DTSObserver.Error = this.xmlTaskObserver.Error;
            }
            // The path is returned even when the export failed, so the caller must inspect
            // xmlTaskObserver before using it.
            return xmlFileName;
        }
        #endregion

        #region ExecuteTask
        /// <summary>
        /// Throws when the configuration is null or no adaptor exists for the format. Errors from
        /// the main export are recorded on the DTS observer and rethrown. A failed or aborted pivot
        /// export instead makes the method return quietly.
        /// </summary>
        protected override void ExecuteTask()
        {
            string xmlFileName = string.Empty;
            string outputFileName = string.Empty;

            if (this.config != null)
            {
                // The format here may already be CSVeX instead of Excel because of the
                // constructor.
                this.task = DTSTaskFactory.CreateExportTask(this.config.DataFormat);
                if (this.task != null)
                {
                    DataFormat = this.config.DataFormat;

                    if (this.config.DataFormat == ExtractionFormat.Archive.ToString())
                    {
                        AddArchiveExtractionToOutputFiles();
                    }
                    else
                    {
                        // One key prefixes both the pivot file and the output file, so files from
                        // the same run share a name stem.
                        string pivotFileKey = TaskFactory.UniqueFileKey;
                        outputFileName = config.GetStringParameter("OutputFileName", this.Name);
                        string directory = config.GetStringParameter("OutputFileDir", TaskFactory.TempFolder);
                        // Logged only when a non-default output directory is configured.
                        if (directory != TaskFactory.TempFolder)
                            Logger.Info($"OutputFileDir config: {directory}");
                        if (!directory.EndsWith(@"\"))
                            directory += @"\";

                        if (((DTSBaseExportTaskConfiguration)this.config).IsExportXmlPivotFileRequired)
                        {
                            var pivotFileName = this.ExportXmlPivotFile(pivotFileKey, directory, outputFileName);
                            // Stops without producing further files, including respondent
                            // attachments, when the pivot step aborted or failed; its error is
                            // already on the DTS observer.
                            if (this.xmlTaskObserver == null || this.xmlTaskObserver.Aborted || !this.xmlTaskObserver.Success)
                                return;
                            // When no pivot file is required, xmlFileName stays empty and the
                            // adaptor gets an empty pivot name.
                            xmlFileName = pivotFileName;
                        }

                        // ProjectName is filled from the survey before the output path is built
                        // and before the adaptor runs.
                        SurveyDTO survey = DataContext.Current.Survey.GetSurvey(this.ProjectId);
                        config.ProjectName = survey.Name;

                        FileStream sourceFile = null;
                        if (this.task != null)
                        {
                            string fileKey = pivotFileKey;
                            // For example "K1" plus "My Data" gives "K1My_Data", and the XML
                            // format then makes it "K1My_Data_structure".
                            fileKey += Html.RemoveDiacritics(outputFileName).Replace(" ", "_"); // add output file name to post-fix for clarity
                            if (this.config.DataFormat == ExtractionFormat.XML.ToString())
                            {
                                // Keeps the XML output's name apart from the pivot file, which is
                                // built from the same key and the same ".xml" extension.
                                fileKey += "_structure";
                            }

                            string ext = GetDataFormatExtension(this.config.DataFormat);

                            string outputFilePath = directory + this.config.ReplaceFileNameVariables(CreateUniqueFileName(fileKey, ext));
                            this.observer.DTSObserver.CreatedOn = DateTime.Now;
                            this.observer.DTSObserver.Title += " " + outputFilePath;

                            try
                            {
                                // When true, this method creates the output itself and the adaptor
                                // gets the pivot file name plus a stream. When false, the adaptor
                                // gets the output path as its file name argument and no stream.
                                if (((DTSBaseExportTaskConfiguration)this.config).IsExportGenerateOutputFile)
                                {
                                    if (this.config.DataFormat == ExtractionFormat.Access.ToString())
                                    { 
                                        // Access output starts as a copy of an embedded template
                                        // database whose resource name ends with the extension,
                                        // for example ".mdb" gives "...Resources.Database.mdb".
                                        // The path is handed over through "OutputDBFile", and
                                        // sourceFile stays null.
                                        string resourceName = $"Torrira.Task.Business.Resources.Database{ext}";
                                        FileHelper.WriteStreamToFile(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName), outputFilePath);
                                        config.SetParameter("OutputDBFile", outputFilePath);
                                    }
                                    else
                                    {
                                        sourceFile = new FileStream(outputFilePath, FileMode.Create);
                                    }

                                    if (this.config.DataFormat == ExtractionFormat.Excel.ToString())
                                    {
                                        // The Excel export also writes a CSV next to the
                                        // main file, using the same key.
                                        string outputCSVFileName = directory + this.config.ReplaceFileNameVariables(CreateUniqueFileName(fileKey, ".csv"));
                                        // The CSV path is built from the same key as the main
                                        // output and passed to the adaptor through
                                        // "OutputCsvFileName".
                                        this.config.SetParameter("OutputCsvFileName", outputCSVFileName);
                                    }

                                    // The "OutputFileName" parameter, read as a bare name at the
                                    // start of this branch, now holds the full output path for the
                                    // adaptor.
                                    this.config.SetParameter("OutputFileName", outputFilePath);

                                    ((IDTSExportTask)this.task).Execute(this.ClientId, this.ProjectId, xmlFileName, sourceFile, (DTSBaseExportTaskConfiguration)this.config, this.observer.DTSObserver);
                                }
                                else
                                {
                                    ((IDTSExportTask)this.task).Execute(this.ClientId, this.ProjectId, outputFilePath, null, (DTSBaseExportTaskConfiguration)this.config, this.observer.DTSObserver);
                                }
                                this.observer.DTSObserver.TerminatedOn = DateTime.Now;
                                // These delivery settings are copied from the parameters onto the
                                // task only after the export returns; CreateArchive defaults to
                                // true and the others to false.
                                this.SendOutFile = this.config.GetBoolParameter("SendOutFile", false);
                                this.CreateArchive = this.config.GetBoolParameter("CreateArchive", true);
                                this.EncryptArchiveWithPGP = this.config.GetBoolParameter("EncryptWithPGP", false);
                                this.PGPArchivePassword = this.config.GetParameter("PGPPassphrase");
                                // The destination name is the original output name with its
                                // variables replaced, without the key prefix or extension.
                                this.DestinationFileName = this.config.ReplaceFileNameVariables(outputFileName);

                                if (this.config.DataFormat == ExtractionFormat.XML.ToString())
                                {
                                    // For XML the pivot file itself is kept and registered as an
                                    // output.
                                    this.AddOutputFile(xmlFileName);
                                }
                                else
                                {
                                    if (this.config.DataFormat == ExtractionFormat.TXT.ToString())
                                    {
                                        // The TXT adaptor writes its definition files beside the pivot file
                                        // under the same base name; only those that exist are
                                        // returned.
                                        foreach (var ext2 in new string[] { ".spl", ".SSS", ".SSS.xml", ".sps", ".sas", ".sct", ".qax", ".run", ".var", ".adl"})
                                        {
                                            // Every ".xml" in the pivot path is replaced, so
                                            // "C:\out\K1My_Data.xml" with ".sps" gives
                                            // "C:\out\K1My_Data.sps".
                                            var file = xmlFileName.Replace(".xml", ext2);
                                            if (File.Exists(file))
                                            {
                                                AddOutputFile(file);
                                            }
                                        }
                                    }

                                    // Deletes the pivot file for every non-XML format once its
                                    // side files are collected; an empty name simply fails the
                                    // existence check.
                                    if (File.Exists(xmlFileName))
                                        File.Delete(xmlFileName);
                                }

                                // Only an output placed under the temp folder is registered; a
                                // file written to a separately configured OutputFileDir is left
                                // where it is.
                                if (outputFilePath.StartsWith(TaskFactory.TempFolder))
                                    this.AddOutputFile(outputFilePath);
                                this.observer.Progress = 100;
                            }
                            catch (Exception ex)
                            {
                                // The failure is recorded on the DTS observer before rethrowing,
                                // and the finally block closes any stream created above.
                                this.observer.DTSObserver.Success = false;
                                this.observer.DTSObserver.Error = new DTSTaskException(ex.Message, ex);
                                throw;
                            }
                            finally
                            {
                                if (sourceFile != null)
                                    sourceFile.Close();
                            }
                        }
                    }
                }
                else
                {
                    // Raised outside any catch in this method, so it reaches the caller.
                    throw new Exception("Cannot create results extraction task");
                }
            }
            else
            {
                throw new Exception("Invalid results extraction configuration");
            }

            // do not include Market Sight respondent files for now as ambiguity in file location causes difficulty in file merging
            if (this.config.DataFormat != ExtractionFormat.MarketSight.ToString() && this.config.GetBoolParameter("IncludeRespondentFiles", false))
            {
                // NOTE: This file has to be created after main file because it is dependant on the data
                string res = TaskFactory.UniqueFileKey + DTSRemoteExportTask.respondentAttachmentFileName;
                // The attachment archive always goes to the temp folder under a fresh unique key.
                // It is created after the main export because its contents depend on the exported
                // data, and it is skipped for MarketSight.
                string fileName = System.IO.Path.Combine(TaskFactory.TempFolder, res);
                ((IDTSExportTask)this.task).ExecuteForIncludingAttachedFiles(fileName);
                this.AddOutputFile(fileName);
            }
        }
        #endregion
    }
}
