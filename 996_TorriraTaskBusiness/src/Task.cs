/*
 * Runs one unit of background work on its own thread and then records the outcome in the database,
 * stores output files as task history, uploads them to FTP, reschedules recurring tasks and sends
 * a translated notification email. Start launches StartTask on the runner thread. StartTask sets
 * the thread identity and session, raises the start event, runs the overridable ExecuteTask and,
 * in a finally block, raises the completion event whose handler does all follow-up work on that
 * same thread. The observer carries status, message and file details between ExecuteTask, the
 * handlers and the email builders. The outputFiles list, filled through AddOutputFile, is read by
 * history storage, FTP upload and the export email, and is emptied once completion finishes.
 */
#region Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using Evsano.API.Enums;
using Evsano.API.Schedule;
using Evsano.API.Security;

using Evsano.Data;
using Evsano.Data.Schedule;
using Evsano.Data.Security;

using Evsano.Framework;
using Evsano.Framework.Security;

using Evsano.Model.ClientDatabase;

using Torrira.Business.DataProcessing;
using Torrira.Diagnostic;
using Torrira.StateManagement;
using Torrira.Util;

using V = Torrira.Util;
#endregion

namespace Torrira.Task.Business {
	/// <summary>Tasks definition with basic properties and methods. Contains a delagate responsible to start task.
	/// Each task type (a-sync, scheduled, one time, etc) will have an implementation that inherits his base class.
	/// Every task that inherites this one must override the the <c>ExecuteTask</c> method with its specific implementation.</summary>
	[Serializable]
	public class Task : ITask {

		#region Protected Fields
		/// <summary>Indicates if the task have to stop. Read only.</summary>
		protected bool haveToStop;
		/// <summary>Progress variable to be shared by the task observer and the real task</summary>
		protected int progress;

		protected Exception lastException;

		/// <summary>Task observer object that notifies the current state of the task.</summary>
		protected TaskObserver observer;

		/// <summary>Name of the task.</summary>
		protected string taskName = string.Empty;
		/// <summary>Unique identifier for the task.</summary>
		protected int taskId = -1;
		/// <summary>
		/// Set by OnTaskStarted only when an observer exists; while it stays -1,
		/// GenerateHistoryFiles does nothing because it requires a positive id.
		/// </summary>
		protected int taskHistoryId = -1;


		/// <summary>Thread instance responsible to start task.</summary>
		protected Thread taskRunner;
		#endregion

		/// <summary>
		/// Private events subscribed in the constructor to the matching On* handlers; raising one
		/// runs its handler on whichever thread raised it.
		/// </summary>
		private event TaskStopEventHandler TaskStoppedEvent;
		private event TaskCompleteEventHandler TaskCompletedEvent;
		private event TaskStartEventHandler TaskStartEvent;

		/// <summary>
		/// Paths containing this name are left out of task history files.
		/// </summary>
		private const string respondentAttachmentFileName = "Files.zip";

		#region Constructor

		/// <summary>Task constructor. Instantiate sharding variables, creates the thread instance and associates with task delegate.
		/// <code>
		/// taskRunner = new Thread(new ThreadStart(StartTask));
		/// </code></summary>
		/// <param name="clientId">A <c>clientId</c> to identify what clients' database the task should execute on.</param>
		/// <param name="taskId">Task unique identifier in the database.</param>
		/// <param name="projectId">The survey id, the task is related to.</param>
		/// <param name="taskName">Name of the task</param>
		/// <param name="observer">Task observer object. Notifies the client status and updates database.</param>
		public Task(int clientId, int taskId, int projectId, string taskName, TaskObserver observer) {
			// Only stores values and wires handlers; the thread is created here but not started
			// until Start is called.
			this.ClientId = clientId;
			this.ProjectId = projectId;
			this.taskId = taskId;
			this.taskName = taskName;
			this.observer = observer;
			// initialize the thread to call start task method.
			taskRunner = new Thread(new ThreadStart(StartTask));

			TaskStoppedEvent += new TaskStopEventHandler(OnTaskStopped);
			TaskCompletedEvent += new TaskCompleteEventHandler(OnTaskCompleted);
			TaskStartEvent += new TaskStartEventHandler(OnTaskStarted);

			// Defaults: no email attachment, output files are zipped, no PGP encryption.
			SendOutFile = false;
			CreateArchive = true;
			EncryptArchiveWithPGP = false;
			PGPArchivePassword = string.Empty;
			ApplicationName = TaskApplication.Unknown;
		}

		#endregion

		#region Public Properties

		/// <summary>The related client id. The task will run in the handlers database.</summary>
		public int ClientId {
			// Set only in the constructor; StartTask puts it into the thread identity, and
			// completion uses it to read and update the task row.
			get;
			private set;
		}

		/// <summary>Gets the assiciated project identification.</summary>
		public int ProjectId {
			// StartTask stores it in session as SurveyId, and SendNotificationEmail uses it to
			// fetch the survey.
			get;
			private set;
		}

