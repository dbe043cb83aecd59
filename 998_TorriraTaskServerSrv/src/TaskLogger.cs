/*
 * Records task runs in tblTaskLog. LogTask inserts a row with a new log id and a UTC creation
 * time. UpdateTaskTitle and UpdateTaskLog later fill in the title, end time and outcome for that
 * id. RegisterTaskInTheExecutionFlow replaces a task's Id with the log id from LogTask, so later
 * calls that take the task update its own log row. GetTaskLogDataSetByReferenceId and
 * GetReferenceTaskId read the rows back. Writes and GetReferenceTaskId share one static lock and
 * dispose their client in finally. Errors are logged, not rethrown.
 */
using System;
using System.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.Task.BaseLib;

namespace Torrira.Task.ServerSrv
{
	internal class TaskLogger
	{
		/// <summary>
		/// Static and shared by all inserts, updates and GetReferenceTaskId, so only one of them
		/// talks to the database at a time across all threads.
		/// </summary>
		static object lockObject = new object();

		// Default constructor.
		internal TaskLogger()
		{
		}

        /// <summary>
        /// Returns the log rows that point to a saved task, newest first, with times shifted by
        /// localTimeZone. When onlyLastLog is true, "TOP 1" is placed in the SELECT, giving only
        /// the latest run, for example "SELECT TOP 1 tblTaskLog.taskId, ...". Returns null on
        /// error.
        /// </summary>
        public static DataSet GetTaskLogDataSetByReferenceId(Guid referenceTaskId, int localTimeZone, bool onlyLastLog)
        {
            try
            {
                VxDbClient dbClient = TaskServerConfig.GetDBClient();

                string sql = string.Format(@"SELECT {0} tblTaskLog.taskId, tblTaskLog.machineId, tblTaskLog.applicationId, tblTaskLog.projectId, tblTaskLog.userId, tblTaskLog.taskTitle, 
                                                    tblTaskLog.taskClassName, tblTaskLog.success, tblTaskLog.aborted, tblTaskLog.taskResult, tblTaskLog.referenceTaskId,
                                                    dbo.Vx_Fn_FromUTC (createdOn, @timeZone) as createdOn, 
                                                    dbo.Vx_Fn_FromUTC (terminatedOn, @timeZone) as terminatedOn,
                                                    dbo.Vx_Fn_FromUTC (tblTask.savedOn, @timeZone) as savedOn,
                                                    tblobjects.name as userName
                                                FROM tblTaskLog WITH(NOLOCK)
	                                            LEFT JOIN tblobjects WITH(NOLOCK) ON k_id = tblTaskLog.userid
                                                LEFT JOIN tblTask WITH(NOLOCK) ON tblTaskLog.referenceTaskId = tblTask.taskId
                                                WHERE referenceTaskId = @referenceTaskId                                                
                                                ORDER BY createdOn DESC", (onlyLastLog ? "TOP 1" : ""));

                VxDbParameter[] dbParams = {
                    new VxDbParameter(VxDbType.Sql, "@referenceTaskId", referenceTaskId) ,
                    new VxDbParameter(VxDbType.Sql, "@timeZone", localTimeZone)};

                return dbClient.ExecuteQuery(sql, dbParams);
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Error load the task log \r\n Reference task Id : " + referenceTaskId, ex);
            }
            return null;
        }

		/// <summary>
		/// Inserts a started-task row and returns its new id, or Guid.Empty if the insert fails.
		/// Machine and application ids are cut to 1000 characters, and title and class name to
		/// 2000, by truncate. createdOn is stored in UTC.
		/// </summary>
		internal static Guid LogTask(ITaskPassport _passport, string _taskTitle, string _taskClassName)
		{
			lock(lockObject)
			{
				VxDbClient dbClient = null;
				try
				{
					string sqlQuery = @"INSERT INTO tblTaskLog 
						( taskId, 
						  machineId, 
						  applicationId, 
						  userId, 
						  projectId, 
						  taskTitle, 
						  taskClassName, 
						  createdOn 
						) VALUES 
						( @taskId,
						  @machineId,
						  @applicationId,
						  @userId,
						  @projectId,
						  @taskTitle,
						  @taskClassName,
						  @createdOn
						)";

					dbClient = TaskServerConfig.GetDBClient();

					Guid taskId = Guid.NewGuid();
                    VxDbParameter[] sqlParams = {
						new VxDbParameter(VxDbType.Sql, "@taskId", taskId) ,						    
						new VxDbParameter(VxDbType.Sql, "@machineId", truncate(_passport.MachineId,1000)) ,						    
						new VxDbParameter(VxDbType.Sql, "@applicationId", truncate(_passport.ApplicationId,1000)) ,						    
						new VxDbParameter(VxDbType.Sql, "@userId", _passport.UserId) ,						    
						new VxDbParameter(VxDbType.Sql, "@projectId", _passport.ProjectId) ,						    
						new VxDbParameter(VxDbType.Sql, "@taskTitle", truncate(_taskTitle,2000)) ,						    
						new VxDbParameter(VxDbType.Sql, "@taskClassName", truncate(_taskClassName,2000)),
						new VxDbParameter(VxDbType.Sql, "@createdOn", DateTime.Now.ToUniversalTime())												
					};

					dbClient.ExecuteNonQuery(sqlQuery, sqlParams);

					return taskId;
				}
                catch (Exception ex)
                {
					// Disposing and nulling here means the finally block, which still runs after
					// the return, sees null and does not dispose the client a second time.
					if (dbClient != null)
						dbClient.Dispose();

					dbClient = null;
					VxLogger.Instance.LogError("Error loging the task", ex);
					return Guid.Empty;
				}
                finally
                {
					if (dbClient != null)
						dbClient.Dispose();
					dbClient = null;
				}
			}
		}

		/// <summary>
		/// Same insert, but it takes the title from the task's Name and the class name from its
		/// runtime type name, without the namespace. A non-empty task Id is stored as
		/// referenceTaskId, so the run points back at the saved task it came from.
		/// </summary>
		internal static Guid LogTask(ITaskPassport _passport, ITask _task)
		{
			lock(lockObject)
			{
				VxDbClient dbClient = null;
				try
				{
					VxDbParameter[] sqlParams = null;

					dbClient = TaskServerConfig.GetDBClient();

					Guid taskId = Guid.NewGuid();
					string sqlQuery = @"INSERT INTO tblTaskLog 
						( taskId, 
						  machineId, 
						  applicationId, 
						  userId, 
						  projectId, 
						  taskTitle, 
						  taskClassName, 
						  createdOn #referenceTaskId#) VALUES 
						( @taskId,
						  @machineId,
						  @applicationId,
						  @userId,
						  @projectId,
						  @taskTitle,
						  @taskClassName,
						  @createdOn #@referenceTaskId#
						)";

					// The two placeholders are removed when the task has no Id, and the parameter
					// is left out. Otherwise they become ", referenceTaskId" and ",
					// @referenceTaskId", giving "createdOn , referenceTaskId) VALUES (...
					// @createdOn , @referenceTaskId". The placeholders do not overlap, so the
					// order of the two replacements does not matter.
					if(_task.Id == Guid.Empty)
					{
						sqlQuery = sqlQuery.Replace("#referenceTaskId#","");
						sqlQuery = sqlQuery.Replace("#@referenceTaskId#","");
						sqlParams = new VxDbParameter[] {

							new VxDbParameter(VxDbType.Sql, "@taskId", taskId) ,		
							new VxDbParameter(VxDbType.Sql, "@machineId", truncate(_passport.MachineId,1000)) ,		
							new VxDbParameter(VxDbType.Sql, "@applicationId", truncate(_passport.ApplicationId,1000)) ,		
							new VxDbParameter(VxDbType.Sql, "@userId", _passport.UserId) ,		
							new VxDbParameter(VxDbType.Sql, "@projectId", _passport.ProjectId) ,		
							new VxDbParameter(VxDbType.Sql, "@taskTitle", truncate(_task.Name,2000)) ,		
							new VxDbParameter(VxDbType.Sql, "@taskClassName", truncate(_task.GetType().Name,2000)),	
							new VxDbParameter(VxDbType.Sql, "@createdOn", DateTime.Now.ToUniversalTime())																			
						};
					}
					else
					{
						sqlQuery = sqlQuery.Replace("#referenceTaskId#",", referenceTaskId");
						sqlQuery = sqlQuery.Replace("#@referenceTaskId#",", @referenceTaskId");
						sqlParams = new VxDbParameter[] {

							new VxDbParameter(VxDbType.Sql, "@taskId", taskId) ,		
							new VxDbParameter(VxDbType.Sql, "@machineId", truncate(_passport.MachineId,1000)) ,		
							new VxDbParameter(VxDbType.Sql, "@applicationId", truncate(_passport.ApplicationId,1000)) ,		
							new VxDbParameter(VxDbType.Sql, "@userId", _passport.UserId) ,		
							new VxDbParameter(VxDbType.Sql, "@projectId", _passport.ProjectId) ,		
							new VxDbParameter(VxDbType.Sql, "@taskTitle", truncate(_task.Name,2000)) ,		
							new VxDbParameter(VxDbType.Sql, "@taskClassName", truncate(_task.GetType().Name,2000)),	
							new VxDbParameter(VxDbType.Sql, "@createdOn", DateTime.Now.ToUniversalTime()),
							new VxDbParameter(VxDbType.Sql, "@referenceTaskId", _task.Id)
						};
					}

					dbClient.ExecuteNonQuery(sqlQuery, sqlParams);

					return taskId;
				}
                catch(Exception ex)
                {
					if (dbClient != null)
						dbClient.Dispose();
					dbClient = null;

					VxLogger.Instance.LogError("Error logging the task" + ex.Message);
					return Guid.Empty;
				}
                finally
                {
					if (dbClient != null)
						dbClient.Dispose();

					dbClient = null;
				}
			}
		}
		// [END] LogTask

		internal static void UpdateTaskTitle(Guid _taskId, string _taskTitle)
		{
			lock(lockObject)
			{
				// Guid.Empty is what LogTask returns on failure, so an update for a run that was
				// never logged is skipped without touching the database.
				if(!_taskId.Equals(Guid.Empty))
				{
					VxDbClient dbClient = null;
					try
					{
						string sqlQuery = @"UPDATE tblTaskLog 
							SET taskTitle = @taskTitle 
							WHERE 
							taskId = @taskId;";

						dbClient = TaskServerConfig.GetDBClient();

                        VxDbParameter[] sqlParams = {	
							new VxDbParameter(VxDbType.Sql, "@taskId", _taskId) ,						    
							new VxDbParameter(VxDbType.Sql, "@taskTitle", _taskTitle)
						};

						dbClient.ExecuteNonQuery(sqlQuery, sqlParams);
					}
                    catch (Exception ex)
                    {
						if (dbClient != null)
							dbClient.Dispose();

						dbClient = null;
						VxLogger.Instance.LogError("Error setting the task title", ex);
					}
                    finally
                    {
						if (dbClient != null)
							dbClient.Dispose();
						dbClient = null;
					}
				}
			}
		}
		// [END] UpdateTaskTitle

		internal static void UpdateTaskLog(Guid _taskId, bool _success, bool _aborted, string _taskResult)
		{
			lock(lockObject)
			{
				if(!_taskId.Equals(Guid.Empty))
				{
					VxDbClient dbClient = null;
					try
					{
						// terminatedOn uses the current UTC time, the same clock LogTask uses for
						// createdOn.
						string sqlQuery = @"UPDATE tblTaskLog 
							SET terminatedOn = @terminatedOn,
							success = @success, 
							aborted = @aborted, 
							taskResult = @taskResult 
							WHERE 
							taskId = @taskId;";

						dbClient = TaskServerConfig.GetDBClient();

                        VxDbParameter[] sqlParams = {	new VxDbParameter(VxDbType.Sql, "@taskId", _taskId) ,						    
														new VxDbParameter(VxDbType.Sql, "@terminatedOn", DateTime.Now.ToUniversalTime()) ,						    
														new VxDbParameter(VxDbType.Sql, "@success", _success) ,
														new VxDbParameter(VxDbType.Sql, "@aborted", _aborted) ,
														new VxDbParameter(VxDbType.Sql, "@taskResult", _taskResult)
													};

						dbClient.ExecuteNonQuery(sqlQuery, sqlParams);
					}
                    catch (Exception ex)
                    {
						if (dbClient != null)
							dbClient.Dispose();
						dbClient = null;
						VxLogger.Instance.LogError("Error loging the task", ex);
					}
                    finally
                    {
						if (dbClient != null)
							dbClient.Dispose();
						dbClient = null;
					}
				}
			}
		}
		// [END] UpdateTaskLog
		
		internal static void UpdateTaskLog(ITask _task, string _taskResult)
		{
			// Uses the task's current Id. After RegisterTaskInTheExecutionFlow, this Id is the log
			// row id, not the saved task id.
			UpdateTaskLog(_task.Id, _task, _taskResult);
		}

		/// <summary>
		/// Maps Progress to the outcome. 100 is success with _taskResult. -99 is aborted with an
		/// empty result. -100 is failure with the last exception message, or empty if there is
		/// none. Any other value is stored as success with "Unknow task ending status! " followed
		/// by that message. For example, Progress 50 with no exception stores success with just the
		/// prefix text.
		/// </summary>
		internal static void UpdateTaskLog(Guid _taskId, ITask _task, string _taskResult)
		{
			string taskException = string.Empty;
			if(_task.LastException != null)
				taskException = _task.LastException.Message;

			if(_task.Progress == 100)
			{
				UpdateTaskLog(_taskId, true, false, _taskResult);
			}
			else if(_task.Progress == -99)
			{
				UpdateTaskLog(_taskId, false, true, "");
			}
			else if(_task.Progress == -100)
			{
				UpdateTaskLog(_taskId, false, false, taskException);
			}
			else
			{
				UpdateTaskLog(_taskId, true, false, "Unknow task ending status! " + taskException);
			}
		}
		// [END] UpdateTaskLog

		internal static void RegisterTaskInTheSystem(ref ITask _task)
		{
			// Gives a task a fresh Id only when it has none. An Id that is already set is kept.
			lock(lockObject)
			{
				if(_task.Id.Equals(Guid.Empty))
				{
					_task.Id = Guid.NewGuid();
				}
			}
		}
		// [END] RegisterTaskInTheSystem

		internal static void RegisterTaskInTheExecutionFlow(ITaskPassport _passport, ref ITask _task)
		{
			lock(lockObject)
			{
				// LogTask takes the same lockObject again, which works because Monitor locks are
				// re-entrant on one thread. If logging fails, the task's Id becomes Guid.Empty,
				// and the later UpdateTaskLog calls for it are skipped.
				_task.Id = LogTask(_passport, _task);
			}
		}
		// [END] RegisterTaskInTheExecutionFlow

        public static string truncate(string stringToTrim, int maxLength)
        {
            // Null becomes "". Otherwise the string keeps at most its first maxLength characters,
            // so truncate("abcdef", 3) gives "abc" and shorter strings come back unchanged. A
            // negative maxLength makes Substring throw.
            if (stringToTrim == null)
                return "";
            
            if (stringToTrim.Length <= maxLength)
                return stringToTrim;
          
            return stringToTrim.Substring( 0, maxLength );
        }

        /// <summary>
        /// Looks up which saved task a log row was run from. Returns Guid.Empty when there is no
        /// row, no reference, or an error.
        /// </summary>
        internal static Guid GetReferenceTaskId(Guid taskLogId)
        {
            Guid result = Guid.Empty;
            lock (lockObject)
            {
                VxDbClient dbClient = null;
                try
                {
                    dbClient = TaskServerConfig.GetDBClient();
                    VxDbParameter[] sqlParams = { new VxDbParameter(VxDbType.Sql, "@taskId", taskLogId) };

                    var query = "SELECT tblTaskLog.referenceTaskId FROM tblTaskLog WHERE tblTaskLog.taskId = @taskId";

                    var referenceTaskId = dbClient.RetrieveScalar(query, sqlParams);

                    // A missing row gives null. A NULL column gives DBNull, whose ToString is
                    // empty, so TryParse fails. Either way the result is Guid.Empty.
                    if (referenceTaskId == null || !Guid.TryParse(referenceTaskId.ToString(), out result))
                        result = Guid.Empty;
                }
                catch (Exception ex)
                {
                    if (dbClient != null)
                        dbClient.Dispose();

                    dbClient = null;
                    VxLogger.Instance.LogError("Error logging the task" + ex.Message);
                }
                finally
                {
                    if (dbClient != null)
                        dbClient.Dispose();

                    dbClient = null;
                }
            }
            return result;
        }
    }
}
