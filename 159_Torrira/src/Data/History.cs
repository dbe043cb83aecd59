/*
 * Writes call-center history rows to SQL Server and exposes the writes through COM. ProntoInit has
 * to run first. It stores the server number, builds the shared connection string, finds or inserts
 * the application row whose id later event inserts carry, and loads that server's History_IVR rows
 * into an in-memory table with adapter commands built by Tools. Most public Add and Update methods
 * build one command and pass it to ExecSqlCommand, which opens its own connection, runs the
 * command and closes it. The recording methods instead take a handle from ProntoInitRecordingSql
 * that maps to a separate connection string. Failures are mostly reported as return codes, with
 * their text left in ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace Torrira.Data
{
	/// <summary>
	/// Torrira.Data.History COM component implementation
	/// </summary>
#pragma warning disable 0618

	[Guid("77DC1873-EC53-491d-9216-5B63BF3530DE")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class History : Torrira.ErrorMgr
	{
		#region local constants

		/// <summary>
		/// Call kinds whose integer value AddNewCall writes into the CallTypeId column. Each group
		/// counts up from its base, so the inbound kinds are 110 to 112 and the outbound kinds are
		/// 210 to 213.
		/// </summary>
		public enum RP_CALL_TYPE 
		{
			RP_CALL_NONE = 0,
			RP_CALL_INBOUND = 110,
			RP_CALL_INBOUND_REMOTE_AGENT,
			RP_CALL_INBOUND_SUPERVISOR,
			RP_CALL_OUTBOUND = 210,
			RP_CALL_OUTBOUND_TRANSFER,
			RP_CALL_OUTBOUND_ADVANCED,
			RP_CALL_OUTBOUND_NOTIFICATION,
		};

		/// <summary>
		/// Event kinds whose integer value AddCallEvent writes into the EventTypeId column.
		/// Unnumbered members follow their predecessor, so RP_CALLEV_LEAVE_ACD is 121 and
		/// RP_CALLEV_DISCONNECT_LINE is 221.
		/// </summary>
		public enum RP_CALLEVENT_TYPE
		{
			RP_CALLEV_NEW_CALL = 0,
			RP_CALLEV_END_OF_CALL,
			RP_CALLEV_CALLER_HANGUP,
			RP_CALLEV_CPA_CPLT = 10,
			RP_CALLEV_ENTER_IVR_SCRIPT = 110,
			RP_CALLEV_LEAVE_IVR_SCRIPT,
			RP_CALLEV_ENTER_ACD = 120,
			RP_CALLEV_LEAVE_ACD,				
			RP_CALLEV_CONNECT_AGENT = 210,
			RP_CALLEV_DISCONNECT_AGENT,			
			RP_CALLEV_CONNECT_LINE = 220,
			RP_CALLEV_DISCONNECT_LINE,			
		};

		/// <summary>
		/// Session event kinds that AddSessionEvent stores as integers. Login is 0 and logout is 1;
		/// state change is 10 and mode change is 11.
		/// </summary>
		public enum RP_SESSIONEVENT_TYPE
		{
			RP_SSEVLOGIN = 0,
			RP_SSEVLOGOUT,
			RP_SSEVSTATE_CHANGE = 10,
			RP_SSEVMODE_CHANGE
		};

		#endregion

		#region Local VARIABLES

		/// <summary>
		/// Adapter, data set and table are filled by InitIvrDataAdapter and then reused by GetIvrId
		/// and AddIvrId as a cache of this server's IVR script rows.
		/// </summary>
		protected internal SqlDataAdapter	IvrDataAdapter;
		protected internal DataSet			IvrDataset;
		protected internal DataTable		IvrTable;
		/// <summary>
		/// Used both as the SQL table name in the select and generated commands and as the DataSet
		/// table name, so the two always match.
		/// </summary>
		protected internal string			IVR_TABLE_NAME = "History_IVR";
		/// <summary>
		/// Shared connection string set by ProntoInit; it is used whenever OpenConnection receives
		/// no explicit string.
		/// </summary>
		protected internal string			ConnectionString ;
		/// <summary>
		/// Local UTC offset in minutes, computed once in the constructor and stored with each new
		/// call and session row.
		/// </summary>
		protected internal long				TimeZoneBias;

		//
		// Local variables
		//
		protected internal ushort			ProntoNo;
		/// <summary>
		/// Id of the History_Application row for this server, resolved in ProntoInit and written
		/// into every call event and session event row.
		/// </summary>
		protected internal long				ApplicationId;
		#endregion

		#region Local SQL connection string methods

		/// <summary>
		/// Stores the result as the shared string that later parameterless OpenConnection calls
		/// use.
		/// </summary>
		protected internal void BuildProntoConnectionString(string ServerName,string Database, string LoginName, string LoginPassword) 
		{
			ConnectionString = BuildProntoConnectionStringEx(ServerName, Database, LoginName, LoginPassword);
		}

		/// <summary>
		/// Chooses the authentication form from which arguments are empty. An empty login gives
		/// Windows integrated security, a login with an empty password gives a user id only, and
		/// otherwise both user id and password are included.
		/// </summary>
		protected internal string BuildProntoConnectionStringEx(string ServerName, string Database, string LoginName, string LoginPassword) 
		{
			if (LoginName == "") 
			{
				return "Integrated Security=SSPI;Persist Security Info=False;Initial Catalog=" + Database + ";Data Source=" + ServerName;
			} 
			else if (LoginPassword == "") 
			{
				return "Persist Security Info=False;User ID=" + LoginName + ";Initial Catalog=" + Database + ";Data Source=" + ServerName;
			} 
			else
				return "Password=" + LoginPassword + ";Persist Security Info=True;User ID=" + LoginName + ";Initial Catalog=" + Database + ";Data Source=" + ServerName;
		}

		/// <summary>
		/// Strips every segment starting with "Password=" so that the connection string can be
		/// placed in an error message. Each kept segment gets a trailing semicolon, so
		/// "Password=p;Data Source=s" becomes "Data Source=s;".
		/// </summary>
		protected internal string CleanConnectionString(string _dirty)
		{
			string _clean = "";
			string _password = @"Password=";

			string[] _split = _dirty.Split(';');
			foreach (string str in _split)
			{
				if (str.Substring(0, _password.Length) != _password)
					_clean += str + ";";
			}

			return _clean;
		}

		#endregion

		#region Local SQL commands related methods

		/// <summary>
		/// An empty connectionString selects the shared ConnectionString. The connection object is
		/// returned even when opening fails, so callers must check Result (0 for open, -1 for
		/// failure) before using it, and can still call Close on it.
		/// </summary>
		protected internal SqlConnection OpenConnection(out int Result, string connectionString="") 
		{
			string _debug = "";
			SqlConnection myConnection;
			if (connectionString == "") 
			{
				_debug = ConnectionString;
				myConnection = new SqlConnection(ConnectionString);
			} 
			else
			{
				_debug = connectionString;
				myConnection = new SqlConnection(connectionString);
			}

			try 
			{
				myConnection.Open();
				Result = 0;
			} 
			catch (SqlException E)
			{
				// The password is removed before the connection string goes into ErrorMessage.
				_debug = CleanConnectionString(_debug);
				SetErrorMessageFrom("OpenConnection",_debug,E);
				Result = -1;
			}
			catch (Exception E)
			{
				_debug = CleanConnectionString(_debug);
				SetErrorMessageFrom("OpenConnection", _debug, E);
				Result = -1;
			}
			return myConnection;
		}

		/// <summary>
		/// Runs the query on a connection the caller has already opened; the caller remains
		/// responsible for closing it.
		/// </summary>
		protected internal int ExecSqlCommand(string Querry, SqlConnection myConnection) 
		{
			int Result = 0;
			SqlCommand myCommand = new SqlCommand(Querry, myConnection);

			Result = ExecSqlCommand(myCommand, myConnection);
			
			return Result;
		}

		/// <summary>
		/// Attaches the command to the given connection and runs it without reading results. It
		/// returns 0 on success or -1 after recording the command text and the exception in
		/// ErrorMessage.
		/// </summary>
		protected internal int ExecSqlCommand(SqlCommand myCommand, SqlConnection myConnection)
		{
			int Result = 0;
			
			try
			{
				myCommand.Connection = myConnection;
				myCommand.ExecuteNonQuery(); 
			} 
			catch (SqlException E)
			{
				SetErrorMessageQuerry(myCommand.CommandText, E);
				Result = -1;
			}
			catch  (Exception E)
			{
				SetErrorMessageQuerry(myCommand.CommandText, E);
				Result = -1;
			}

			return Result;
		}

		/// <summary>
		/// Self-contained form: it opens a connection from the shared string, runs the query and
		/// closes it. If the open fails, it returns -1 without running anything.
		/// </summary>
		protected internal int ExecSqlCommand(string Querry)
		{
			int Result = 0;

			SqlConnection myConnection = OpenConnection(out Result);
			if (Result == 0) 
			{
				Result = ExecSqlCommand(Querry, myConnection);
			
				myConnection.Close();
			}
			return Result;
		}

		/// <summary>
		/// Same open, run and close sequence as the string overload, used by the parameterised
		/// insert methods below.
		/// </summary>
		protected internal int ExecSqlCommand(SqlCommand myCommand)
		{
			int Result = 0;

			SqlConnection myConnection = OpenConnection(out Result);
			if (Result == 0) 
			{
				Result = ExecSqlCommand(myCommand, myConnection);
			
				myConnection.Close();
			}
			return Result;
		}

		#endregion

		#region Local SQL data helper commands

		/// <summary>
		/// Wraps a non-empty value in braces and quotes for direct inclusion in SQL, so "abc" gives
		/// '{abc}'. An empty value gives the unquoted keyword NULL.
		/// </summary>
		protected internal string FormatGuid(string Guid)
		{
			if (Guid != "") 
			{
				string str = "'{";
				str += Guid;
				str += "}'";
				return str;
			} 
			return "NULL";
		}

		/// <summary>
		/// Parameter form of FormatGuid: "abc" becomes "{abc}", and an empty string becomes DBNull
		/// so the column is stored as NULL.
		/// </summary>
		protected internal object FormatGuidParameter(string Guid)
		{
			if (Guid != "") 
			{
				return "{" + Guid + "}";
			} 
			return DBNull.Value;
		}

		/// <summary>
		/// Inserts a new application row with the given text. ProntoInit calls this only after
		/// GetApplicationId has found no matching row.
		/// </summary>
		protected internal int AddApplicationId(string ApplicationName)
		{
			string qstr = "INSERT INTO [History_Application]([Text]) VALUES(@Text)";
			SqlCommand myCommand = new SqlCommand(qstr);
			myCommand.Parameters.AddWithValue("@Text", ApplicationName ?? "");
			return ExecSqlCommand(myCommand);
		}

		/// <summary>
		/// Looks up the application row by its text and returns the first selected column as the
		/// id. It returns 0 when no row matches or when the lookup fails; Result tells these cases
		/// apart (0 or -1).
		/// </summary>
		protected internal long GetApplicationId(string ApplicationName, out int Result)
		{
			long Id = 0;
			SqlConnection myConnection;
			SqlCommand myCommand;
			SqlDataReader myReader;
			string qstr = "SELECT * FROM [History_Application] WHERE [Text]=@Text";
			
			myConnection = OpenConnection(out Result);
			if (Result == 0) 
			{
				try
				{
					myCommand = new SqlCommand(qstr, myConnection);
					myCommand.Parameters.AddWithValue("@Text", ApplicationName ?? "");
					myReader = myCommand.ExecuteReader();
					if (myReader.Read()) 
					{
						Id = myReader.GetInt32(0);
					}
				}
				catch (SqlException E)
				{
					SetErrorMessageQuerry(qstr, E);
					Result = -1;
				}
				catch  (Exception E)
				{
					SetErrorMessageQuerry(qstr, E);
					Result = -1;
				}	
				myConnection.Close();
			}
			return Id;
		}

		/// <summary>
		/// Loads the History_IVR rows for the current ProntoNo, so ProntoNo must be set first. It
		/// then builds insert, delete and update commands for the adapter from the loaded table's
		/// columns. Sorting the default view by Name is what lets GetIvrId use Find on script
		/// names.
		/// </summary>
		protected internal int InitIvrDataAdapter()
		{
			int Result;

			SqlConnection myConnection = OpenConnection(out Result);
			if (Result == 0) 
			{
				try
				{
					SqlCommand myCommand = new SqlCommand("SELECT * FROM "+ IVR_TABLE_NAME + " WHERE [ProntoNo]=" + ProntoNo, myConnection);
					IvrDataAdapter = new SqlDataAdapter(myCommand);
					IvrDataset = new DataSet();
					IvrDataAdapter.Fill(IvrDataset, IVR_TABLE_NAME);
					IvrTable = IvrDataset.Tables[IVR_TABLE_NAME];
					// Passing true makes the generated insert return the new identity through an
					// output parameter mapped to the Id column, which AddIvrId then reads back
					// from the row.
					IvrDataAdapter.InsertCommand = Tools.BuildInsertCommand(IVR_TABLE_NAME, IvrTable, "Id", true, myConnection);
					IvrDataAdapter.DeleteCommand = Tools.BuildDeleteCommand(IVR_TABLE_NAME, IvrTable, myConnection);
					IvrDataAdapter.UpdateCommand = Tools.BuildUpdateCommand(IVR_TABLE_NAME, IvrTable, "Id", myConnection);
					IvrTable.DefaultView.Sort = "Name";
				}
				catch (SqlException E)
				{
					SetErrorMessageFrom("InitIvrAdapter", "", E);
					Result = -1;
				}
				catch (Exception E)
				{
					SetErrorMessageFrom("InitIvrAdapter", "", E);
					Result = -1;
				}
				myConnection.Close();
			}
			return Result;
		}

		/// <summary>
		/// Adds the script to the cached table and pushes it to the database through the adapter's
		/// insert command. The identity written back into the row's Id column becomes the return
		/// value. On failure it returns 0 and leaves the error in ErrorMessage.
		/// </summary>
		protected internal long AddIvrId(string IvrScriptName)
		{
			long Id = 0;
			DataRow NewRow = IvrTable.NewRow();
			NewRow["Name"] = IvrScriptName;
			NewRow["ProntoNo"]	= ProntoNo;
			IvrTable.Rows.Add(NewRow);

			try
			{
				IvrDataAdapter.Update(IvrDataset, IVR_TABLE_NAME);
				Id = (int)NewRow["Id"];
			} 
			catch (SqlException E)
			{
				SetErrorMessageFrom("AddIvrId", "Update", E);
			}
			catch (Exception E)
			{
				SetErrorMessageFrom("AddIvrId", "Update", E);
			}
			return Id;
		}

		/// <summary>
		/// Resolves an IVR script name to its row id. It first searches the cached table and
		/// inserts a new row when the name is not yet known. An empty name maps to id 0 without
		/// touching the table.
		/// </summary>
		protected internal long GetIvrId(string IvrScriptName) 
		{
			if (IvrScriptName == "") 
			{
				return 0;
			}
			int Index = -1;

			try
			{
				// Find searches the sort key, which is Name as set in InitIvrDataAdapter. It
				// returns -1 when no row has that name.
				Index = IvrTable.DefaultView.Find(IvrScriptName);
			} 
			catch (SqlException E)
			{
				SetErrorMessageFrom("GetIvrId", "Find", E);
			}
			catch (Exception E)
			{
				SetErrorMessageFrom("GetIvrId", "Find", E);
			}
			long Id;
			if (Index == -1)
			{
				Id = AddIvrId(IvrScriptName);
			} 
			else 
			{
				Id = Convert.ToInt32(IvrTable.Rows[Index]["Id"].ToString());
			}
			return Id;
		}

		#endregion

		#region COM Interface

		/// <summary>
		/// Bias example: a UTC+5:30 zone gives 5 * 60 = 300, and the positive branch adds 30,
		/// giving 330 minutes.
		/// </summary>
		public History()
		{
			//
			// Calculate and remember timezone bias
			//
			TimeSpan UtcOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.UtcNow);
			TimeZoneBias = UtcOffset.Hours * 60;
			if (TimeZoneBias > 0) 
			{
				TimeZoneBias += UtcOffset.Minutes;
			}
			else 
			{
				TimeZoneBias -= UtcOffset.Minutes;
			}
		}

		#region Properties

		/// <summary>
		/// Text of the most recent failure recorded through the ErrorMgr methods. It is overwritten
		/// by each later failure and not cleared by a later success.
		/// </summary>
		public string ErrorMessage
		{
			get 
			{
			return ErrMes;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Required setup before the call, session and IVR methods. A two-digit module name is
		/// built, so server 7 becomes "ProntoServer07" and 12 stays "ProntoServer12". The
		/// application id is found or created from that name, and then the IVR cache is loaded.
		/// Returns 0 only when every step succeeds.
		/// </summary>
		public int ProntoInit(ushort InitProntoNo, string ServerName, string Database, string LoginName, string LoginPassword) 
		{
			int Result = 0;
			string Module = ("ProntoServer" + (InitProntoNo < 10 ? "0" : "")) +InitProntoNo.ToString();

			ProntoNo = InitProntoNo;
			BuildProntoConnectionString(ServerName, Database, LoginName, LoginPassword);
			// This connection only checks that the server is reachable before the lookups, which
			// open their own connections. It is closed at the end on every path.
			SqlConnection myConnection = OpenConnection(out Result);

			if (Result == 0) 
			{
				ApplicationId = GetApplicationId(Module, out Result);

				// A successful lookup that returns id 0 means no row exists yet, so one is
				// inserted and then read back to get its id.
				if ((Result == 0) && (ApplicationId == 0)) 
				{
					Result = AddApplicationId(Module);
					if (Result == 0)
						ApplicationId = GetApplicationId(Module, out Result);
				}

				if (Result == 0)
					Result = InitIvrDataAdapter();
			}

			myConnection.Close();
			return Result;
		}

		/// <summary>
		/// Registers a connection string without an initial catalog and returns an integer handle
		/// for it. The same server and credentials always give back the same handle; new strings
		/// get Count + 1, so the first one registered is 1. The lock keeps the two dictionaries
		/// consistent when callers register at the same time.
		/// </summary>
		public int ProntoInitRecordingSql(string serverName, string loginName, string loginPassword)
        {
			int Result = 0;

			string connectionString = BuildProntoConnectionStringEx(serverName, "", loginName, loginPassword);

			lock (SqlDictionary)
            {
				if (!SqlDictionaryHandle.TryGetValue(connectionString, out Result))
				{
					Result = SqlDictionary.Count + 1;
					SqlDictionary.Add(Result, connectionString);
					SqlDictionaryHandle.Add(connectionString, Result);
				}
			}


			return Result;
		}

		/// <summary>
		/// Resolves the handle to its connection string and calls VX_sp_AddRecording in the project
		/// database. For dbId 42, that is [torrira_project_42].[dbo].[VX_sp_AddRecording]. Returns
		/// the new record id from the output parameter, -1 if the handle is unknown or the open or
		/// execution fails, and 0 if the output value does not parse as an integer.
		/// </summary>
		public int ProntoRecordAdd(int HandleSQL, int dbId, string respondent, string question, int matrix, int mention, int callCount, int interviewer, string fileName)
        {
			int recordId = -1;
			int Result = -1;
			string Module = "";
			if (!SqlDictionary.TryGetValue(HandleSQL, out Module))
			{
				SetErrorMessageFrom("ProntoRecordAdd", "Unable to find Connection string", new Exception("handle = " + HandleSQL.ToString()));
				return -1;
			}

			// The connection has no initial catalog, so the procedure name is qualified with the
			// project database.
			string db = "[torrira_project_" + dbId.ToString() + "]";

			SqlConnection myConnection = OpenConnection(out Result, Module);
			if (Result == 0)
			{
				SqlCommand myCommand = new SqlCommand(db + ".[dbo].[VX_sp_AddRecording]");
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.Parameters.AddWithValue("@_Respondent", respondent);
				myCommand.Parameters.AddWithValue("@_rpsQuestion", question);
				myCommand.Parameters.AddWithValue("@_rpsMatrix", matrix);
				myCommand.Parameters.AddWithValue("@_rpsMention", mention);
				myCommand.Parameters.AddWithValue("@_CallCount", callCount);
				myCommand.Parameters.AddWithValue("@_Interviewer", interviewer);
				myCommand.Parameters.AddWithValue("@_FileName", fileName);
				SqlParameter outputIdPara = new SqlParameter("@RecordId", recordId);
				outputIdPara.Direction = System.Data.ParameterDirection.Output;
				myCommand.Parameters.Add(outputIdPara);

				Result = ExecSqlCommand(myCommand, myConnection);
				if (Result != 0)
					recordId = -1;
				else
				{
					// An output value of DBNull turns into an empty string here, fails the parse
					// and yields 0.
					if (!int.TryParse(outputIdPara.Value.ToString(), out recordId))
						recordId = 0;
				}

				myConnection.Close();
			}

			return recordId;
		}

		/// <summary>
		/// Same handle lookup and database qualification as ProntoRecordAdd, but calls
		/// VX_sp_UpdateRecording. Returns 0 on success and -1 on an unknown handle or a failed open
		/// or execution.
		/// </summary>
		public int ProntoRecordUpdate(int HandleSQL, int dbId, int recordId, int prontoId, string recordedContextName, int telephonyModuleId, string telephonyModuleName, string telephonyDatePath, string fileName, int durationSeconds, int recordResult)
        {
			int Result = -1;
			string Module = "";
			if (!SqlDictionary.TryGetValue(HandleSQL, out Module))
			{
				SetErrorMessageFrom("ProntoRecordUpdate", "Unable to find Connection string", new Exception("handle = " + HandleSQL.ToString()));
				return -1;
			}

			string db = "[torrira_project_" + dbId.ToString()  +"]";

			SqlConnection myConnection = OpenConnection(out Result, Module);
			if (Result == 0)
			{
				SqlCommand myCommand = new SqlCommand(db + ".[dbo].[VX_sp_UpdateRecording]");
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.Parameters.AddWithValue("@_RecordId", recordId);
				myCommand.Parameters.AddWithValue("@_TelephonyId", prontoId);
				myCommand.Parameters.AddWithValue("@_RecordedContextName", recordedContextName);
				myCommand.Parameters.AddWithValue("@_TelephonyModuleId", telephonyModuleId);
				myCommand.Parameters.AddWithValue("@_TelephonyModuleName", telephonyModuleName);
				myCommand.Parameters.AddWithValue("@_TelephonyDatePath", telephonyDatePath);
				myCommand.Parameters.AddWithValue("@_RealFileName", fileName);
				myCommand.Parameters.AddWithValue("@_Duration", durationSeconds);
				myCommand.Parameters.AddWithValue("@_RecordResult", recordResult);

				Result = ExecSqlCommand(myCommand, myConnection);

				myConnection.Close();
			}

			return Result;
		}

		/// <summary>
		/// Calls sp_Pronto_AddAgentActivity on the shared connection. The ulong and ushort
		/// arguments are narrowed to int, long and short with unchecked casts in the default
		/// context, so values beyond those ranges wrap instead of throwing.
		/// </summary>
		public int AddAgentTime(ulong UserId, ulong ProjectId, string RespondentId, string CallId, string DateTime, ulong Duration, ushort TimeType)
		{
			int Result = 0;
			SqlCommand myCommand = new SqlCommand("sp_Pronto_AddAgentActivity");
			myCommand.CommandType = CommandType.StoredProcedure;
			myCommand.Parameters.AddWithValue("@userId", (int)UserId);
			myCommand.Parameters.AddWithValue("@prontoProjectId", (int)ProjectId);
			myCommand.Parameters.AddWithValue("@respondentId", RespondentId);
			myCommand.Parameters.AddWithValue("@callId", CallId);
			myCommand.Parameters.AddWithValue("@datetime", DateTime);
			myCommand.Parameters.AddWithValue("@duration", (long)Duration);
			myCommand.Parameters.AddWithValue("@type", (short)TimeType);

			Result = ExecSqlCommand(myCommand);

			return Result;
		}

		/// <summary>
		/// Numeric values are written into the SQL text, while caller strings go through
		/// parameters. A null DNIS or ANI is stored as an empty string, and an empty CallId is
		/// stored as NULL.
		/// </summary>
		public int AddNewCall(RP_CALL_TYPE CallTypeId, string CallId, ushort LineNo, ulong ProjectId, string DNIS, string ANI)
		{
			string qstr = "INSERT INTO [History_Call]([CallId],[CallTypeId],[LineNo],[ProjectId],[DNIS],[ANI],[TimeZoneBias])"
				+ "VALUES("
				+ "@CallId,"
				+ ((int)CallTypeId).ToString() + ","
				+ LineNo.ToString() + ","
				+ ProjectId.ToString() + ","
				+ "@DNIS,"
				+ "@ANI,"
				+ TimeZoneBias.ToString() + ")";
			SqlCommand myCommand = new SqlCommand(qstr);
			myCommand.Parameters.AddWithValue("@CallId", FormatGuidParameter(CallId));
			myCommand.Parameters.AddWithValue("@DNIS", DNIS ?? "");
			myCommand.Parameters.AddWithValue("@ANI", ANI ?? "");
			return ExecSqlCommand(myCommand);
		}

		/// <summary>
		/// GetIvrId runs while the statement text is being built, so an unknown script name is
		/// inserted into History_IVR before this event row. The IVR cache from ProntoInit must
		/// therefore already exist. ApplicationId also comes from ProntoInit.
		/// </summary>
		public int AddCallEvent(RP_CALLEVENT_TYPE EventTypeId, string CallId, string DateTime, string IvrScriptName ,ulong AcdId, string SessionId, ulong ResultCallClass)
		{
			string qstr = "INSERT INTO [History_CallEvent]([EventTypeId],[ApplicationId],[CallId],[SessionId],[DateTime],[IvrId],[AcdId],[ResultClassId])"
				+ "VALUES(" 
				+ ((int)EventTypeId).ToString() + ","
				+ ApplicationId.ToString() + ","
				+ "@CallId,"
				+ "@SessionId,"
				+ "@DateTime,"
				+ GetIvrId(IvrScriptName).ToString() + "," 
				+ AcdId.ToString() + ","
				+ ResultCallClass.ToString() 
				+ ")";
			SqlCommand myCommand = new SqlCommand(qstr);
			myCommand.Parameters.AddWithValue("@CallId", FormatGuidParameter(CallId));
			myCommand.Parameters.AddWithValue("@SessionId", FormatGuidParameter(SessionId));
			myCommand.Parameters.AddWithValue("@DateTime", DateTime ?? "");
			return ExecSqlCommand(myCommand);
		}

		/// <summary>
		/// Stores the session together with the constructor's time zone bias. An empty SessionId is
		/// stored as NULL.
		/// </summary>
		public int AddNewSession(string SessionId, ulong AgentId)
		{
			string qstr = "INSERT INTO [History_Session]([SessionId],[AgentId],[TimeZoneBias])"
				+ "VALUES("
				+ "@SessionId,"
				+ AgentId.ToString() + ","
				+ TimeZoneBias.ToString() + ")";
			SqlCommand myCommand = new SqlCommand(qstr);
			myCommand.Parameters.AddWithValue("@SessionId", FormatGuidParameter(SessionId));
			return ExecSqlCommand(myCommand);
		}

		/// <summary>
		/// Each of the three id strings becomes "{value}" or NULL through FormatGuidParameter.
		/// ApplicationId from ProntoInit links the row to this server.
		/// </summary>
		public int AddSessionEvent(RP_SESSIONEVENT_TYPE EventTypeId, string SessionId, string CallId, string InterviewId, string DateTime, ulong StateId, ulong ModeId, ulong ProjectId)
		{
			string qstr = "INSERT INTO [History_SessionEvent]([EventTypeId],[ApplicationId],[SessionId],[CallId],[InterviewId],[DateTime],[StateId],[ModeId],[ProjectId])"
				+ "VALUES("
				+ ((int)EventTypeId).ToString() + ","
				+ ApplicationId.ToString() + ","
				+ "@SessionId,"
				+ "@CallId,"
				+ "@InterviewId,"
				+ "@DateTime,"
				+ StateId.ToString() + ","
				+ ModeId.ToString() + ","
				+ ProjectId.ToString()
				+ ")";
			SqlCommand myCommand = new SqlCommand(qstr);
			myCommand.Parameters.AddWithValue("@SessionId", FormatGuidParameter(SessionId));
			myCommand.Parameters.AddWithValue("@CallId", FormatGuidParameter(CallId));
			myCommand.Parameters.AddWithValue("@InterviewId", FormatGuidParameter(InterviewId));
			myCommand.Parameters.AddWithValue("@DateTime", DateTime ?? "");
			return ExecSqlCommand(myCommand);
		}

		/// <summary>
		/// Amount is passed as a string parameter, with null replaced by an empty string, and the
		/// server converts it to the column type.
		/// </summary>
		public int AddCallCost(string CallId, string Amount)
		{
			string qstr = "INSERT INTO [History_CallCost]([CallId],[Amount])"
				+ "VALUES("
				+ "@CallId,"
				+ "@Amount)";
			SqlCommand myCommand = new SqlCommand(qstr);
			myCommand.Parameters.AddWithValue("@CallId", FormatGuidParameter(CallId));
			myCommand.Parameters.AddWithValue("@Amount", Amount ?? "");
			return ExecSqlCommand(myCommand);
		}

		/// <summary>
		/// The invariant culture keeps a dot as the decimal separator whatever the machine locale,
		/// so 12.5 is written as 12.5 and not 12,5.
		/// </summary>
		public int AddSales(string CallId, float Amount)
		{
			string qstr = "INSERT INTO [History_Sales]([CallId],[Amount])"
				+ "VALUES("
				+ "@CallId,"
				+ Amount.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
			SqlCommand myCommand = new SqlCommand(qstr);
			myCommand.Parameters.AddWithValue("@CallId", FormatGuidParameter(CallId));
			return ExecSqlCommand(myCommand);
		}

		/// <summary>
		/// Insert-or-update in one batch: the row with this Id is created if it does not exist, and
		/// otherwise its Text is replaced with Name.
		/// </summary>
		public int UpdateDirSrvObjName(ulong Id, string Name)
		{
			int Result = 0;
			string qstr =   "IF NOT EXISTS(SELECT * FROM [History_DirSrvObjName] WHERE [Id] = " + Id.ToString() + ")"
					+ "    INSERT INTO [History_DirSrvObjName]"
					+ "        ([Id],[Text])"
					+ "        VALUES(" + Id.ToString() + ",@Name)"
					+ "    ELSE"
					+ "        UPDATE [History_DirSrvObjName]" 
					+ "        SET [Text] = @Name"
					+ "        WHERE [Id] = " + Id.ToString();
			SqlCommand myCommand = new SqlCommand(qstr);
			myCommand.Parameters.AddWithValue("@Name", Name ?? "");
			Result = ExecSqlCommand(myCommand); 
			return Result;
		}

		#endregion

		#endregion

		#region Bulk insert support (not supported as COM Interface)

		#region INSERT_INTO_ROWS_STRUCT structure

		/// <summary>
		/// One id and text pair, to be inserted as a row of the table described by
		/// INSERT_INTO_TABLE_STRUCT.
		/// </summary>
		protected internal struct INSERT_INTO_ROWS_STRUCT
		{
			public int IdValue;
			public string TextValue;

			public INSERT_INTO_ROWS_STRUCT(int fIdValue, string fTextValue)
			{
				IdValue = fIdValue;
				TextValue = fTextValue;
			}
		}

		#endregion

		#region INSERT_INTO_TABLE_STRUCT structure

		/// <summary>
		/// Describes a target table by its name, id column, text column and the rows to insert into
		/// it.
		/// </summary>
		protected internal struct INSERT_INTO_TABLE_STRUCT
		{
			public string TableName;
			public string FieldIdName;
			public string FieldTextName;
			public INSERT_INTO_ROWS_STRUCT[] Rows;

			public INSERT_INTO_TABLE_STRUCT(string fTableName, string fFieldIdName, string fFieldTextName, INSERT_INTO_ROWS_STRUCT[] fRows)
			{
				TableName = fTableName;
				FieldIdName = fFieldIdName;
				FieldTextName = fFieldTextName;
				Rows = fRows;
			}
		}

		#endregion

		#endregion

	    /// <summary>
	    /// Maps each handle from ProntoInitRecordingSql to its connection string; the recording
	    /// methods look up this side.
	    /// </summary>
	    protected internal Dictionary<int, string> SqlDictionary = new Dictionary<int, string>();
	    /// <summary>
	    /// Reverse map from connection string to handle, so that registering the same string twice
	    /// returns the existing handle.
	    /// </summary>
	    protected internal Dictionary<string, int> SqlDictionaryHandle = new Dictionary<string, int>();
    }
#pragma warning restore 0618
}