		/// <summary>Task identification number. Gets the task id defined by the manager</summary>
		public int Id {
			get { return taskId; }
		}

		/// <summary>Gets the value of associated task name</summary>
		public string Name {
			get { return taskName; }
		}

		/// <summary>
		/// Base name for the archive built in GenerateHistoryFiles; when empty, Name is used
		/// instead.
		/// </summary>
		public string DestinationFileName {
			get;
			set;
		}

		/// <summary>
		/// Only a Recurring schedule yields a next run time; null or any other type leaves the task
		/// without a next run after it ends.
		/// </summary>
		public ScheduleDefinition Schedule {
			get;
			set;
		}

		/// <summary>
		/// When true and the task completed, the notification email gets this run's history files
		/// attached.
		/// </summary>
		public bool SendOutFile {
			get;
			set;
		}

		/// <summary>
		/// When true, output files are zipped and only archive-type files are stored as history;
		/// when false, every output file except the attachment archive is stored.
		/// </summary>
		public bool CreateArchive {
			get;
			set;
		}

		/// <summary>
		/// When set, the zip is encrypted into a .pgp copy, and only that copy is stored and
		/// uploaded.
		/// </summary>
		public bool EncryptArchiveWithPGP {
			get;
			set;
		}
		/// <summary>
		/// Password handed to the PGP encryption of the archive; empty by default.
		/// </summary>
		public string PGPArchivePassword {
			get;
			set;
		}
		
		/// <summary>
		/// Set when an FTP upload throws, so the failure email uses the FTP-specific template.
		/// </summary>
		public bool FTPTransferError {
			get;
			set;
		}

		/// <summary>
		/// Upload target; null turns off both uploading and deleting the source file on the server.
		/// </summary>
		public FTPConnection FTPConnection {
			get;
			set;
		}

		/// <summary>
		/// Passed to every task update and used to build the translation key for the email's
		/// application name; LinkSampleToSurvey takes its own rescheduling path.
		/// </summary>
		public TaskApplication ApplicationName {
			get;
			set;
		}

		public Evsano.API.Enums.ScheduleType ScheduleType {
			get;
			set;
		}

		public TaskObserver Observer {
			get { return observer; }
		}

		/// <summary>
		/// Compared with the VOAFile extraction format name to give the archive a .voa extension
		/// instead of .zip.
		/// </summary>
		public string DataFormat {
			get;
			set;
		}

		#endregion

		public ThreadState ThreadState {
			get {
				// With no runner thread, the task reports Unstarted.
				if (taskRunner == null) return ThreadState.Unstarted;
				else return taskRunner.ThreadState;
			}
		}
		public bool IsAlive {
			get {
				if (taskRunner == null) return false;
				else return taskRunner.IsAlive;
			}
		}

