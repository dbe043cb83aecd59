using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.IO;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using Torrira.DTS.Adaptor;
using Torrira.DTS.Importation;

using Torrira.Task.BaseLib;

using ADODB;
using ADOX;
using Torrira.Web.Messaging;
using Torrira.DTS.Configuration;
using ImportTaskConfigurationDTO = Evsano.API.Projects.DTO.ImportTaskConfigurationDTO;

namespace Torrira.DTS
{
    /// <summary>
    /// Implements the various service operations supported by the
    /// Torrira Data Transformation Service (TorriraDTS)
    /// </summary>
    public class DataTransformationService
    {
        #region Consts
        /// <summary>
        /// Connection string for Access databases
        /// </summary>
        private const string CONNECTION_STRING = "Provider=Microsoft.Jet.OLEDB.4.0; User Id=; Password=; Data Source={0};";


        #endregion

        #region Private Members
        private SortedList supportedExportationFormats = null;
        private SortedList supportedImportationFormats = null;
        private TaskClient remoteTaskClient;
        private OleDbConnection _ourConnection;

        private OleDbConnection Connection
        {
            get
            {
                return _ourConnection;
            }
            set
            {
                _ourConnection = value;
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Default constructor
        /// </summary>
        public DataTransformationService()
        {
            // The adaptors folder is set on the static factory before any task is built. This
            // matters because GetImportationPreview creates tasks through that factory.
            DTSTaskFactory.WorkingDir = SystemConfiguration.GetAdaptorsDirectory((string)null);
            remoteTaskClient = new TaskClient();
            remoteTaskClient.Connect(SystemConfiguration.TaskServerAddress, SystemConfiguration.TaskServerPort);
        }
        #endregion

        private const string ACCESS_SUFFIXE_MENTION = "_M_";
        private const string ACCESS_PREFIXE_OPENENDS = "_O_";

        /// <summary>
        /// Local Method
        /// Retrieve the table fields available, in upper case, with the mention suffix removed
        /// </summary>
        /// <param name="_source"></param>
        /// <param name="_table"></param>
        /// <returns></returns>
        public List<string> GetTableFields(string _source, string _table)
        {
            // Returns null rather than an empty list when the source is not an .mdb file or no
            // table is given. The extension test is case-insensitive because of ToUpper.
            if (!_source.ToUpper().EndsWith(".MDB") || String.IsNullOrEmpty(_table))
            {
                return null;
            }
            List<string> columnNames = new List<string>();
            ADODB.Connection cn = new ADODB.ConnectionClass();
            cn.Open(String.Format(CONNECTION_STRING, _source), "", "", 0);
            Catalog cat = new CatalogClass();
            cat.ActiveConnection = cn;
            // Indexing the ADOX Tables collection by a name that is not in the catalog raises a
            // COM error instead of returning null.
            foreach (Column col in cat.Tables[_table].Columns)
            {
                // The name is cut at the first "_M_", so "Q1_M_2" becomes "Q1". After
                // upper-casing, "q1" and "Q1_M_3" both map to "Q1" and appear once. The list keeps
                // the order in which each name first appears.
                string columnName = col.Name.IndexOf(ACCESS_SUFFIXE_MENTION) != -1 ? col.Name.Remove(col.Name.IndexOf(ACCESS_SUFFIXE_MENTION)) : col.Name;
                if (!columnNames.Contains(columnName.ToUpper()))
                {
                    columnNames.Add(columnName.ToUpper());
                }
            }
            cn.Close();
            return columnNames;
        }

        /// <summary>
        /// Local Method - Retrieves all the tables of the database
        /// </summary>
        /// <returns></returns>
        public AccessData FillTablesForSpecificDatabase(string _dbName, string _source)
        {
            AccessData obj = new AccessData();
            obj.TableStringList = null;

            Connection = new OleDbConnection(string.Format(CONNECTION_STRING, _source));

            Connection.Open();
            // The fourth restriction value, "TABLE", limits the schema rows to user tables, so
            // views and system tables are left out.
            DataTable schemaTable = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            Connection.Close();

            // Builds a comma-joined list in schema order. Tables A, B and C give "A,B,C", because
            // no comma is added after the last row. With no tables, TableStringList stays null and
            // FirstTableName stays empty.
            int tabeIndex = 0;
            DataRow schemaRow;
            obj.FirstTableName = String.Empty;
            foreach (object row in schemaTable.Rows)
            {
                schemaRow = (DataRow)row;
                string tableName = (string)schemaRow["TABLE_NAME"];

                tabeIndex++;
                obj.TableStringList += tableName;
                if (tabeIndex != schemaTable.Rows.Count)
                {
                    obj.TableStringList += ",";
                }


                // Only the first schema row sets FirstTableName.
                if (tabeIndex == 1)
                {
                    obj.FirstTableName = tableName;
                }

            }

            if (obj.TableStringList != null)
            {
                obj.TableStringList.Remove(obj.TableStringList.Length - 1, 1);
            }
            Connection.Close();
            return obj;
        }


        #region File access

        private DataTable CreateFilesDataSource()
        {
            DataTable tab = new DataTable();
            tab.Columns.Add("filename", typeof(string));
            tab.Columns.Add("size", typeof(string));
            tab.Columns.Add("type", typeof(int));
            tab.Columns.Add("modified", typeof(string));
            return tab;
        }

        private DataTable GetFiles(string _folder)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(_folder);
            FileInfo[] fileInfos = dirInfo.GetFiles();
            DataTable dtSource = CreateFilesDataSource();
            foreach (FileInfo fi in fileInfos)
            {
                DataRow newDr = dtSource.NewRow();
                newDr["filename"] = fi.Name;
                // The size is shown in kilobytes with at most two decimals. For example, 1536
                // bytes gives "1.5" and 1024 bytes gives "1".
                double size = (double)fi.Length / 1024;
                newDr["size"] = size.ToString("0.##");
                // Every row from this listing has type 1, because only files are read and never
                // subfolders.
                newDr["type"] = 1;
                // The timestamp goes to a string in the current culture and is parsed back, then
                // written as month/day/year with a 12-hour clock and AM/PM.
                newDr["modified"] = DateTime.Parse(fi.LastWriteTime.ToString()).ToString("MM/dd/yyyy h:mm tt");
                dtSource.Rows.Add(newDr);
            }
            // Marks the new rows as Unchanged, so consumers see no pending changes.
            dtSource.AcceptChanges();
            return dtSource;
        }

        #endregion


        /// <summary>
        /// Launches an asynchronous data export
        /// </summary>
        /// <param name="_adaptorName">The adaptor to use</param>
        /// <param name="_config">Export configuration</param>
        /// <returns>The id of the started task</returns>
        public string Export(string _adaptorName, DTSBaseExportTaskConfiguration _config, bool isWebApi)
        {

            // The task server receives the user and project ids as strings in the passport. These
            // are the same two values that GetActiveTasks and the saved-task queries filter on.
            TaskPassport taskPasspor = new TaskPassport(_config.UserId.ToString(), _config.ProjectId.ToString());

            string Format = "";
            if (isWebApi)
            {
                Format = _config.OutputFileFormat;
            }
            else
            {
                // This is a reverse lookup from adaptor name to format key. If the adaptor is not
                // in the list, IndexOfValue returns -1 and GetKey throws
                // ArgumentOutOfRangeException.
                int adaptaterNameIndex = SupportedExportationFormats.IndexOfValue(_adaptorName);
                Format = (string)SupportedExportationFormats.GetKey(adaptaterNameIndex);
            }
            // Example description: "##DTS_ExportingTo##: results.csv". The output name first has
            // its variables replaced. The same token is passed to the watch below.
            string taskDesc = "##DTS_ExportingTo##: " + _config.ReplaceFileNameVariables(_config.OutputFileName) + "." + Format;
            DTSRemoteExportTask remoteExportTask = new DTSRemoteExportTask(_adaptorName, _config, taskDesc, isWebApi);
            // The watch is registered with the task's own Id before the server runs it, so the
            // watch already exists when the task starts.
            TaskInBoxWatcherServer.AddNewTaskWatch(new TaskInBoxWatch(remoteExportTask.Id, "##DTS_ExportingTo##", taskDesc));
            return remoteTaskClient.TaskManager.ExecuteThreadedTask(taskPasspor, remoteExportTask);

        }

        /// <summary>
        /// Launches a synchronous data export
        /// </summary>
        /// <param name="_adaptorName">The adaptor to use</param>
        /// <param name="_config">Export configuration</param>
        public void ExportSynch(string _adaptorName, DTSBaseExportTaskConfiguration _config, bool isWebApi)
        {

            TaskPassport taskPasspor = new TaskPassport(_config.UserId.ToString(), _config.ProjectId.ToString());

            string Format = "";
            if (isWebApi)
            {
                Format = _config.OutputFileFormat;
            }
            else
            {
                int adaptaterNameIndex = SupportedExportationFormats.IndexOfValue(_adaptorName);
                Format = (string)SupportedExportationFormats.GetKey(adaptaterNameIndex);
            }
            string taskDesc = "##DTS_ExportingTo##: " + _config.ReplaceFileNameVariables(_config.OutputFileName) + "." + Format;
            DTSRemoteExportTask remoteExportTask = new DTSRemoteExportTask(_adaptorName, _config, taskDesc, isWebApi);
            TaskInBoxWatcherServer.AddNewTaskWatch(new TaskInBoxWatch(remoteExportTask.Id, "##DTS_ExportingTo##", taskDesc));
            remoteTaskClient.TaskManager.ExecuteNonThreadedTask(taskPasspor, remoteExportTask);

        }
        /// <summary>
        /// Launches an asynchronous data export
        /// </summary>
        /// <param name="adaptorName">The adaptor to use</param>
        /// <param name="sourceFileName">The Source File Path</param>
        /// <param name="config">Export configuration</param>
        /// <returns>The id of the started task</returns>
        public string Export(Guid taskId, string adaptorName, string sourceFileName, DTSBaseExportTaskConfiguration config, bool isWebApi)
        {
            TaskPassport taskPasspor = new TaskPassport(config.UserId.ToString(), config.ProjectId.ToString());
            string taskDesc = "##DTS_ExportingTo##: " + sourceFileName;
            DTSRemoteExportTask remoteExportTask = new DTSRemoteExportTask(taskId, adaptorName, config, taskDesc, isWebApi);
            // In this overload the watch is added only after the server returns an id. new Guid
            // throws FormatException if that id is not a GUID string.
            string taskStringId = remoteTaskClient.TaskManager.ExecuteThreadedTask(taskPasspor, remoteExportTask);
            TaskInBoxWatcherServer.AddNewTaskWatch(new TaskInBoxWatch(new Guid(taskStringId), "##DTS_ExportingTo##", taskDesc));
            return taskStringId;
        }



        /// <summary>
        /// Launches an asynchronous data importation
        /// </summary>
        /// <param name="adaptorName">The adaptor to use</param>
        /// <param name="sourceFileName">The path of the file to import</param>
        /// <param name="config">Importation configuration</param>
        /// <returns>The id of the started task</returns>
        public string Import(string adaptorName, string sourceFileName, DTSBaseImportTaskConfiguration config)
        {
            TaskPassport taskPasspor = new TaskPassport(config.UserId.ToString(), config.ProjectId.ToString());
            sourceFileName = ((DTSTaskConfiguration)config).ReplaceFileNameVariables(sourceFileName);
            string taskDesc = "##DTS_ImportingFrom##: " + sourceFileName;
            DTSRemoteImportTask remoteImportTask = new DTSRemoteImportTask(adaptorName, sourceFileName, config, taskDesc, false);

            // Only CSV and TXT adaptors are scanned for invalid characters, with a
            // case-insensitive name match. The exception is thrown before anything is sent to the
            // task server, so no task starts.
            if (adaptorName.Equals("TORRIRA.DTS.ADAPTOR.CSV", StringComparison.InvariantCultureIgnoreCase)
                || adaptorName.Equals("TORRIRA.DTS.ADAPTOR.TXT", StringComparison.InvariantCultureIgnoreCase))
            {
                if (remoteImportTask.VerifyFileForInvalidChar() > 0)
                {
                    throw new Exception("##InvalideCharInImportFile##");
                }
            }
            string taskStringId = remoteTaskClient.TaskManager.ExecuteThreadedTask(taskPasspor, remoteImportTask);
            TaskInBoxWatcherServer.AddNewTaskWatch(new TaskInBoxWatch(new Guid(taskStringId), "##DTS_ImportingFrom##", taskDesc));
            return taskStringId;
        }
        /// <summary>
        /// Launches an asynchronous data importation
        /// </summary>
        /// <param name="adaptorName">The adaptor to use</param>
        /// <param name="sourceFilePath">The Source File path</param>
        /// <param name="config">Importation configuration</param>
        /// <returns>The id of the started task, or an error key if the file holds invalid characters</returns>
        public string Import(Guid taskId, string adaptorName, string sourceFilePath, DTSBaseImportTaskConfiguration config)
        {
            TaskPassport taskPasspor = new TaskPassport(config.UserId.ToString(), config.ProjectId.ToString());
            // One variable carries either the error key or the task id from the server. Callers
            // have to tell the two apart. Note that this error key has no "##" markers, unlike the
            // exception text in the other overload.
            string InvalidCharMsg = string.Empty;
            sourceFilePath = ((DTSTaskConfiguration)config).ReplaceFileNameVariables(sourceFilePath);
            // Only the file name goes into the description, not the full path.
            string taskDesc = "##DTS_ImportingFrom##: " + Path.GetFileName(sourceFilePath);
            DTSRemoteImportTask remoteImportTask = new DTSRemoteImportTask(taskId, adaptorName, sourceFilePath, (DTSTaskConfiguration)config, taskDesc, false);

            if (adaptorName.Equals("TORRIRA.DTS.ADAPTOR.CSV", StringComparison.InvariantCultureIgnoreCase)
                || adaptorName.Equals("TORRIRA.DTS.ADAPTOR.TXT", StringComparison.InvariantCultureIgnoreCase))
            {
                if (remoteImportTask.VerifyFileForInvalidChar() > 0)
                {
                    InvalidCharMsg = "InvalideCharInImportFile";
                }
            }

            // The task is submitted only when no invalid characters were found. A blank id from
            // the server leaves the watch unregistered.
            if (String.IsNullOrWhiteSpace(InvalidCharMsg))
            {
                InvalidCharMsg = remoteTaskClient.TaskManager.ExecuteThreadedTask(taskPasspor, remoteImportTask);
                if (!String.IsNullOrWhiteSpace(InvalidCharMsg))
                {
                    TaskInBoxWatcherServer.AddNewTaskWatch(new TaskInBoxWatch(new Guid(InvalidCharMsg), "##DTS_ImportingFrom##", taskDesc));
                }
            }
            return InvalidCharMsg;
        }

        /// <summary>
        /// Launches a synchronous data preview
        /// </summary>
        /// <param name="_adaptorName">The adaptor to use</param>
        /// <param name="_sourceFileName">The path of the file to preview</param>
        /// <param name="_config">Preview configuration</param>
        /// <returns>The preview data</returns>
        public DataSet GetImportationPreview(string _adaptorName, string _sourceFileName, DTSBaseImportTaskConfiguration _config, bool isWebApi = false)
        {
            IDTSImportTask remoteImportTask;

            DataSet result;

            // The preview runs in this process through the factory and does not go through the
            // task server.
            remoteImportTask = DTSTaskFactory.CreateImportTask(_adaptorName);

            // The invalid-character check for CSV and TXT applies only to web API callers. It
            // fails with an ArgumentException that has no message, and this happens before any
            // preview work.
            if (isWebApi)
            {
                var tmpImpR = new DTSRemoteImportTask(_sourceFileName);
                if (_adaptorName.Equals("TORRIRA.DTS.ADAPTOR.CSV", StringComparison.InvariantCultureIgnoreCase)
                    || _adaptorName.Equals("TORRIRA.DTS.ADAPTOR.TXT", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (tmpImpR.VerifyFileForInvalidChar() > 0)
                    {
                        throw new ArgumentException();
                    }
                }
            }

            result = remoteImportTask.ExecutePreview(_sourceFileName, new InterviewerRespondentImporter(), _config);

            return result;
        }


        /// <summary>
        /// Gets a list of supported importation formats.
        /// </summary>
        /// <value>
        /// The SortedList contains adaptors name keyed on their supported format
        /// </value>
        public SortedList SupportedImportationFormats
        {
            get
            {
                // The list is loaded once on first access and cached. Callers get a shallow clone,
                // so adding or removing entries does not change the cache.
                if (supportedImportationFormats == null)
                {
                    supportedImportationFormats = DTSTaskFactory.GetSupportedImportationFormats();
                }
                return (SortedList)supportedImportationFormats.Clone();
            }
        }

        /// <summary>
        /// Gets a list of supported exportation formats.
        /// </summary>
        /// <value>
        /// The SortedList contains adaptors name keyed on their supported format
        /// </value>
        public SortedList SupportedExportationFormats
        {
            get
            {
                // The list is loaded once on first access and cached. Callers get a shallow clone,
                // so adding or removing entries does not change the cache.
                if (supportedExportationFormats == null)
                {
                    supportedExportationFormats = DTSTaskFactory.GetSupportedExportationFormats();
                }

                return (SortedList)supportedExportationFormats.Clone();
            }
        }

        #region Output files management

        /// <summary>
        /// Gets a list of exported files for a given project or interview
        /// </summary>
        /// <param name="_objectId">The id of the corresponding project or interview, -1 for common task</param>
        /// <returns>The list of files</returns>

        protected DataTable GetExportedFilesForObject(int _objectId)
        {
            return GetFiles(SystemConfiguration.ExportedFilesDirectoryForObject(_objectId));
        }

        /// <summary>
        /// Gets a list of imported files for a given project or interview
        /// </summary>
        /// <param name="_objectId">The id of the corresponding project or interview, -1 for common task</param>
        /// <returns>The list of files</returns>
        public DataTable GetImportedFilesForObject(int _objectId)
        {
            return GetFiles(SystemConfiguration.ImportedFilesDirectoryForObject(_objectId));
        }

        /// <summary>
        /// Checks whether a given output file exists for a given object
        /// </summary>
        /// <param name="_fileName">The name of the file to check</param>
        /// <param name="_projectId">The project id</param>
        /// <returns>True if the file exists, false otherwise</returns>
        public bool IsExportFileNameAvailableForObject(string _fileName, int _projectId)
        {
            DTSBaseExportTaskConfiguration config = new DTSBaseExportTaskConfiguration();
            config.IsExportGenerateOutputFile = true;
            config.ProjectId = _projectId;
            // The name is split at the last dot. For example, "report.v2.csv" gives the name
            // "report.v2" and the format "csv". The file name must contain a dot, because with
            // index -1 Substring(0, -1) throws.
            int index = _fileName.LastIndexOf('.');
            config.OutputFileName = _fileName.Substring(0, index);
            return IsExportFileNameAvailableForObject(config, _fileName.Substring(index + 1));
        }

        /// <summary>
        /// Checks whether a given export output file exists for a given object
        /// </summary>
        /// <param name="_config">The export task configuration</param>
        /// <param name="_format">The format of the file to check</param>
        /// <returns>True if the file exists, false otherwise</returns>
        private bool IsExportFileNameAvailableForObject(DTSBaseExportTaskConfiguration _config, string _format)
        {
            // A configuration that produces no output file is reported as "no such file".
            if (!_config.IsExportGenerateOutputFile)
            {
                return false;
            }
            string file = SystemConfiguration.ExportedFilesDirectoryForObject(AppDomain.CurrentDomain.BaseDirectory, _config.ProjectId);
            // The format "ACCESS" is matched case-insensitively and mapped to the .mdb extension.
            // Any other format is used directly as the extension.
            if (String.Compare("ACCESS", _format, true) == 0)
            {
                return File.Exists(file + "\\" + _config.OutputFileName + ".mdb");
            }
            return File.Exists(file + "\\" + _config.OutputFileName + "." + _format);
        }

        #endregion output files management

        #region Task Management

        /// <summary>
        /// Retrieves informations about a started task
        /// </summary>
        /// <param name="_taskId">Task id returned by the export or import method</param>
        /// <returns>A TaskInfo object holding the informations about the task</returns>
        public TaskInfo GetTaskInfo(string _taskId)
        {
            return remoteTaskClient.TaskManager.GetTaskInfo(_taskId);
        }


        /// <summary>
        /// Retrieves informations about a started task by its reference id
        /// </summary>
        /// <param name="referenceTaskId">The reference task id</param>
        /// <returns>A TaskInfo object holding the informations about the task</returns>
        public TaskInfo GetTaskInfoByReferenceId(Guid referenceTaskId, int timeZone)
        {
            return remoteTaskClient.TaskManager.GetTaskInfoByReferenceId(referenceTaskId, timeZone);
        }

        /// <summary>
        /// Retrieves task(current and previous history) from taskHistory and tasks table by reference taskId
        /// </summary>
        /// <param name="referenceTaskId">reference taskId</param>
        /// <returns>Dataset with two tables first table is taskHistory of given taskId and second table is current tasks.</returns>
        public DataSet GetTaskHistoryByReferenceId(Guid referenceTaskId, int timeZone)
        {
            return remoteTaskClient.TaskManager.GetTaskHistoryByReferenceId(referenceTaskId, timeZone);
        }

        /// <summary>
        /// returns if the task server is running or not
        /// </summary>
        /// <returns></returns>
        public bool IsTaskServerRunning
        {
            get
            {
                try
                {
                    // Any call to the server works as a probe. Any exception, whatever its cause,
                    // is taken to mean the server is not running.
                    remoteTaskClient.TaskManager.GetActiveTasksInfo("0");
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Retrieves a list of currently active task by project id
        /// </summary>
        /// <param name="_projectId">The project id used as tasks filter</param>
        /// <returns>An array of TaskInfo objects holding the informations about the tasks matching the filter</returns>
        public TaskInfo[] GetActiveTasks(int _projectId)
        {
            return remoteTaskClient.TaskManager.GetActiveTasksInfo(_projectId.ToString());
        }

        /// <summary>
        /// Aborts a currently running task
        /// </summary>
        /// <param name="_taskId">The task guid as a string</param>
        public void AbortTask(string _taskId)
        {
            remoteTaskClient.TaskManager.StopTask(_taskId);
        }

        /// <summary>
        /// Aborts a currently running task
        /// </summary>
        /// <param name="referenceTaskId">The task guid as a string</param>
        public void AbortTaskByReferenceId(string referenceTaskId, int timeZone)
        {
            remoteTaskClient.TaskManager.StopTaskByReferenceId(referenceTaskId, timeZone);
        }

        /// <summary>
        /// Retrieves a list of saved task
        /// </summary>
        /// <returns>An array of TaskInfo objects holding the informations about the tasks matching the filter</returns>
        public TaskInfo[] GetSavedTasks(int _localTimeZone)
        {
            TaskInfo[] tasks = null;
            try
            {
                // An empty class name is passed through, and the server receives it as the class
                // filter. Any failure returns null instead of an empty array, so callers must
                // check for null. This includes a null result, since Array.Sort throws on null,
                // and a task whose Name is null.
                tasks = remoteTaskClient.TaskManager.GetSavedTasks(_localTimeZone.ToString(), string.Empty);
                Array.Sort(tasks, delegate (TaskInfo _ti1, TaskInfo _ti2)
                {
                    // Sorting by name uses the current culture's string comparison.
                    return _ti1.Name.CompareTo(_ti2.Name);
                });
            }
            catch (Exception)
            {
                tasks = null;
            }
            return tasks;
        }

        /// <summary>
        /// Retrieves a list of saved task
        /// </summary>
        /// <returns>An array of TaskInfo objects holding the informations about the tasks matching the filter</returns>
        public TaskInfo[] GetSavedExportationTasks(int _localTimeZone)
        {
            TaskInfo[] tasks = null;
            try
            {
                // The class filter "DTSRemoteExportTask" limits the results to saved export tasks.
                // Failures return null.
                tasks = remoteTaskClient.TaskManager.GetSavedTasks(_localTimeZone.ToString(), "DTSRemoteExportTask");
                Array.Sort(tasks, delegate (TaskInfo _ti1, TaskInfo _ti2)
                {
                    return _ti1.Name.CompareTo(_ti2.Name);
                });
            }
            catch (Exception)
            {
                tasks = null;
            }
            return tasks;
        }



        /// <summary>
        /// Retrieves a list of saved task
        /// </summary>
        /// <returns>An array of TaskInfo objects holding the informations about the tasks matching the filter</returns>
        public TaskInfo[] GetSavedExportationTasks(int _projectId, int _localTimeZone)
        {
            TaskInfo[] tasks = null;
            try
            {
                tasks = remoteTaskClient.TaskManager.GetSavedTasks(_projectId, _localTimeZone.ToString(), "DTSRemoteExportTask");
                Array.Sort(tasks, delegate (TaskInfo _ti1, TaskInfo _ti2)
                {
                    return _ti1.Name.CompareTo(_ti2.Name);
                });
            }
            catch (Exception)
            {
                tasks = null;
            }
            return tasks;
        }

        /// <summary>
        /// Retrieves a list of saved task
        /// </summary>
        /// <returns>An array of TaskInfo objects holding the informations about the tasks matching the filter</returns>
        public TaskInfo[] GetSavedImportationTasks(int _localTimeZone)
        {
            TaskInfo[] tasks = null;

            try
            {
                // The class filter "DTSRemoteImportTask" limits the results to saved import tasks.
                // Failures return null.
                tasks = remoteTaskClient.TaskManager.GetSavedTasks(_localTimeZone.ToString(), "DTSRemoteImportTask");
                Array.Sort(tasks, delegate (TaskInfo _ti1, TaskInfo _ti2)
                {
                    return _ti1.Name.CompareTo(_ti2.Name);
                });
            }
            catch
            {
                tasks = null;
            }
            return tasks;
        }

        /// <summary>
        /// Retrieves a list of saved task
        /// </summary>
        /// <returns>An array of TaskInfo objects holding the informations about the tasks matching the filter</returns>
        public TaskInfo[] GetSavedImportationTasks(int _projectId, int _localTimeZone)
        {
            TaskInfo[] tasks = null;

            try
            {
                tasks = remoteTaskClient.TaskManager.GetSavedTasks(_projectId, _localTimeZone.ToString(), "DTSRemoteImportTask");
                Array.Sort(tasks, delegate (TaskInfo _ti1, TaskInfo _ti2)
                {
                    return _ti1.Name.CompareTo(_ti2.Name);
                });
            }
            catch
            {
                tasks = null;
            }
            return tasks;
        }

        /// <summary>
        /// The default empty class name is passed to the server as the class filter. Failures
        /// return null, and the results are sorted by name.
        /// </summary>
        public TaskInfo[] GetSavedTasks(int _projectId, int _localTimeZone, string _className = "")
        {
            TaskInfo[] tasks = null;
            string className = _className;
            try
            {
                tasks = remoteTaskClient.TaskManager.GetSavedTasks(_projectId, _localTimeZone.ToString(), className);
                Array.Sort(tasks, delegate (TaskInfo _ti1, TaskInfo _ti2)
                {
                    return _ti1.Name.CompareTo(_ti2.Name);
                });
            }
            catch
            {
                tasks = null;
            }
            return tasks;
        }

        /// <summary>
        /// Check if the given task name exists
        /// </summary>
        /// <param name="_taskName">The name of the searched task</param>
        /// <returns>True if the task exists, false instead</returns>
        public bool RetrieveTaskByName(string _taskName)
        {
            try
            {
                // A server failure is reported as "name not found".
                return remoteTaskClient.TaskManager.RetrieveTaskByName(_taskName);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Retrieve a task with its given name
        /// </summary>
        /// <param name="taskName">The name of the desired task</param>
        /// <returns>TaskInfo object, an empty one on error</returns>
        public TaskInfo RetrieveTask(string taskName, string _localTimeZone)
        {
            try
            {
                return remoteTaskClient.TaskManager.RetrieveTask(taskName, _localTimeZone);
            }
            catch
            {
                // On any failure this returns a new empty TaskInfo rather than null.
                return new TaskInfo();
            }
        }

        /// <summary>
        /// Retrieve a task with its given id
        /// </summary>
        /// <param name="taskId">The id of the desired task</param>
        /// <returns>TaskInfo object, an empty one on error</returns>
        public TaskInfo RetrieveTask(Guid taskId, string localTimeZone)
        {
            try
            {
                return remoteTaskClient.TaskManager.RetrieveTask(taskId, localTimeZone);
            }
            catch
            {
                return new TaskInfo();
            }
        }

        public TaskInfo RetrieveTask(int projectId, int userId, string taskName, string taskClassName)
        {
            // Here the lookup is scoped by a passport built from the user and project ids.
            // Exceptions are not caught, unlike the other RetrieveTask overloads.
            TaskPassport taskPasspor = new TaskPassport(userId.ToString(), projectId.ToString());
            return remoteTaskClient.TaskManager.RetrieveTask(taskPasspor, taskName, taskClassName);
        }

        /// <summary>
        /// Saves an import task
        /// </summary>
        /// <param name="_taskname">The task name</param>
        /// <param name="_adaptorName">The adaptor name</param>
        /// <param name="_sourceFileName">The source file path</param>
        /// <param name="_config">The configuration</param>
        /// <returns>The saved task id</returns>
        public string SaveImportTask(string _taskname, string _adaptorName, string _sourceFileName, DTSBaseImportTaskConfiguration _config)
        {
            TaskPassport taskPasspor = new TaskPassport(_config.UserId.ToString(), _config.ProjectId.ToString());

            // A default name is used only when the name is null or empty. Whitespace-only names
            // are kept, unlike in the export overloads, which use IsNullOrWhiteSpace.
            if (_taskname == null || _taskname.Length == 0)
            {
                _taskname = "##DTS_ImportingFrom##: " + _sourceFileName;
            }

            string id = remoteTaskClient.TaskManager.SaveTask(taskPasspor, new DTSRemoteImportTask(_adaptorName, _sourceFileName, _config, _taskname, false));

            return id;
        }
        public string SaveImportTask(string taskname, string adaptorName, string sourceFileName, DTSBaseImportTaskConfiguration config, ImportTaskConfigurationDTO configurationDto)
        {
            TaskPassport taskPasspor = new TaskPassport(config.UserId.ToString(), config.ProjectId.ToString());

            if (string.IsNullOrEmpty(taskname))
            {
                taskname = "##DTS_ImportingFrom##: " + sourceFileName;
            }

            var configuration = SerializeImportationXmlConfig(configurationDto);

            var id = remoteTaskClient.TaskManager.SaveTask(taskPasspor, new DTSRemoteImportTask(adaptorName, sourceFileName, config, taskname, false), configuration);

            return id;
        }
        public string SaveImportTask(Guid taskId, string taskname, string adaptorName, string sourceFileName, DTSBaseImportTaskConfiguration config, ImportTaskConfigurationDTO configurationDto)
        {
            TaskPassport taskPasspor = new TaskPassport(config.UserId.ToString(), config.ProjectId.ToString());

            if (string.IsNullOrEmpty(taskname))
            {
                taskname = "##DTS_ImportingFrom##: " + sourceFileName;
            }

            var configuration = SerializeImportationXmlConfig(configurationDto);

            var id = remoteTaskClient.TaskManager.SaveTask(taskId, taskPasspor, new DTSRemoteImportTask(adaptorName, sourceFileName, config, taskname, false), configuration);

            return id;
        }

        /// <summary>
        /// Saves an export task
        /// </summary>
        /// <param name="taskName">The task name</param>
        /// <param name="adaptorName">The adaptor name</param>
        /// <param name="config">The configuration</param>
        /// <returns>The saved task id</returns>
        public string SaveExportTask(Guid taskId, string taskName, string adaptorName, DTSBaseExportTaskConfiguration config, ExtractionTaskConfigurationDTO configurationDto, bool isWebApi = true)
        {
            TaskPassport taskPasspor = new TaskPassport(config.UserId.ToString(), config.ProjectId.ToString());

            // A blank name is replaced by "##DTS_ExportingTo##: name.format". It uses the raw
            // OutputFileName with no variable replacement, and it throws if the adaptor is not
            // among the supported formats.
            if (String.IsNullOrWhiteSpace(taskName))
            {
                int adaptaterNameIndex = SupportedExportationFormats.IndexOfValue(adaptorName);
                string format = (string)SupportedExportationFormats.GetKey(adaptaterNameIndex);
                taskName = "##DTS_ExportingTo##: " + config.OutputFileName + "." + format;
            }

            return remoteTaskClient.TaskManager.SaveTask(taskId, taskPasspor, new DTSRemoteExportTask(adaptorName, config, taskName, isWebApi), SerializeExtractionXmlConfig(configurationDto));

        }
        public string SaveExportTask(string taskName, string adaptorName, DTSBaseExportTaskConfiguration config, bool isWebApi = false)
        {
            TaskPassport taskPasspor = new TaskPassport(config.UserId.ToString(), config.ProjectId.ToString());
            if (String.IsNullOrWhiteSpace(taskName))
            {
                int adaptaterNameIndex = SupportedExportationFormats.IndexOfValue(adaptorName);
                string format = (string)SupportedExportationFormats.GetKey(adaptaterNameIndex);
                taskName = "##DTS_ExportingTo##: " + config.OutputFileName + "." + format;
            }
            return remoteTaskClient.TaskManager.SaveTask(taskPasspor, new DTSRemoteExportTask(adaptorName, config, taskName, isWebApi));
        }

        public string SaveExportTask(string taskName, string adaptorName, DTSBaseExportTaskConfiguration config, ExtractionTaskConfigurationDTO configurationDto, bool isWebApi = true)
        {
            TaskPassport taskPasspor = new TaskPassport(config.UserId.ToString(), config.ProjectId.ToString());

            if (String.IsNullOrWhiteSpace(taskName))
            {
                int adaptaterNameIndex = SupportedExportationFormats.IndexOfValue(adaptorName);
                string format = (string)SupportedExportationFormats.GetKey(adaptaterNameIndex);
                taskName = "##DTS_ExportingTo##: " + config.OutputFileName + "." + format;
            }

            return remoteTaskClient.TaskManager.SaveTask(taskPasspor, new DTSRemoteExportTask(adaptorName, config, taskName, isWebApi), SerializeExtractionXmlConfig(configurationDto));

        }

        /// <summary>
        /// Saves an export task
        /// </summary>
        /// <param name="_task">TheTask object to save</param>
        /// <returns>The saved task id</returns>
        public string SaveExportTask(DTSRemoteExportTask _task, int _userId, int _projectId)
        {
            TaskPassport taskPasspor = new TaskPassport(_userId.ToString(), _projectId.ToString());
            return remoteTaskClient.TaskManager.SaveTask(taskPasspor, _task);
        }

        /// <summary>
        /// Loads a saved task
        /// </summary>
        /// <param name="_taskId">The id of the task to load</param>
        /// <returns>The loaded task</returns>
        public ITask GetSavedTask(Guid _taskId)
        {
            return remoteTaskClient.TaskManager.LoadTask(_taskId.ToString());
        }
        public bool IsTaskBodyXmlEmpty(Guid taskId)
        {
            string taskXml = remoteTaskClient.TaskManager.LoadTaskXml(taskId.ToString());
            // A null or empty stored XML counts as empty. Whitespace-only XML does not.
            return string.IsNullOrEmpty(taskXml);
        }

        /// <summary>
        /// Saves task configuration property only
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="taskName"></param>
        /// <param name="adaptorName"></param>
        /// <param name="config"></param>
        /// <param name="configurationDto"></param>
        /// <returns></returns>
        public string SaveImportTaskConfig(Guid taskId, string taskName, string adaptorName, DTSBaseImportTaskConfiguration config, ImportTaskConfigurationDTO configurationDto, bool isWebApi = true)
        {
            // The source file comes from the DTO. The task and its XML configuration are both
            // saved from the same configurationDto.
            return remoteTaskClient.TaskManager.SaveTaskConfig(new DTSRemoteImportTask(taskId, adaptorName, configurationDto.SourceFile, config, taskName, isWebApi), SerializeImportationXmlConfig(configurationDto));
        }

        /// <summary>
        /// DeSerialized saved importation taskXml to the actual object 
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public ImportTaskConfigurationDTO GetSavedImportedTaskXml(Guid taskId)
        {
            // Blank stored XML gives null, through DeserializeXmlConfig.
            return DeserializeImportationXmlConfig(remoteTaskClient.TaskManager.LoadTaskXml(taskId.ToString()));
        }

        /// <summary>
        /// DeSerialized saved extraction taskXml to the actual object 
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public ExtractionTaskConfigurationDTO GetSavedExportedTaskXml(Guid taskId)
        {
            return DeserializeExtractionXmlConfig(remoteTaskClient.TaskManager.LoadTaskXml(taskId.ToString()));
        }
        public bool TaskIsScheduled(Guid _taskId)
        {
            return remoteTaskClient.TaskManager.IsTaskScheduled(_taskId.ToString());
        }

        /// <summary>
        /// Get task schedule info if task is scheduled
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="localTimeZone"></param>
        /// <returns></returns>
        public DataTable TaskScheduleInfo(string taskId, string localTimeZone)
        {
            return remoteTaskClient.TaskManager.TaskScheduleInfo(taskId, localTimeZone);
        }

        /// <summary>
        /// Deletes a saved task
        /// </summary>
        /// <param name="_taskId">The guid of the task to delete</param>
        public void DeleteTask(Guid _taskId)
        {
            remoteTaskClient.TaskManager.DeleteTask(_taskId.ToString());
        }

        /// <summary>
        /// Save task detail's in taskXml(DB) 
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="configurationDtoXml"></param>
        /// <returns></returns>
        public string SaveTaskConfigXML(Guid taskId, ExtractionTaskConfigurationDTO configurationDtoXml)
        {
            return remoteTaskClient.TaskManager.SaveTaskConfigXML(taskId, SerializeExtractionXmlConfig(configurationDtoXml));
        }

        #endregion

        #region Serialization Methods

        private string SerializeExtractionXmlConfig(ExtractionTaskConfigurationDTO configurationDto)
        {
            return SerializeXmlConfig(configurationDto);
        }

        private string SerializeImportationXmlConfig(ImportTaskConfigurationDTO configurationDto)
        {
            return SerializeXmlConfig(configurationDto);
        }

        private ExtractionTaskConfigurationDTO DeserializeExtractionXmlConfig(string configuration)
        {
            return DeserializeXmlConfig<ExtractionTaskConfigurationDTO>(configuration);
        }

        private ImportTaskConfigurationDTO DeserializeImportationXmlConfig(string configuration)
        {
            return DeserializeXmlConfig<ImportTaskConfigurationDTO>(configuration);
        }
        /// <summary>
        /// DataContractSerializer writes UTF-8 by default, and the StreamReader reads it back as
        /// text. This matches the UTF-8 decoding in DeserializeXmlConfig.
        /// </summary>
        private string SerializeXmlConfig<T>(T configurationDto)
        {
            string config = string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                DataContractSerializer obj = new DataContractSerializer(typeof(T));
                obj.WriteObject(ms, configurationDto);
                // The stream is rewound, because WriteObject leaves the position at the end and
                // ReadToEnd would otherwise return an empty string.
                ms.Seek(0, SeekOrigin.Begin);

                using (var reader = new StreamReader(ms))
                {
                    config = reader.ReadToEnd();
                }
            }
            return config;
        }

        private T DeserializeXmlConfig<T>(string configuration)
        {
            T config = default(T);
            // Null or whitespace input returns default(T), which is null for the DTO classes, and
            // does not throw.
            if (!String.IsNullOrWhiteSpace(configuration))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(configuration);
                    ms.Write(bytes, 0, bytes.Length);
                    // The stream is rewound after writing so that ReadObject starts at the first
                    // byte.
                    ms.Position = 0;

                    DataContractSerializer obj = new DataContractSerializer(typeof(T));
                    config = (T)obj.ReadObject(ms);
                }
            }
            return config;
        }

        #endregion
    }
}