		/// <summary>
		/// Runs on the task thread before ExecuteTask. Only when an observer exists does it mark
		/// the task Running in memory and in the database and open the history record that later
		/// receives files and the final status.
		/// </summary>
		private void OnTaskStarted() {
			if (observer != null) {
				observer.Status = TaskStatus.Running;
				observer.ExecutionStartDateTime = DateTime.Now;
				DataContext.Current.Task.UpdateTask(taskId, 0, ApplicationName, taskStatus: TaskStatus.Running);
				taskHistoryId = DataContext.Current.Task.CreateTaskHistory(taskId);
			}
		}
		/// <summary>
		/// Raised by Stop; it only turns a Running observer into Stopped. Nothing here interrupts
		/// the thread, so any early exit is up to ExecuteTask.
		/// </summary>
		private void OnTaskStopped() {
			if (observer != null && observer.Status == TaskStatus.Running) observer.Status = TaskStatus.Stopped;
		}
		/// <summary>
		/// Runs last on the task thread, from StartTask's finally block. The inner catch marks the
		/// task and its history Failed; the outer catch only logs errors raised while doing so, and
		/// the finally clears the data manager state either way.
		/// </summary>
		private void OnTaskCompleted() {
			try {
				try {
					// Reloads the task row from the client database so that a stop recorded there
					// can be seen.
					Evsano.Model.ClientDatabase.Task task = DataContext.SystemTask.GetTaskInClientDb(taskId, ClientId);
					// A status still Running means ExecuteTask returned without failing, so it
					// becomes Completed. Otherwise a missing row or a Stopped row forces Stopped,
					// even over Failed.
					if (observer.Status == TaskStatus.Running) {
						observer.Status = TaskStatus.Completed;
					} else if (task == null || task.StatusEnum == TaskStatus.Stopped) {
						if (observer.Status != TaskStatus.Stopped) observer.Status = TaskStatus.Stopped;
					}
					DataContext.SystemTask.UpdateTaskProgress(taskId, ClientId, observer.Progress);

					// Stays null for stopped tasks, so their email shows no next run.
					DateTime? nextExecutionDate = null;
					// A failed run is still rescheduled, so a recurring task keeps running after
					// an error.
					if (observer.Status == TaskStatus.Failed) {
						DataContext.Current.Task.UpdateTask(taskId, 0, ApplicationName, taskStatus: TaskStatus.Failed, message: Observer.Message, updateTracking: true);
						nextExecutionDate = GetScheduleNextExecutionTime(task);
						RescheduleTask(task, nextExecutionDate);
					} else if (observer.Status == TaskStatus.Stopped) {
						DataContext.Current.Task.UpdateTask(taskId, 0, ApplicationName, taskStatus: TaskStatus.Stopped, message: "Task was aborted.", updateTracking: true);
					} else {
						// After a successful task run we will deal with the output files
						GenerateHistoryFiles();
						// Order matters: GenerateHistoryFiles builds the archive that
						// UploadFilesToFTP selects, and CompleteTask reads observer.Status after
						// the upload, which may have set it to Failed.
						UploadFilesToFTP();
						DeleteFTPSourceFile();
						nextExecutionDate = CompleteTask(task);
					}

					// The email goes out before the output files are deleted because the export
					// email reads the archive's size from disk; it may also replace
					// observer.Message, which the history update below saves.
					SendNotificationEmail(task, nextExecutionDate, taskHistoryId);
					DeleteOutputFiles();

					// Stays 0 unless a DTS observer reports a case count.
					int? caseCount = 0;
					observer.ExecutionEndDateTime = DateTime.Now;
					if (observer != null && observer.DTSObserver != null) {
						caseCount = observer.DTSObserver.CaseCount;
					}
					// Closes the history record opened in OnTaskStarted with the final status,
					// file name and message.
					DataContext.Current.Task.UpdateTaskHistory(taskHistoryId, observer.Status, observer.FileName, caseCount, observer.Message);
				} catch (Exception e) {
					Logger.Error(e);
					// Any error in the steps above marks the task Failed with the exception's
					// message.
					DataContext.Current.Task.UpdateTask(taskId, 0, ApplicationName, taskStatus: TaskStatus.Failed, message: e.Message, updateTracking: true);
					DataContext.Current.Task.UpdateTaskHistory(taskHistoryId, TaskStatus.Failed, null, null, null);
				}
			} catch (Exception ex) {
				Logger.Error(ex);
			} finally {
				EFDataManager.Current.ClearState();
			}
		}
		/// <summary>
		/// Thread entry point. The identity and session values make code on this thread see
		/// ClientId and ProjectId. An exception from ExecuteTask marks the observer Failed, and the
		/// completion event runs in every case.
		/// </summary>
		private void StartTask() {
			try {
				// CurrentPrincipal belongs to the current thread, so it has to be set here on the
				// runner rather than in the constructor.
				Thread.CurrentPrincipal = new System.Security.Principal.GenericPrincipal(new AuthenticatedIdentity(ClientId, 0, string.Empty, TimeZoneInfo.Local), null);
				ApplicationStateProvider.Session.SetValue("SurveyId", ProjectId);

				if (TaskStartEvent != null) TaskStartEvent();

				//log begining of task execution
				System.DateTime time = System.DateTime.Now;
				Logger.Info(string.Format("Executing task {0} (Id={1}).", Name, this.Id), this.Id, "Start task " + Name);
				//execute task...
				ExecuteTask();

				Logger.Info(string.Format("Task {0} (Id={1}) completed in {2} ms.", Name, this.Id, System.DateTime.Now.Subtract(time).TotalMilliseconds), this.Id, "End task " + Name);
			} catch (Exception exception) {
				// The console line prefers the inner exception's message, while the observer keeps
				// the outer message that later reaches history and the failure email.
				string errMessage = exception.InnerException != null ? exception.InnerException.Message : exception.Message;
				Console.WriteLine(string.Format("Failed executing task {0} (Id={1}) {2}.", Name, this.Id, errMessage), this.Id, "Error for task " + Name);
				observer.Message = exception.Message;
				observer.Status = TaskStatus.Failed;
				Logger.Error(exception.InnerException != null ? exception.InnerException : exception);
			} finally {
				// Raised from finally so that completion handling follows success and failure
				// alike.
				if (TaskCompletedEvent != null) TaskCompletedEvent();
			}
		}

		/// <summary>This is the task content to be calkegg by implementation.
		/// This method represents the real task and must be implemented by each query task. </summary>
		protected virtual void ExecuteTask() { }


		/// <summary>
		/// Subclasses register each file they produce, and duplicate paths are ignored.
		/// DeleteOutputFiles deletes the files and empties the list at the end of completion.
		/// </summary>
		protected virtual void AddOutputFile(string filePath) {
			if (!outputFiles.Contains(filePath)) outputFiles.Add(filePath);
		}

		/// <summary>
		/// Only paths ending in .zip, in any case, are expanded, into the archive's own folder; any
		/// other path yields an empty list. The extracted paths are sorted so callers get a stable
		/// order.
		/// </summary>
		protected List<string> ExtractArchive(string sourceFileName) {
			List<string> decompressed = new List<string>();

			if (sourceFileName.ToLower().EndsWith(".zip")) {
				decompressed = Compresser.DecompressFiles(sourceFileName, Path.GetDirectoryName(sourceFileName));
				decompressed.Sort();
			}
			return decompressed;
		}

		/// <summary>
		/// Returns a name without a folder. Empty input gives the current tick count with no
		/// extension. A trailing asterisk asks for a name not yet used in the temp folder: for
		/// report* and .csv, when report.csv and report_1.csv exist, the loop stops at count 2 and
		/// returns report_2.csv. Without an asterisk, the name is returned as given plus the
		/// extension.
		/// </summary>
		protected string CreateUniqueFileName(string filename, string extension) {
			if (filename.Length == 0)
				return DateTime.Now.Ticks.ToString();

			if (filename.EndsWith("*")) {
				int count = 0;
				string filenameroot = TaskFactory.TempFolder + @"\" + filename.Replace("*", "");
				string fullFileName = filenameroot;
				while (File.Exists(fullFileName + extension)) {
					count += 1;
					fullFileName = filenameroot + "_" + count.ToString();
				}
				if (count == 0)
					return filename.Replace("*", "") + extension;
				return Path.GetFileName(fullFileName) + extension;
			}
			return filename + extension;
		}

		/// <summary>
		/// Deserializes the task's XML configuration to its declared type and reads a UserTimeZone
		/// property by reflection, so any configuration class with that string property works.
		/// Returns null after a warning when the property is absent or blank.
		/// </summary>
		public static TimeZoneInfo GetTaskTimeZoneInfo(Evsano.Model.ClientDatabase.Task task, TaskObserver observer) {
			object configuration = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType);
			string strUserTimeZone = (string)configuration.GetType().GetProperty("UserTimeZone")?.GetValue(configuration);

			TimeZoneInfo tzi = null;
			if (!string.IsNullOrWhiteSpace(strUserTimeZone)) tzi = TimeZoneInfo.FindSystemTimeZoneById(strUserTimeZone);
			else Logger.Warning("Unable to find time zone info when rescheduling task id {0} for client id {1}", task.Id, observer != null ? observer.ClientId : 0);
			return tzi;
		}

		/// <summary>
		/// For Recurring schedules only, the stored schedule time is marked as UTC (its Kind is
		/// set, not converted) and passed with the task's time zone to find the next occurrence.
		/// Any other or missing schedule returns null.
		/// </summary>
		protected DateTime? GetScheduleNextExecutionTime(Evsano.Model.ClientDatabase.Task task) {
			DateTime? nextExecutionDate = null;
			if (Schedule != null && Schedule.ScheduleType == Evsano.API.Schedule.ScheduleType.Recurring) {
				TimeZoneInfo tzi = GetTaskTimeZoneInfo(task, observer);
				DateTime? scheduleDateTimeUTC = task.ScheduleDateTime.HasValue ? DateTime.SpecifyKind(task.ScheduleDateTime.Value, DateTimeKind.Utc) : task.ScheduleDateTime;
				nextExecutionDate = ScheduleHelper.FindNextOccurence(Schedule, scheduleDateTimeUTC, tzi);
				Logger.Info(string.Format("Rescheduling task {0} to {1} (UTC). Task TimeZone: {2}", task.Name, nextExecutionDate, tzi == null ? "None" : tzi.StandardName), task.Id, task.Name);

			}
			return nextExecutionDate;
		}

		/// <summary>
		/// Does nothing without a next date. A link-sample-to-survey task is not reset; a new
		/// recurring, pending sample processing task is created for the configured panel and sample
		/// instead. Every other task goes back to Pending with the next date as its send date.
		/// </summary>
		protected void RescheduleTask(Evsano.Model.ClientDatabase.Task task, DateTime? nextExecutionDate) {
			if (nextExecutionDate.HasValue) {
				if (ApplicationName == TaskApplication.LinkSampleToSurvey) {
					Evsano.API.Panel.LinkSampleToSurveyTaskConfig config = Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as Evsano.API.Panel.LinkSampleToSurveyTaskConfig;
					Logger.Info($"Creating panel sample update task for next occurrence of link sample to survey task on {nextExecutionDate} (ID: {task.Id}, PanelId: {config.PanelId}, SampleId: {config.SampleId})", task.Id);
					DataContext.Current.Panel.CreateSampleProcessingTask(config.UserId, config.PanelId, config.SampleId, nextExecutionDate, Evsano.API.Enums.ScheduleType.Recurring, TaskStatus.Pending);
				} else {
					DataContext.Current.Task.UpdateTask(taskId, 0, ApplicationName, taskStatus: TaskStatus.Pending, sendDate: nextExecutionDate, updateTracking: true, scheduleType: Evsano.API.Enums.ScheduleType.Recurring);
				}
			}
		}

		/// <summary>
		/// Writes the final status and message together with the next send date, then reschedules.
		/// The returned date feeds the notification email.
		/// </summary>
		protected DateTime? CompleteTask(Evsano.Model.ClientDatabase.Task task) {
			DateTime? nextExecutionDate = GetScheduleNextExecutionTime(task);
			DataContext.Current.Task.UpdateTask(taskId, 0, ApplicationName, taskStatus: observer.Status, sendDate: nextExecutionDate, message: observer.Message, updateTracking: true);
			RescheduleTask(task, nextExecutionDate);
			return nextExecutionDate;
		}

		protected void GenerateHistoryFiles() {
			// Needs at least one output file and an open history record.
			if (outputFiles.Count > 0 && taskHistoryId > 0) {
				// Create Archive If Necessary
				if (CreateArchive) {
					string filename = string.IsNullOrEmpty(DestinationFileName) ? Name : DestinationFileName;
					// Example: DestinationFileName "Weekly Export" becomes the tick count, then
					// UniqueFileKey, then Weekly_Export.zip. The VOA format swaps .zip for .voa.
					filename = DateTime.Now.Ticks + TaskFactory.UniqueFileKey + filename.Replace(" ", "_") + ".zip";
					if (DataFormat == ExtractionFormat.VOAFile.ToString()) filename = filename.Replace(".zip", ".voa");

					string archiveFilePath = TaskFactory.TempFolder + filename;

					// Delete any local archive with the same filename
					File.Delete(archiveFilePath);

					// Create new archive and add to output files
					Compresser.CompressFiles(filename, TaskFactory.TempFolder, outputFiles);

					// Create pgp archive if set
					if (EncryptArchiveWithPGP) {
						// Only the encrypted copy joins the output list, so the plain zip is
						// neither stored as history nor uploaded.
						string pgpArchiveFilePath = archiveFilePath + ".pgp";
						Compresser.EncryptFile(archiveFilePath, pgpArchiveFilePath, PGPArchivePassword);
						outputFiles.Add(pgpArchiveFilePath);
					} else {
						outputFiles.Add(archiveFilePath);
					}
				}

				// With archiving, only .voa, .zip and .pgp files are kept, so the files inside the
				// archive are not stored a second time; without it, every file is kept. The
				// respondent attachment archive is always left out.
				IEnumerable<string> historyFiles = outputFiles.Where(x => (!CreateArchive || x.EndsWith(".voa") || x.EndsWith(".zip") || x.EndsWith(".pgp")) && !x.Contains(respondentAttachmentFileName));

				foreach (string fullFileName in historyFiles) {
					// For "temp\123_vxf_Report.zip" this gives Report.zip as the stored name and
					// zip as the extension, once the text up to the last _vxf_ marker is removed.
					string fileName = fullFileName.Substring(fullFileName.LastIndexOf("\\") + 1);
					string extension = fullFileName.Substring(fullFileName.LastIndexOf(".") + 1);

					// Remove unique key from filename
					if (fileName.IndexOf("_vxf_") != -1) fileName = fileName.Substring(fileName.LastIndexOf("_vxf_") + 5);
					using (var stream = File.OpenRead(fullFileName)) {
						DataContext.Current.Task.CreateTaskHistoryFile(taskHistoryId, fileName, extension, stream);
					}
				}
			}
		}

		protected void UploadFilesToFTP() {
			// Runs only for completed tasks with a connection. With PGP, only .pgp files are
			// uploaded; without PGP, the connection's CompressFiles chooses between .zip/.voa
			// archives and all other files. An upload error stops the loop and turns the run into
			// a failure.
			if (observer.Status == TaskStatus.Completed && FTPConnection != null) {
				try {
					var filesForUpload = outputFiles.Where(x => (EncryptArchiveWithPGP && x.EndsWith(".pgp")) || !EncryptArchiveWithPGP && FTPConnection.CompressFiles && (x.EndsWith(".zip") || x.EndsWith(".voa")) || (!EncryptArchiveWithPGP && !FTPConnection.CompressFiles && !x.EndsWith(".zip") && !x.EndsWith(".voa")));
					foreach (string fullFileName in filesForUpload) {
						string fileName = fullFileName.Substring(fullFileName.LastIndexOf("\\") + 1);
						if (fileName.IndexOf("_vxf_") != -1) fileName = fileName.Substring(fileName.LastIndexOf("_vxf_") + 5);
						using (FileStream stream = File.OpenRead(fullFileName)) {
							FTPManager.UploadFile(FTPConnection, fileName, stream);
						}
					}
				} catch (Exception ex) {
					Logger.Error(taskId, "UploadFilesToFTP", ex, null);
					DataContext.Current.Task.UpdateTask(taskId, 0, ApplicationName, taskStatus: TaskStatus.Failed, message: ex.Message, updateTracking: true);
					observer.Status = TaskStatus.Failed;
					observer.Message = ex.Message;
					// Makes the email use the FTP-specific failure message.
					FTPTransferError = true;

					if (observer.DTSObserver != null) observer.DTSObserver.Success = false;
				}
			}
		}

		protected void DeleteFTPSourceFile() {
			// Removes the observer's file from the FTP server only when the connection asks for
			// deletion on download and both address and file name are set.
			if (FTPConnection != null && FTPConnection.DeleteFileOnDownload && !string.IsNullOrEmpty(FTPConnection.Address) && !string.IsNullOrEmpty(Observer.FileName)) {
				Evsano.Data.Security.FTPManager.DeleteFile(FTPConnection, Observer.FileName);
			}
		}

		protected void DeleteOutputFiles() {
			// Errors are logged per file, so one file that cannot be deleted does not stop the
			// rest; the list is cleared regardless.
			foreach (string filePath in outputFiles) {
				try {
					File.Delete(filePath);
				} catch (Exception ex) {
					Logger.Error(ex);
				}
			}
			outputFiles.Clear();
		}

		/// <summary>
		/// Sends only when the observer has a notification id and both the task creator and the
		/// survey are found. The body is chosen by task type first, then by status. The stored
		/// subject and body replace the notification's message before it is sent.
		/// </summary>
		protected void SendNotificationEmail(Evsano.Model.ClientDatabase.Task task, DateTime? nextExecutionDate, int taskHistoryId) {
			// Abort if no email notification is defined
			if (observer.EmailNotificationId > 0) {
				// Get global variables for email
				Evsano.API.Client.DTO.UserDTO user = Evsano.Data.DataContext.Current.Task.GetTaskCreator(taskId);
				Evsano.API.Survey.SurveyDTO survey = Evsano.Data.DataContext.Current.Survey.GetSurvey(ProjectId);

				// If we have both user and survey, we continue
				if (user != null && survey != null) {
					// Set the culture to the one from the user language
					System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(user.Language);
					// The user's culture stays set on the task thread for the rest of the
					// completion steps.
					Thread.CurrentThread.CurrentCulture = ci;
					Thread.CurrentThread.CurrentUICulture = ci;

					// Get generic application name
					string applicationName = ApplicationInformation.ResourceManager.Translate(string.Format("Task_{0}", ApplicationName), user.Language);

					// Build email subject
					string messageSubject = ApplicationInformation.ResourceManager.Translate("Message_TaskEmailSubject", user.Language);
					// The subject template gets the translated application name and the task name.
					messageSubject = string.Format(messageSubject, applicationName, taskName);

					// Prepare variables
					string messageContent = string.Empty;
					// Convert next execution UTC date to user local time
					if (nextExecutionDate.HasValue && !string.IsNullOrEmpty(user.TimeZoneName)) {
						// The next date is UTC until here. The import and export bodies print the
						// converted value. An unknown zone id throws, and OnTaskCompleted's catch
						// then records the task as Failed.
						TimeZoneInfo userTZI = TimeZoneInfo.FindSystemTimeZoneById(user.TimeZoneName);
						nextExecutionDate = TimeZoneInfo.ConvertTimeFromUtc(nextExecutionDate.Value, userTZI);
					}

					// Import and export tasks get detailed bodies for any status; other types get
					// a short body only for Completed, Failed or Stopped, and an empty body
					// otherwise.
					if (task.TaskTypeEnum == TaskApplication.ImportTask) {
						messageContent = CreateSampleImportNotificationContent(task, nextExecutionDate, survey, user.Language);
					} else if (task.TaskTypeEnum == TaskApplication.ExportTask) {
						messageContent = CreateExportationNotificationContent(task, nextExecutionDate, survey, user.Language);
					} else if (observer.Status == TaskStatus.Completed) {
						messageContent = ApplicationInformation.ResourceManager.Translate("Message_TaskSuccessfulEmail", user.Language);
						messageContent = string.Format(messageContent, applicationName.ToLower(), taskName, survey.Name);
					} else if (observer.Status == TaskStatus.Failed) {
						string messageKey = FTPTransferError ? "Message_TaskFTPFailedEmail" : "Message_TaskFailedEmail";
						messageContent = ApplicationInformation.ResourceManager.Translate(messageKey, user.Language);
						messageContent = string.Format(messageContent, applicationName.ToLower(), taskName, survey.Name, this.Observer.Message);
					} else if (observer.Status == TaskStatus.Stopped) {
						messageContent = ApplicationInformation.ResourceManager.Translate("Message_TaskAbortedEmail", user.Language);
						messageContent = string.Format(messageContent, applicationName.ToLower(), taskName, survey.Name);
					}

					// Update email notification
					DataContext.Current.Distribute.UpdateEmailNotificationMessage(observer.EmailNotificationId, messageSubject, messageContent);

					// Create and attach file to email if necessary
					if (SendOutFile && observer.Status == TaskStatus.Completed) {
						// Existing attachments are removed first so the email carries only this
						// run's history files.
						DataContext.Current.Distribute.DeleteEmailAttachments(observer.EmailNotificationId);
						DataContext.Current.Distribute.CreateEmailAttachmentFromTaskHistory(observer.EmailNotificationId, taskHistoryId);
					}

					// Send email notification
					DataContext.Current.Distribute.SendEmailInvitationNow(observer.EmailNotificationId);
				}
			}
		}

		/// <summary>
		/// Builds the import email body and also sets observer.Message to a history version of the
		/// same text, which OnTaskCompleted then writes to task history. Both templates receive the
		/// same nine arguments in the same order.
		/// </summary>
		private string CreateSampleImportNotificationContent(Evsano.Model.ClientDatabase.Task task, DateTime? nextExecutionDate, Evsano.API.Survey.SurveyDTO survey, string language) {
			string messageContent = string.Empty;

			int? caseCount = observer != null && observer.DTSObserver != null ? observer.DTSObserver.CaseCount : 0;
			// A size of 0 or less shows the translated not-available text.
			string fileSize = Observer.FileSize > 0 ? Observer.FileSize.ToString() : ApplicationInformation.ResourceManager.Translate("Global_NotAvailable", language);
			string scheduleSummary = Schedule != null ? Schedule.GetSummary(ScheduleForType.Import) : ApplicationInformation.ResourceManager.Translate("Global_None", language);
			//Next execution date value is stored in UTC in database and has been converted to user local time in SendNotificationEmail method
			string nextExecution = nextExecutionDate.HasValue ? Evsano.API.Utilities.DateHelper.GetLongDateFormat(nextExecutionDate.Value) : ApplicationInformation.ResourceManager.Translate("Global_None", language);

			// Build message
			int totalRespondents = DataContext.Current.Respondent[survey.Id].GetRespondentCount(new Evsano.Data.Respondent.RespondentFilter(ClientId, survey.Id));

			string taskDescription = task.Description;
			// The line breaks are added only when a description exists, so an empty description
			// leaves no blank lines.
			if (!string.IsNullOrEmpty(taskDescription)) {
				taskDescription += "<br/><br/>";
			}

			if (observer.Status == TaskStatus.Completed) {
				messageContent = ApplicationInformation.ResourceManager.Translate("Message_TaskImportSampleSuccess", language);
				observer.Message = string.Format(messageContent, task.Name, this.Observer.FileName, fileSize, survey.Name, taskDescription, caseCount, totalRespondents, scheduleSummary, nextExecution);

				messageContent = ApplicationInformation.ResourceManager.Translate("Message_TaskImportSampleSuccessEmail", language);
				messageContent = string.Format(messageContent, task.Name, this.Observer.FileName, fileSize, survey.Name, taskDescription, caseCount, totalRespondents, scheduleSummary, nextExecution);
			} else {
				// A failed run passes its message through Translate; a stopped run uses the
				// Global_Stopped text.
				string messageKey = observer.Status == TaskStatus.Failed ? Observer.Message : "Global_Stopped";
				string taskStatus = ApplicationInformation.ResourceManager.Translate(messageKey, language);

				messageContent = ApplicationInformation.ResourceManager.Translate("Message_TaskImportSampleFailure", language);
				observer.Message = string.Format(messageContent, task.Name, this.Observer.FileName, fileSize, survey.Name, taskDescription, taskStatus, totalRespondents, scheduleSummary, nextExecution);

				messageContent = ApplicationInformation.ResourceManager.Translate("Message_TaskImportSampleFailureEmail", language);
				messageContent = string.Format(messageContent, task.Name, this.Observer.FileName, fileSize, survey.Name, taskDescription, taskStatus, totalRespondents, scheduleSummary, nextExecution);
			}
			return messageContent;
		}

		/// <summary>
		/// Same dual output as the import builder, for export tasks. It reads file sizes from disk,
		/// so it must run before DeleteOutputFiles.
		/// </summary>
		private string CreateExportationNotificationContent(Evsano.Model.ClientDatabase.Task task, DateTime? nextExecutionDate, Evsano.API.Survey.SurveyDTO survey, string language) {
			string messageContent = string.Empty;

			decimal fileSize = 0;
			// Picks the first archive-type path, or otherwise the last output file.
			string fileName = outputFiles.FirstOrDefault(x => x.EndsWith(".zip") || x.EndsWith(".voa") && !x.Contains(respondentAttachmentFileName)) ?? outputFiles.LastOrDefault();
			// Size in kilobytes of 1000 bytes: a 2,500,000-byte archive reports 2500.
			fileSize += (decimal)new FileInfo(fileName).Length / 1000;

			// Remove unique key from filename
			int uniqueIndex = fileName.IndexOf("_vxf_");
			// Shows the text after the first _vxf_ marker; without a marker, the full path is
			// shown.
			string fileNameForDisplay = uniqueIndex != -1 ? fileName.Substring(uniqueIndex + 5) : fileName;

			// The export configuration's data filter supplies the filter summary and, on success,
			// the respondent count.
			DTSBaseExportTaskConfiguration exportConfiguration = V.Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType) as DTSBaseExportTaskConfiguration;
			string respondentFilterSummary = Evsano.Utilities.Html.StripHtmlTags(Evsano.Data.Helpers.RespondentFilterHelper.GetRespondentFilterSummary(Evsano.Data.Converters.RespondentFilterConverter.Convert(exportConfiguration.DataFilter)), false, false);

			string scheduleSummary = Schedule != null ? Schedule.GetSummary(ScheduleForType.Export) : ApplicationInformation.ResourceManager.Translate("Global_None", language);
			//Next execution date value is stored in UTC in database and has been converted to user local time in SendNotificationEmail method
			string nextExecution = nextExecutionDate.HasValue ? Evsano.API.Utilities.DateHelper.GetLongDateFormat(nextExecutionDate.Value) : ApplicationInformation.ResourceManager.Translate("Global_None", language);

			string taskDescription = task.Description;
			if (!string.IsNullOrEmpty(taskDescription)) {
				taskDescription += "<br/><br/>";
			}

			if (observer.Status == TaskStatus.Completed) {
				// Scopes the export filter to this client and survey before counting respondents.
				exportConfiguration.DataFilter.ClientId = ClientId;
				exportConfiguration.DataFilter.ProjectId = survey.Id;
				int totalRespondents = DataContext.Current.Respondent[survey.Id].GetRespondentCount(exportConfiguration.DataFilter);

				messageContent = ApplicationInformation.ResourceManager.Translate("Message_TaskExportationSuccess", language);
				// observer.Message gets the history text and the return value becomes the email
				// body.
				observer.Message = string.Format(messageContent, task.Name, fileNameForDisplay, fileSize, survey.Name, task.Description, respondentFilterSummary, totalRespondents, scheduleSummary, nextExecution);

				messageContent = ApplicationInformation.ResourceManager.Translate("Message_TaskExportationSuccessEmail", language);
				messageContent = string.Format(messageContent, task.Name, fileNameForDisplay, fileSize, survey.Name, task.Description, respondentFilterSummary, totalRespondents, scheduleSummary, nextExecution);
			} else {
				string messageKey = observer.Status == TaskStatus.Failed ? Observer.Message : "Global_Stopped";
				string taskStatus = ApplicationInformation.ResourceManager.Translate(messageKey, language);

				messageContent = ApplicationInformation.ResourceManager.Translate("Message_TaskExportationFailure", language);
				observer.Message = string.Format(messageContent, task.Name, fileNameForDisplay, fileSize, survey.Name, task.Description, respondentFilterSummary, taskStatus, scheduleSummary, nextExecution);

				messageContent = ApplicationInformation.ResourceManager.Translate("Message_TaskExportationFailureEmail", language);
				messageContent = string.Format(messageContent, task.Name, fileNameForDisplay, fileSize, survey.Name, task.Description, respondentFilterSummary, taskStatus, scheduleSummary, nextExecution);
			}
			return messageContent;
		}

		private delegate void TaskStopEventHandler();
		private delegate void TaskCompleteEventHandler();
		private delegate void TaskStartEventHandler();


		/// <summary>
		/// Paths produced during ExecuteTask and read again during completion handling on the task
		/// thread.
		/// </summary>
		private List<string> outputFiles = new List<string>();

		#region Task execution methods

		/// <summary>Call for <code>TaskRunner</code> thread to start task execution</summary>
		public void Start() {
			// Starts the runner only if it is not running. A finished thread cannot be started
			// again, so a Task instance runs once.
			if (taskRunner != null && !taskRunner.IsAlive) taskRunner.Start();
		}

		/// <summary>Ask implementation to abort its execution. Does not end thread execution or deallocate resources.</summary>
		public void Stop() {
			// Runs OnTaskStopped on the caller's thread, not the task thread; it only changes the
			// observer's status.
			if (TaskStoppedEvent != null)
				TaskStoppedEvent();
		}

		/// <summary>This method blocks the calling thread until a thread terminates or the specified time elapses, while continuing to perform standard COM and SendMessage pumping.</summary>
		public virtual void Join() {
			// Returns at once when no thread is running.
			if (taskRunner != null && taskRunner.IsAlive) taskRunner.Join();
		}

		/// <summary>This method blocks the calling thread until a thread terminates or the specified time elapses, while continuing to perform standard COM and SendMessage pumping.</summary>
		/// <param name="milisecondsTimeout"></param>
		public virtual void Join(int milisecondsTimeout) {
			// The result of Thread.Join is not returned, so callers check IsAlive to see whether
			// the task ended within the timeout.
			if (taskRunner != null && taskRunner.IsAlive) taskRunner.Join(milisecondsTimeout);
		}

		/// <summary>This method blocks the calling thread until a thread terminates or the specified time elapses, while continuing to perform standard COM and SendMessage pumping.</summary>
		/// <param name="timeout"></param>
		public virtual void Join(TimeSpan timeout) {
			if (taskRunner != null && taskRunner.IsAlive) taskRunner.Join(timeout);
		}
		#endregion
	}
}
