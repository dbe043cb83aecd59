/*
 * Wraps a native directory-server client library, called through DirSrvCDLL, behind one object
 * that owns a session handle and passes it to almost every call. The constructor reads a registry
 * flag. A login method then runs LoginInitialize, binds, and runs LoginFinalize, which caches the
 * root node, the primary SQL server, the session user and the working company. List queries copy
 * filter structs into unmanaged memory, read back arrays of item pointers into DataTables shaped
 * by CreateBaseTable, and free them. Edits are bracketed by StartModification and
 * StopModification. Several reads switch to DirSrvSqlProvider once SQLCnxString is set.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Torrira.Common;
using Torrira.Common.Collections;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;
using Torrira.Common.Exceptions;
using Torrira.Errors.DirectoryServer;

namespace DirectoryServer
{
	/// <summary>
	/// Per-instance state covers the session handle, root node, working company and caches. The SQL
	/// provider, the helper loader and the language table are static, so every instance in the
	/// process shares them. The performance counters are marked NonSerialized and are handed in
	/// through the public counter properties.
	/// </summary>
	[Serializable]
	[ComSourceInterfaces(typeof(IDirectoryServerClientEvents))]
	public class DirectoryServerClient : IDirectoryServerClient
	{
		#region class members
		/// <summary>
		/// Initial naming-service address, user name and password that the constructor copies into
		/// the fields. LoadRegistrySettings does not touch them, so callers set the matching
		/// properties before logging in.
		/// </summary>
		private const string NAMINGSERVICE_ADRESS = "";
		private const string SYSTEM_USERNAME = "";
		private const string SYSTEM_PASSWORD = "";

		/// <summary>
		/// Context given by the constructor. Login compares the context to it without regard to
		/// case to decide whether to add the credential suffix. LoginFinalize uses it as the user
		/// name when the session has no user item, and GetItemWithUSMId uses it to pick parent node
		/// 2.
		/// </summary>
		private const string SYSTEM_CONTEXT = "System";
		private const string DIRECTORY_SERVER = "DirectoryServer";
		/// <summary>
		/// Appended to the serverName field itself, not to a copy, by Login when the context is the
		/// system context; the leading space is part of the appended text.
		/// </summary>
		private const string USE_PING_CREDENTIAL = " UseCredential";
		/// <summary>
		/// Key under HKEY_LOCAL_MACHINE that LoadRegistrySettings opens to read the
		/// DoNotUseDirectoryServer value.
		/// </summary>
		private const string TORRIRA_REGISTRY_KEY_PATH = @"Software\Torrira";
		private const uint MAX_ERROR_STRING = 4;
		private const string SP_GETAVAILABLELANGUAGE = "sp_GetAvailableInterviewLanguages";

		/// <summary>
		/// Set from the registry. When true, LoginInitialize skips loading the helper library
		/// through chloader, but it still sets the naming address and binds.
		/// </summary>
		private bool doNotUseDirectoryServer;
        private string namingServiceAdress;
		private string serverName = "";
		private string userName = "";
		private string userLanguage = "";
		private string context = "";
		private string password = "";
		/// <summary>
		/// Shared by all instances. It answers item-type, state, alias and company reads whenever
		/// SQLCnxString is non-empty, and most of the Do* event relays clear its per-item cache
		/// before raising their events.
		/// </summary>
		public static DirectoryServerSqlProvider DirSrvSqlProvider = new DirectoryServerSqlProvider();
		/// <summary>
		/// Static, so the helper library is loaded at most once per process no matter how many
		/// clients log in; UnLoadCorba unloads it for all of them.
		/// </summary>
		private static CHLoader chloader = new CHLoader();

		/// <summary>
		/// Zero means not bound. Logout returns at once on zero, BindEvents does nothing on zero,
		/// and every native call receives this value as its last argument.
		/// </summary>
		private uint sessionHandle;
		/// <summary>
		/// Filled by LoginFinalize from DS_GetRootNode. List methods treat an item id of 0 as this
		/// node's ID, and the parameterless Get* overloads start their searches from it.
		/// </summary>
		private DirSrvCDLL.DSC_ITEM_STRUCT rootnode;
		/// <summary>
		/// Company scope for the *ForWorkingCompany lookups. It is set by LoginFinalize,
		/// SetWorkingCompanyById and SetWorkingCompanyForSelectedItem, and GetPhoneTemplates
		/// switches it briefly and then restores it.
		/// </summary>
		private DirSrvCDLL.DSC_ITEM_STRUCT workingCompany;
		/// <summary>
		/// Assigned once near the end of LoginFinalize, from workingCompany or an empty
		/// description. Later calls that change workingCompany do not assign this field again.
		/// </summary>
		public DirSrvCDLL.DSC_ITEM_STRUCT CurrentCompany;

		/// <summary>
		/// While this is null or empty, reads go to the native library. Once it holds text,
		/// GetItemType, GetItemState, GetItemPageState, GetItemPageType, GetAliasRefDesc,
		/// GetTopGroupWithKind and others answer from DirSrvSqlProvider. GetPrimarySqlServer and
		/// CreateSystemDbClient fill it only while it is null.
		/// </summary>
		private string SQLCnxString = null;
		/// <summary>
		/// Built once from GetPrimarySqlServerId and reused. It stays null while no primary server
		/// id is found, so each later call retries the lookup.
		/// </summary>
		private IVxSQLServer primarySQLserver = null;
		/// <summary>
		/// Created by BindEvents at most once per bound session; Logout sets it to null so that a
		/// later BindEvents after re-login creates a new one.
		/// </summary>
		private DirectoryServerEvents eventmanager;
		/// <summary>
		/// Caches DS_GetBaseItemId per item type under a lock. Nothing in this class removes
		/// entries, so ids cached in one session, including a 0 result, are still returned after
		/// Logout and a new Login.
		/// </summary>
		private Dictionary<uint, uint> hashBaseItemId = new Dictionary<uint, uint>();

		/// <summary>
		/// Each counter may be null. The LogPerformance* helpers test each one separately, so any
		/// subset can be supplied, and they are only touched when usePerfMonitor is true.
		/// </summary>
		[NonSerialized]
		private PerformanceCounter stdCallsDirSrvClientCnter;
		[NonSerialized]
		private PerformanceCounter stdAverageDirSrvCallCnter;
		[NonSerialized]
		private PerformanceCounter stdAverageDirSrvCallCnterBase;
		[NonSerialized]
		private PerformanceCounter listCallsDirSrvClientCnter;
		[NonSerialized]
		private PerformanceCounter listAverageDirSrvCallCnter;
		[NonSerialized]
		private PerformanceCounter listAverageDirSrvCallCnterBase;
		[NonSerialized]
		private PerformanceCounter listByCallsDirSrvClientCnter;
		[NonSerialized]
		private PerformanceCounter listByAverageDirSrvCallCnter;
		[NonSerialized]
		private PerformanceCounter listByAverageDirSrvCallCnterBase;
		[NonSerialized]
		private PerformanceCounter listByAdvCallsDirSrvClientCnter;
		[NonSerialized]
		private PerformanceCounter listByAdvAverageDirSrvCallCnter;
		[NonSerialized]
		private PerformanceCounter listByAdvAverageDirSrvCallCnterBase;
		[NonSerialized]
		private PerformanceCounter nbCnxToDirSrv;
		/// <summary>
		/// When true, each native call is bracketed by a QueryPerformanceCounter read into
		/// perfStartTime and one or more LogPerformance* calls afterwards.
		/// </summary>
		private bool usePerfMonitor = false;
		/// <summary>
		/// A single start/end pair per instance. LogPerformanceStandard sets the end value, and the
		/// list loggers reuse it, so they must run after it for the same call.
		/// </summary>
		private long perfStartTime, perfEndTime;
		/// <summary>
		/// Cached by GetSessionUser on the first call that finds a user id, and cleared only by
		/// InvalidateCurrentSessionUser.
		/// </summary>
		private VxUser sessionUser;
		/// <summary>
		/// Gates the OutputDebugString traces scattered through the class; the separate
		/// LogDirSrvClientDebug calls are not affected by it.
		/// </summary>
		private bool doDirSrvC_Debugging = false;

		/// <summary>
		/// Static cache for the Languages property: filled on the first read from any instance and
		/// then shared by all of them.
		/// </summary>
		private static DataTable m_languages = null;
		#endregion

		#region private functions
		/// <summary>
		/// Writes the current high-resolution tick count into the ref argument. Elapsed ticks are
		/// the difference between the end and start readings.
		/// </summary>
		[DllImport("Kernel32.dll")]
		public static extern void QueryPerformanceCounter(ref long ticks);

		/// <summary>
		/// Sends a string to an attached debugger, which is what the doDirSrvC_Debugging traces
		/// rely on.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern void OutputDebugString(string msg);

		public VoxDataList GetDataListFromItemID(uint baseItemID, uint itemType, uint itemKind, bool subfolders)
		{
			// Shorthand with page type 0; it goes on through the next overload with no text filter
			// and no state filter.
			return GetDataListFromItemID(baseItemID, itemType, itemKind, subfolders, 0);
		}

		public VoxDataList GetDataListFromItemID(uint baseItemID, uint itemType, uint itemKind, bool subfolders, uint pagetype)
		{
			// Adds the defaults for the two optional filters: empty text, so no text match, and
			// null, so no state filter.
			return GetDataListFromItemID(baseItemID, itemType, itemKind, subfolders, pagetype, "", null);
		}

		public VoxDataList GetDataListFromItemID(uint baseItemID, uint itemType, uint itemKind, bool subfolders, uint pagetype, string _containingText, bool? _active)
		{
			// Resolves the base id, builds a DSC_FILTER_STRUCT, copies it to unmanaged memory,
			// calls DS_GetGroupListItemDescByEx, turns each returned description into a row and
			// frees the native array. Any exception along the way makes the method return null
			// rather than an empty list, so callers that call GetDataTable on the result must
			// expect that.
			try
			{
				DirSrvCDLL.DSC_ITEM_STRUCT itemDescription = new DirSrvCDLL.DSC_ITEM_STRUCT();
				DataRow tableRow;
				uint nbObjects = 0;
				DataTable baseTable = CreateBaseTable("BaseTable");

				uint nodeId;
				// An id of 0 stands for the root node. For example, GetCompanies passes 0 for
				// ordinary users, so their search starts at rootnode.ID.
				if (baseItemID == 0)
				{
					nodeId = rootnode.ID;
				}
				else
				{
					nodeId = baseItemID;
				}

				DirSrvCDLL.DSC_FILTER_STRUCT filter = new DirSrvCDLL.DSC_FILTER_STRUCT();
				filter.ItemDescription.ProjectKind = itemKind;
				filter.ItemDescription.ProjectType = pagetype;
				filter.ItemDescription.ItemType = itemType;
				// A null _active leaves ItemState unset, so the state filter is not applied. True
				// asks for active items and false for stopped ones, so paused items cannot be
				// requested through this parameter.
				if (_active != null)
				{
					filter.ItemDescription.ItemState = (uint)(_active.Value ? DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE : DirSrvCDLL.ItemState.VXD_ITEM_STOP);
                }
				filter.ItemOption.SubFolder = Convert.ToByte(subfolders);
				// Text is filled only when it is non-empty, and the ContainingText flag tells the
				// native side whether to use it. For example, GetProjectsUsingQuestionnaire passes
				// "QuestionnaireId=42" to find projects whose pages hold that text.
				if (_containingText != null && _containingText.Length > 0)
				{
					filter.ItemOption.ContainingText = 1;
					filter.ItemOption.Text = _containingText;
				}
				else
				{
					filter.ItemOption.ContainingText = 0;
				}

	            // The filter is copied into freshly allocated unmanaged memory, so StructureToPtr
	            // is told there is no old content to release.
	            nint ptrFilter = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_FILTER_STRUCT>(filter));

				Marshal.StructureToPtr<DirSrvCDLL.DSC_FILTER_STRUCT>(filter, ptrFilter, false);

				VxLogger.Instance.LogDirSrvClientDebug(string.Format("{5,11} - DS_GetGroupListItemDescByEx ({0}, Filter Type={1},Kind={2},PageType={3},Text='{4}')",
                   nodeId, itemType, itemKind, pagetype, string.IsNullOrEmpty(_containingText) ? "" : _containingText, sessionHandle));

				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                IntPtr ptrItemDesc = DirSrvCDLL.DS_GetGroupListItemDescByEx(nodeId, ptrFilter, ref nbObjects, sessionHandle);
                if (usePerfMonitor) { LogPerformanceStandard(); LogPerformanceListBy(); }

                // The native call has already read the filter, so its unmanaged copy is released
                // right away, before the results are walked.
                Marshal.FreeHGlobal(ptrFilter);

				// Kept because ptrItemDesc moves forward in the loop, while DS_FreeArray needs the
				// start of the block and the count.
				IntPtr arrayBase = ptrItemDesc;

                // The block holds nbObjects pointers, each one pointing to a DSC_ITEM_STRUCT. Each
                // pass reads the pointer in the current slot, copies the struct it points to, and
                // steps one pointer size forward. For three items at address B in a 32-bit
                // process, the slots are read at B, B+4 and B+8.
                for (int i = 0; i < (long)nbObjects; i++)
				{
                    nint objPtrItemDesc = (nint)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));
                    itemDescription = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(objPtrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

					// advance to next item
					int Offset = ptrItemDesc.ToInt32();
					Offset += Marshal.SizeOf(ptrItemDesc);
					ptrItemDesc = new IntPtr((Int32)Offset);

					// An itemType of 0 keeps everything; otherwise any item whose type differs is
					// dropped here even if the native filter returned it. FullName takes Path
					// alone in this method, while GetGroupListItemDescBy stores Path followed by
					// Name.
					if (itemDescription.ItemType == itemType || itemType == 0)
					{
						tableRow = baseTable.NewRow();
						tableRow["ID"] = itemDescription.ID;
						tableRow["Name"] = itemDescription.Name;
						tableRow["FullName"] = itemDescription.Path;
						tableRow["NodeNotEmpty"] = itemDescription.NodeNotEmpty;
						tableRow["Status"] = itemDescription.ItemState;
						tableRow["ItemType"] = itemDescription.ItemType;
						tableRow["ParentID"] = itemDescription.ParentID;
						baseTable.Rows.Add(tableRow);
					}
				}

				// Only a non-zero result pointer is handed back to the library; with no results,
				// nothing is freed.
				if (arrayBase.ToInt32() != 0)
				{
                    DirSrvCDLL.DS_FreeArray(arrayBase, nbObjects);
				}

				return new VoxDataList(baseTable);
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		public static void UnLoadCorba()
		{
			// Unloads the helper library for the whole process. The loader's flag resets, so the
			// next LoginInitialize loads it again.
			if (chloader != null)
			{
				chloader.UnLoad();
			}
		}

        internal void DoItemPageModified(DirectoryServerClient oSender, uint id, uint kind)
		{
			// The plain Do* relays first remove the id from the SQL provider's item cache so later
			// SQL-backed reads refetch it; the Adv relays only pass the Event object on.
			// DoItemCreated is the one plain relay that does not clear the cache.
			DirSrvSqlProvider.ClearItemCache(id);

			// An event with no subscribers is null, so each relay tests it before invoking.
			if (OnItemPageModified != null)
				OnItemPageModified(oSender, id, kind);
		}

        internal void DoItemPageModifiedAdv(DirectoryServerClient oSender, Event _event)
		{
			if (OnItemPageModifiedAdv != null)
				OnItemPageModifiedAdv(oSender, _event);
		}

        internal void DoItemPageCreated(DirectoryServerClient oSender, uint id, uint kind)
		{
			DirSrvSqlProvider.ClearItemCache(id);

			if (OnItemPageCreated != null)
				OnItemPageCreated(oSender, id, kind);
		}
        internal void DoItemPageCreatedAdv(DirectoryServerClient oSender, Event _event)
		{
			if (OnItemPageCreatedAdv != null)
				OnItemPageCreatedAdv(oSender, _event);
		}

        internal void DoItemPageDeleted(DirectoryServerClient oSender, uint id, uint kind)
		{
			DirSrvSqlProvider.ClearItemCache(id);

			if (OnItemPageDeleted != null)
				OnItemPageDeleted(oSender, id, kind);
		}

        internal void DoItemPageDeletedAdv(DirectoryServerClient oSender, Event _event)
		{
			if (OnItemPageDeletedAdv != null)
				OnItemPageDeletedAdv(oSender, _event);
		}

        internal void DoItemNameModified(DirectoryServerClient oSender, uint id)
		{
			DirSrvSqlProvider.ClearItemCache(id);

			if (OnItemNameModified != null)
				OnItemNameModified(oSender, id);
		}

        internal void DoItemNameModifiedAdv(DirectoryServerClient oSender, Event _event)
		{
			if (OnItemNameModifiedAdv != null)
				OnItemNameModifiedAdv(oSender, _event);
		}

        internal void DoItemDeleted(DirectoryServerClient oSender, uint id, uint itemkind)
		{
			// Both the short event, with the id only, and the Ex event, which adds the item kind,
			// are raised, in that order, after the cache entry is dropped.
			DirSrvSqlProvider.ClearItemCache(id);

			if (OnItemDeleted != null)
				OnItemDeleted(oSender, id);

			if (OnItemDeletedEx != null)
				OnItemDeletedEx(oSender, id, itemkind);
		}

        internal void DoItemDeletedAdv(DirectoryServerClient oSender, Event _event)
		{
			if (OnItemDeletedAdv != null)
				OnItemDeletedAdv(oSender, _event);
		}

        internal void DoItemCreated(DirectoryServerClient oSender, uint id)
		{
			if (OnItemCreated != null)
				OnItemCreated(oSender, id);
		}

        internal void DoItemCreatedAdv(DirectoryServerClient oSender, Event _event)
		{
			if (OnItemCreatedAdv != null)
				OnItemCreatedAdv(oSender, _event);
		}

        internal void DoItemMoved(DirectoryServerClient oSender, uint id)
		{
			DirSrvSqlProvider.ClearItemCache(id);

			if (OnItemMoved != null)
				OnItemMoved(oSender, id);
		}

        internal void DoItemMovedAdv(DirectoryServerClient oSender, Event _event)
		{
			if (OnItemMovedAdv != null)
				OnItemMovedAdv(oSender, _event);
		}

        internal void DoItemStateChanged(DirectoryServerClient oSender, uint id, DirSrvCDLL.ItemState state)
		{
			DirSrvSqlProvider.ClearItemCache(id);

			if (OnItemStateChanged != null)
				OnItemStateChanged(oSender, id, state);
		}

        internal void DoItemStateChangedAdv(DirectoryServerClient oSender, Event _event, DirSrvCDLL.ItemState _state)
		{			
			if (OnItemStateChangedAdv != null)
				OnItemStateChangedAdv(oSender, _event, _state);
		}

        internal void DoServerStateChanged(bool Active)
		{
			// The sender passed to subscribers is always this client, unlike the other relays,
			// which pass the oSender they receive.
			if (OnServerStateChanged != null)
				OnServerStateChanged(this, Active);
		}

        internal void DoItemMessageAdv(DirectoryServerClient oSender, Event _event)
		{
			// The && stops at the subscriber test, so the native rights check runs only when
			// someone listens. The event is forwarded only if the session user holds READ, or ALL,
			// on the event's object.
			if (OnItemMessageAdv != null && UserHasRightForObject(_event.ObjectId, "READ"))
				OnItemMessageAdv(oSender, _event);
		}

        internal void DoItemServiceAdv(DirectoryServerClient oSender, Event _event)
		{
			if (OnItemServiceAdv != null)
				OnItemServiceAdv(oSender, _event);
		}

		/* Create Column */
		protected DataColumn FillColumn(string ColumnName, bool AutoIncrement, int Seed, int Step, System.Type MyDataType, int MaxLength, bool AllowNull)
		{
			// Seed and step are applied only to auto-increment columns, and MaxLength only to
			// string columns; callers pass 0 for the arguments that do not apply.
			DataColumn DataCol1 = new DataColumn(ColumnName);
			DataCol1.AutoIncrement = AutoIncrement;

			if (AutoIncrement)
			{
				DataCol1.AutoIncrementSeed = Seed;
				DataCol1.AutoIncrementStep = Step;
			}

			DataCol1.Unique = false;
			DataCol1.DataType = MyDataType;

			if (MyDataType == typeof(string))
			{
				DataCol1.MaxLength = MaxLength;
			}

			DataCol1.AllowDBNull = AllowNull;

			return DataCol1;
		}

		public DataTable CreateBaseTable(string TableName)
		{
			// Every list method in this class fills this nine-column shape, and the methods that
			// merge results use ImportRow between tables of the same shape. ID is a non-null uint.
			// Name and FullName hold strings of up to 512 characters. NodeNotEmpty is bool, Status
			// is Int32, ItemType and ParentID are uint, and PageState and ServersId are Int32.
			DataTable DataTable = new DataTable(TableName);

			// No primary key is set here. GetAgents and GetUserLists add one on ID, because
			// Rows.Contains in the table-filling helpers needs it.
			DataColumn DataCol = FillColumn("ID", false, 0, 0, typeof(uint), 0, false);
			DataTable.Columns.Add(DataCol);

			DataCol = FillColumn("Name", false, 0, 0, typeof(string), 512, true);
			DataTable.Columns.Add(DataCol);

			DataCol = FillColumn("FullName", false, 0, 0, typeof(string), 512, true);
			DataTable.Columns.Add(DataCol);

			DataCol = FillColumn("NodeNotEmpty", false, 0, 0, typeof(bool), 0, true);
			DataTable.Columns.Add(DataCol);

			DataCol = FillColumn("Status", false, 0, 0, typeof(Int32), 0, true);
			DataTable.Columns.Add(DataCol);

			DataCol = FillColumn("ItemType", false, 0, 0, typeof(uint), 0, true);
			DataTable.Columns.Add(DataCol);

			DataCol = FillColumn("ParentID", false, 0, 0, typeof(uint), 0, true);
			DataTable.Columns.Add(DataCol);

			/* Create a column for the page state */
			DataCol = FillColumn("PageState", false, 0, 0, typeof(Int32), 0, true);
			DataTable.Columns.Add(DataCol);

            DataCol = FillColumn("ServersId", false, 0, 0, typeof(Int32), 0, true);
            DataTable.Columns.Add(DataCol);

			return DataTable;
		}

		protected DataTable CreateGroupTable()
		{
			// A base table under the name "Group", with no extra columns.
			DataTable GroupTable = CreateBaseTable("Group");
			return GroupTable;
		}

		protected DataTable CreateUserTable()
		{
			// Adds four nullable string columns to the base shape: Initials up to 4 characters,
			// FirstName up to 10, LastName up to 20 and Title up to 20.
			DataTable UserTable = CreateBaseTable("User");
			DataColumn DataCol = new DataColumn();

			DataCol.AutoIncrement = false;
			DataCol.ColumnName = "Initials";
			DataCol.DataType = System.Type.GetType("System.String");
			DataCol.MaxLength = 4;
			DataCol.Unique = false;

			UserTable.Columns.Add(DataCol);

			DataCol = new DataColumn();
			DataCol.AutoIncrement = false;
			DataCol.ColumnName = "FirstName";
			DataCol.DataType = System.Type.GetType("System.String");
			DataCol.MaxLength = 10;
			DataCol.Unique = false;

			UserTable.Columns.Add(DataCol);

			DataCol = new DataColumn();
			DataCol.AutoIncrement = false;
			DataCol.ColumnName = "LastName";
			DataCol.DataType = System.Type.GetType("System.String");
			DataCol.MaxLength = 20;
			DataCol.Unique = false;

			UserTable.Columns.Add(DataCol);

			DataCol = new DataColumn();
			DataCol.AutoIncrement = false;
			DataCol.ColumnName = "Title";
			DataCol.DataType = System.Type.GetType("System.String");
			DataCol.MaxLength = 20;
			DataCol.Unique = false;

			UserTable.Columns.Add(DataCol);

			return UserTable;
		}

		private unsafe void LoginInitialize()
		{
			// Runs before every bind: it loads the helper library (once per process, unless the
			// registry disables it), drops any session this instance still holds, and passes the
			// naming address to the library. The trace is closed in the finally block even when a
			// step throws.
			var trace = VxLogger.Instance.StartTrace(typeof(DirectoryServerClient), "LoginInitialize");
			trace.Add("Login initialize");
			try
			{
				if (!doNotUseDirectoryServer)
				{
					chloader.Load(namingServiceAdress);
					trace.Add("chloader.Load(namingServiceAdress), namingserviceaddress=" + namingServiceAdress + ", sessionHandle=" + sessionHandle.ToString());
					if (doDirSrvC_Debugging)
					{
						OutputDebugString(String.Format("ZenroZa.LoginInitialize: After calling chloader.Load: sessionHandle = {0}\n", sessionHandle));
					}
				}

				// A second login on the same instance first unbinds the old session. Logout also
				// drops the event manager, so BindEvents must be called again after the new bind.
				if (sessionHandle > 0)
				{
					Logout();
				}

				trace.Add("Attempt to log debug");
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("DS_SetNamingServiceAddress ({0})", namingServiceAdress));
				trace.Add("Finish to log debug");

				trace.Add("usePerfMonitor=" + usePerfMonitor.ToString());
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                // The address is sent on every login, even when the helper library was loaded
                // earlier with a different address.
                DirSrvCDLL.DS_SetNamingServiceAddress(namingServiceAdress, 0, null);
				trace.Add("DirSrvCDLL.DS_SetNamingServiceAddress");
                if (doDirSrvC_Debugging)
				{
					OutputDebugString("ZenroZa.LoginInitialize: After calling DS_SetNamingServiceAddress\n");
				}
				if (usePerfMonitor) { LogPerformanceStandard(); }
			}
			finally
			{
				trace.End();
			}
		}

		private void LoginFinalize(uint Timeout)
		{
			// Runs only after a successful bind. It turns on auto-rebind, optionally sets the
			// restore-guid timeout, reads the root node, primes the primary SQL server, and then
			// sets the user name, language, working company and CurrentCompany from the session
			// user.
			int result = 0;

			VxLogger.Instance.LogDirSrvClientDebug(String.Format("DS_SetAutoRebind"));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            DirSrvCDLL.DS_SetAutoRebind(1, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }

			// uint.MaxValue is the sentinel the timeout-less overloads pass, meaning leave the
			// timeout alone. Any non-zero result is only logged inside SetTimeoutRestoreGuid and
			// does not stop the login.
			if (Timeout != uint.MaxValue)
			{
				result = SetTimeoutRestoreGuid(Timeout);
			}

			VxLogger.Instance.LogDirSrvClientDebug(String.Format("DS_GetRootNode"));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            nint ptrRoot = DirSrvCDLL.DS_GetRootNode(sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
            // The root node is read before GetPrimarySqlServer fills SQLCnxString, so everything
            // up to this point still talks to the native library directly.
            rootnode = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(ptrRoot, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));
			if (doDirSrvC_Debugging)
			{
				OutputDebugString("ZenroZa.LoginFinalize: After retrieving root node\n");
			}

            // Called mainly for its side effect: once a primary server exists, SQLCnxString is
            // filled, and from then on several reads (item type, state, aliases, top groups) go
            // through DirSrvSqlProvider.
            IVxSQLServer sqlSvr = GetPrimarySqlServer();
			if (doDirSrvC_Debugging)
			{
				OutputDebugString("ZenroZa.LoginFinalize: After calling GetPrimarySqlServer()\n");
			}

            IVxUser dsUser = GetSessionUser();
			if (doDirSrvC_Debugging)
			{
				OutputDebugString("ZenroZa.LoginFinalize: After calling GetSessionUser()\n");
			}
			// GetSessionUser returns null when DS_GetUserId gives 0, meaning the session has no
			// user item; that case goes to the else branch below.
			if (dsUser != null)
			{
                userLanguage = dsUser.Language;
				userName = dsUser.UserName;

                // Sets workingCompany to the user's parent company, or to the first company the
                // library reports when the user has none.
                SetWorkingCompanyForSelectedItem(dsUser.ID);

				uint id = 0;
				// With no company, id stays 0. Otherwise id becomes the company's top group of
				// kind 11001, and the context is renamed to the company name.
				if (workingCompany.ID == 0)
				{
					id = 0;
				}
				else
				{
					id = this.GetTopGroupWithKindForWorkingCompany(11001);
					context = workingCompany.Name;
				}

				// id is unsigned, so this means id is 0. For example, if the user's company exists
				// but has no group of kind 11001, workingCompany is replaced by the first row that
				// GetCompanies returns, if there is one.
				if (id <= 0)
				{
					IVoxDataList listCompanies = GetCompanies();
					if (listCompanies != null && listCompanies.RowCount() > 0)
					{
						workingCompany = GetItemDesc(listCompanies.GetRowUIntValue(0, "ID"));
					}
				}

				CurrentCompany = workingCompany;
			}
			else
			{
				// Without a session user, the system context name becomes the user name only if
				// none was set. CurrentCompany gets an empty description, while workingCompany
				// keeps whatever it held.
				if (string.IsNullOrEmpty(userName))
				{
					userName = SYSTEM_CONTEXT;
				}

				CurrentCompany = new DirSrvCDLL.DSC_ITEM_STRUCT();
			}

			if (doDirSrvC_Debugging)
			{
				OutputDebugString("ZenroZa.LoginFinalize: Done\n");
			}
		}

		// Get items inside baseItemID inside a recordset
		protected unsafe void GetItemsInTable(uint baseItemID, DataTable table)
		{
			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.GetItemsInTable: baseItemID = {0}\n", baseItemID));
			}
			// Lists the children of one node with DS_GetGroupListItemDescEx, which takes no
			// filter, and appends a row per item to the caller's table. Unlike
			// GetDataListFromItemID, nothing is filtered out and FullName is left unset; an id of
			// 0 again means the root node.
			DirSrvCDLL.DSC_ITEM_STRUCT itemDescription = new DirSrvCDLL.DSC_ITEM_STRUCT();
			DataRow tableRow;
			uint nbObjects = 0;

			uint nodeId;
			if (baseItemID == 0)
			{
				nodeId = rootnode.ID;
			}
			else
			{
				nodeId = baseItemID;
			}

			VxLogger.Instance.LogDirSrvClientDebug(string.Format("{0,11} - DS_GetGroupListItemDescEx ({1})", sessionHandle, nodeId));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.GetItemsInTable: calling DS_GetGroupListItemDescEx with RootItemID = {0}\n", nodeId));
			}
			// The result uses the same layout as the filtered query: a block of pointers, each to
			// one item description, walked one pointer size at a time.
			IntPtr ptrItemDesc = DirSrvCDLL.DS_GetGroupListItemDescEx(nodeId, ref nbObjects, sessionHandle);
			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.GetItemsInTable: after calling DS_GetGroupListItemDescEx({0}: found {1} items)\n", nodeId, nbObjects));
			}
			if (usePerfMonitor) { LogPerformanceStandard(); LogPerformanceList(); }

			IntPtr arrayBase = ptrItemDesc;

			for (int i = 0; i < (long)nbObjects; i++)
			{
                nint objPtrItemDesc = (nint)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));

                itemDescription = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(objPtrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

				// advance to next item
				int Offset = ptrItemDesc.ToInt32();
				Offset += Marshal.SizeOf(ptrItemDesc);
				ptrItemDesc = new IntPtr((Int32)Offset);

				if (doDirSrvC_Debugging)
				{
					OutputDebugString(String.Format("ZenroZa.GetItemsInTable: Row[{0}]: ID = {1}, Name = {2}\n", i, itemDescription.ID, itemDescription.Name));
				}

				tableRow = table.NewRow();
				tableRow["ID"] = itemDescription.ID;
				tableRow["Name"] = itemDescription.Name;
				tableRow["NodeNotEmpty"] = itemDescription.NodeNotEmpty;
				tableRow["Status"] = itemDescription.ItemState;
				tableRow["ItemType"] = itemDescription.ItemType;
				tableRow["ParentID"] = itemDescription.ParentID;
				table.Rows.Add(tableRow);
			}

			// The block is freed only when the call returned one; a failed or empty query returns
			// no pointer here.
			if (arrayBase.ToInt32() != 0)
			{
				DirSrvCDLL.DS_FreeArray(arrayBase, nbObjects);
			}
		}

		// Get the name of the item
		public string GetItemName(uint id)
		{
			DirSrvCDLL.DSC_ITEM_STRUCT itemStruct;
			// For an id the library does not know, GetItemDesc returns a description with only ID
			// filled, so the name returned is not a real item name.
			itemStruct = GetItemDesc(id);
			return itemStruct.Name;
		}

		// Get the parent of the item
		public uint GetItemParentId(uint id)
		{
			// An unknown id gives a ParentID of 0, which DeleteItem treats as "parent unknown" and
			// refuses to delete.
			DirSrvCDLL.DSC_ITEM_STRUCT itemStruct = GetItemDesc(id);
			return itemStruct.ParentID;
		}

		// Get the item referenced by the alias
		public uint GetUserAlias(uint aliasid)
		{
			// Returns the ID of the item the alias points to. In native mode a failed lookup gives
			// back the alias id itself, because GetAliasRefDesc puts the requested id into the
			// empty description.
			DirSrvCDLL.DSC_ITEM_STRUCT itemStruct = GetAliasRefDesc(aliasid);
			return itemStruct.ID;
		}

		public string GetUserNameAlias(uint aliasid)
		{
			DirSrvCDLL.DSC_ITEM_STRUCT itemStruct = GetAliasRefDesc(aliasid);
			return itemStruct.Name;
		}
		// Get The Item Designation Structure
		protected unsafe DirSrvCDLL.DSC_ITEM_STRUCT GetItemDesc(uint id)
		{
			// Copies the native description and then releases it with DS_FreeMemory, so the copy
			// must happen before the free. A null result yields a new description whose only
			// filled field is the requested ID.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetItemDescriptionEx ({1})", sessionHandle, id));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            IntPtr ptrItemDesc = DirSrvCDLL.DS_GetItemDescriptionEx(id, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }

            DirSrvCDLL.DSC_ITEM_STRUCT itemDescriptionStruct = new DirSrvCDLL.DSC_ITEM_STRUCT();
			if (ptrItemDesc.ToPointer() == null)
			{
				itemDescriptionStruct.ID = id;
			}
			else
			{
                itemDescriptionStruct = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(ptrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));
			}
			OutputDebugString("Freeing the description");
            DirSrvCDLL.DS_FreeMemory(ptrItemDesc.ToPointer());
            return itemDescriptionStruct;
		}

        #region List table
        protected void GetAgentsInTable(uint projectId, DataTable table)
        {            
            // Collects every user a project reaches. Aliases are swapped for the items they point
            // to, gangs and subgangs are walked recursively into the same table, and each user is
            // added once. The target table needs a primary key on ID, as GetAgents sets, because
            // Rows.Contains is used to skip duplicates.
            DataTable usersTable = CreateBaseTable("Users");
            
			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.GetAgentsInTable: calling GetItemsInTable with projectId = {0}\n", projectId));
			}

            this.GetItemsInTable(projectId, usersTable);

            foreach(DataRow row in usersTable.Rows)
            {
                uint id = (uint)row["ID"];
                // Costs one type lookup per child, going to the native library or to the SQL
                // provider depending on SQLCnxString.
                uint itemtype = GetItemType(id);
                // The row's ID is rewritten to the referenced item, and the referenced type drives
                // the switch below, so an alias to a gang is walked like the gang itself. For
                // example, project P with alias A pointing to user U and gang G holding alias B
                // also pointing to U adds U once.
                if(itemtype == VxItemType.TYPE_ALIAS)
                {
                    //Get the user's ID from the alias
                    DirSrvCDLL.DSC_ITEM_STRUCT aliasRefStruct = GetAliasRefDesc(id);                    
                    id = aliasRefStruct.ID;
                    row["ID"] = id;
                    itemtype = (uint)aliasRefStruct.ItemType;
                }

                // Children of any other type, including plain groups and user lists, are ignored.
                switch (itemtype)
                {
                    case VxItemType.TYPE_GANG://Gang
                        GetAgentsInTable(id, table);                        
                        break;
                    case VxItemType.TYPE_SUBGANG://Subgang
                        GetAgentsInTable(id, table);
                        break;
                    case VxItemType.TYPE_USER://User
						// A user reached a second time through another gang or alias is skipped,
						// so the caller sees each user once.
						if (!table.Rows.Contains(id))
						{
							table.ImportRow(row);
						}
                        break;
                }
            }
        }

        //Project -> Agent itemId = Alias Id; return this alias id
        //Project -> UserList -> Agent itemId = alias Id; return UserListAlias Id
        protected List<uint> ResolveAliasIdForItems(uint projectId, List<uint> _itemIds)
        {
            // Looks only at direct children of the project and does not recurse into gangs. For
            // each alias whose target is in _itemIds, it returns the alias id, not the target id,
            // which is what RemoveAgentsFromProject then deletes.
            List<uint> ret = new List<uint>();

            DataTable usersTable = CreateBaseTable("Users");

            if (doDirSrvC_Debugging)
            {
                OutputDebugString(String.Format("ZenroZa.ResolveAliasIdForItems: calling GetItemsInTable with projectId = {0}\n", projectId));
            }

            this.GetItemsInTable(projectId, usersTable);

            foreach (DataRow row in usersTable.Rows)
            {
                uint id = (uint)row["ID"];
                uint itemtype = GetItemType(id);
                if (itemtype == VxItemType.TYPE_ALIAS)
                {
                    //Get the user's ID from the alias
                    DirSrvCDLL.DSC_ITEM_STRUCT aliasRefStruct = GetAliasRefDesc(id);

                    if (_itemIds.Contains(aliasRefStruct.ID))
                    {
                        ret.Add(id);
                    }
                }
            }

            return ret;
        }

        public List<uint> GetProjectAliasesReferences(uint projectId)
        {
            // Returns the target id of every alias directly under the project. Two aliases
            // pointing to the same item give that id twice, and children that are not aliases are
            // skipped.
            List<uint> ret = new List<uint>();
            DataTable usersTable = CreateBaseTable("Alias");

            if (doDirSrvC_Debugging)
            {
                OutputDebugString(String.Format("ZenroZa.GetProjectAliasesReferences: calling GetItemsInTable with projectId = {0}\n", projectId));
            }

            this.GetItemsInTable(projectId, usersTable);

            foreach (DataRow row in usersTable.Rows)
            {
                uint id = (uint)row["ID"];
                uint itemtype = GetItemType(id);
                if (itemtype == VxItemType.TYPE_ALIAS)
                {
                    //Get the user's ID from the alias
                    DirSrvCDLL.DSC_ITEM_STRUCT aliasRefStruct = GetAliasRefDesc(id);                    
                    ret.Add(aliasRefStruct.ID);
                }
            }

            return ret;
        }

        protected void GetUserListInTable(uint projectId, DataTable table)
        {
            // Same alias resolution as GetAgentsInTable but without recursion: only user lists
            // that are direct children, or that are reached through a direct alias, are imported.
            // Duplicates are skipped through the primary key, which the caller must set on ID.
            DataTable tmpTable = CreateBaseTable("UserLists");

			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.GetUserListInTable: calling GetItemsInTable with projectId = {0}\n", projectId));
			}

            this.GetItemsInTable(projectId, tmpTable);

            foreach (DataRow row in tmpTable.Rows)
            {
                uint id = (uint)row["ID"];
                uint itemtype = GetItemType(id);

                if (itemtype == VxItemType.TYPE_ALIAS)
                {
                    //Get the user's ID from the alias
                    DirSrvCDLL.DSC_ITEM_STRUCT aliasRefStruct = GetAliasRefDesc(id);
                    id = aliasRefStruct.ID;
                    row["ID"] = id;
                    itemtype = (uint)aliasRefStruct.ItemType;
                }

                if (itemtype == VxItemType.TYPE_USERLIST && !table.Rows.Contains(id))
                {
                    table.ImportRow(row);
                }
            }
        }
        #endregion
		#endregion

        #region private properties
		public string UserLanguage
		{
			// Empty until LoginFinalize copies the session user's language; it stays empty for
			// sessions without a user item.
			get { return userLanguage; }
		}

		public string SqlConnectionString
		{
			get
			{
				// Reads return null until GetPrimarySqlServer, CreateSystemDbClient or this setter
				// fills the field.
				return SQLCnxString;
			}
			set
			{
				// The value is trimmed, so a null value throws. A value that trims to "" sends
				// reads back to the native library, because the routing checks use IsNullOrEmpty,
				// while the lazy fillers only act on null and so leave "" alone.
				SQLCnxString = value.Trim();
			}
		}
		#endregion

		#region public members

		#region ctor dtor
		/// <summary>
		/// Constructor
		/// </summary>
		public DirectoryServerClient()
		{
			// Only defaults and the registry flag are set here; no native call happens until a
			// login method runs.
			namingServiceAdress = NAMINGSERVICE_ADRESS;
			userName = SYSTEM_USERNAME;
			password = SYSTEM_PASSWORD;
			context = SYSTEM_CONTEXT;
			serverName = DIRECTORY_SERVER;
			LoadRegistrySettings();
		}

		~DirectoryServerClient()
		{
            // Unbinds a session that is still open when the object is collected; Logout returns at
            // once when the handle is already 0.
            Logout();
		}

		bool LoadRegistrySettings()
		{
			// Returns true only when the key exists and its value was read. A missing key leaves
			// the flag as it was. A missing value reads as 0, meaning use the directory server,
			// and a value that is not an integer makes the cast throw, which sets the flag to
			// false and logs the error. The constructor does not use the return value.
			bool bRegFound = false;
			RegistryKey OurKey = null;

			try
			{
				OurKey = Registry.LocalMachine.OpenSubKey(TORRIRA_REGISTRY_KEY_PATH);
				if (OurKey != null)
				{
					// GetValue returns the supplied 0 when the value is absent; the unboxing cast
					// throws for a string value, and the catch below handles that.
					int _IntValue = (int)(Int32)OurKey.GetValue("DoNotUseDirectoryServer", 0);
					if (doDirSrvC_Debugging)
					{
						OutputDebugString(String.Format("ZenroZa.LoadRegistrySettings: _IntValue = {0}\n", _IntValue));
					}

					doNotUseDirectoryServer = (_IntValue == 0) ? false : true;
					bRegFound = true;
				}
			}
			catch (Exception ex)
			{
				doNotUseDirectoryServer = false;
				VxLogger.Instance.LogError(ex);

				if (doDirSrvC_Debugging)
				{
					OutputDebugString(String.Format("ZenroZa.LoadRegistrySettings: exception(src: {0}, msg: {1})\n", ex.Source, ex.Message));
				}
			}
			finally
			{
				// The key is closed in the finally block so the registry handle is released
				// whether or not the read threw.
				if (OurKey != null)
				{
					OurKey.Close();
					OurKey = null;
				}
			}

			return bRegFound;
		}
		#endregion


		/// <summary>
		/// Create a connection string for a project 
		/// </summary>
		/// <returns></returns>
		public string GetProjectConnectionString(int _projectId)
		{
            // The project id is opened as an interviewer-field item twice: once cast to the class
            // to reach its SQL server, and once through the interface to read its ID.
            VxInterviewerField project = (VxInterviewerField)GetInterviewerField((uint)_projectId);
            IVxSQLServer sqlSvr2 = project.SQLServer;
            IVxInterviewerField interViewerField = this.GetInterviewerField(Convert.ToUInt32(_projectId));
			uint InterviewerProjectId = interViewerField == null ? 0 : interViewerField.ID;
			// Builds the connection string as host, an optional "\instance", user id, password,
			// and a catalog named with a fixed prefix plus the interviewer id. For example, host
			// db1, instance SQL2 and id 57 give Data source=db1\SQL2 and a catalog ending in _57.
			string _connectionStr = "Persist Security Info=True;Connect Timeout=120;Data source=" + sqlSvr2.HostName;
			if (!string.IsNullOrEmpty(sqlSvr2.NamedInstance))
			{
				_connectionStr += @"\" + sqlSvr2.NamedInstance;
			}
            _connectionStr += ";user id=" + sqlSvr2.UserName + ";password=" + sqlSvr2.Password + ";initial catalog=Torrira_Project_" + InterviewerProjectId;

			if (doDirSrvC_Debugging)
			{
				// The debug copy replaces ";password=<value>;" with three asterisks; the returned
				// string keeps the real password.
				OutputDebugString(String.Format("ZenroZa.GetProjectConnectionString: _connectionStr = {0}\n", _connectionStr.Replace(";password=" + sqlSvr2.Password + ";", ";password=***;")));
			}

            return _connectionStr;
		}

		public uint GetInterviewerProjectId(int projectId)
		{
			// Reads the InterviewerProjectId field on page kind 12000 and returns 0 when the field
			// is absent.
			return GetLongItemPageField((uint)projectId, 12000, "InterviewerProjectId", 0);
		}
		#endregion
		#region performance counters

		private void LogPerformanceStandard()
		{
            // Reads the end tick, counts one call, and adds the elapsed ticks to the average
            // counter while its base counter is advanced by one. Each counter is skipped if it is
            // null.
            QueryPerformanceCounter(ref perfEndTime);
			if (stdCallsDirSrvClientCnter != null)
			{
				stdCallsDirSrvClientCnter.Increment();
			}
			if (stdAverageDirSrvCallCnter != null)
			{
				stdAverageDirSrvCallCnter.IncrementBy(perfEndTime - perfStartTime);
			}
			if (stdAverageDirSrvCallCnterBase != null)
			{
				stdAverageDirSrvCallCnterBase.Increment();
			}
		}

		private void LogPerformanceList()
		{
			// Uses the perfEndTime that LogPerformanceStandard just recorded, so it must come
			// after that call; every caller in this class orders them that way.
			if (listCallsDirSrvClientCnter != null)
			{
				listCallsDirSrvClientCnter.Increment();
			}
			if (listAverageDirSrvCallCnter != null)
			{
				listAverageDirSrvCallCnter.IncrementBy(perfEndTime - perfStartTime);
			}
			if (listAverageDirSrvCallCnterBase != null)
			{
				listAverageDirSrvCallCnterBase.Increment();
			}
		}

		private void LogPerformanceListBy()
		{
			// Adds the last timed call to the ListBy counters; like the other list loggers it
			// depends on perfEndTime being set first.
			if (listByCallsDirSrvClientCnter != null)
			{
				listByCallsDirSrvClientCnter.Increment();
			}
			if (listByAverageDirSrvCallCnter != null)
			{
				listByAverageDirSrvCallCnter.IncrementBy(perfEndTime - perfStartTime);
			}
			if (listByAverageDirSrvCallCnterBase != null)
			{
				listByAverageDirSrvCallCnterBase.Increment();
			}
		}

		private void LogPerformanceListByAdvanced()
		{
			// Same pattern for the advanced-filter queries, which call it right after
			// LogPerformanceStandard.
			if (listByAdvCallsDirSrvClientCnter != null)
			{
				listByAdvCallsDirSrvClientCnter.Increment();
			}
			if (listByAdvAverageDirSrvCallCnter != null)
			{
				listByAdvAverageDirSrvCallCnter.IncrementBy(perfEndTime - perfStartTime);
			}
			if (listByAdvAverageDirSrvCallCnterBase != null)
			{
				listByAdvAverageDirSrvCallCnterBase.Increment();
			}
		}

		#endregion

		#region public members

		public int LoginSessionManager(string ServerName, string SessionGuidHandle, uint ServerId)
		{
			// Without a timeout, uint.MaxValue tells LoginFinalize to leave the restore timeout
			// alone.
			return LoginSessionManager(ServerName, SessionGuidHandle, ServerId, uint.MaxValue);
		}

		public int LoginSessionManager(string ServerName, string SessionGuidHandle, uint ServerId, uint Timeout)
		{
			// Binds as a session manager using a session guid and server id. It returns the native
			// code on failure after unbinding any partial handle, and returns 0 once LoginFinalize
			// completes. Any exception, including one from LoginFinalize, is rethrown as
			// DSConnectionException with the stack text.
			int result = 0;

			try
			{
				LoginInitialize();
				if (context == null ||
					context == "")
				{
					// An empty context is set to lowercase "system", which is only a default for
					// this instance; this path does not append the credential suffix.
					context = "system";
				}

				VxLogger.Instance.LogDirSrvClientDebug(String.Format("DS_BindSessionManager ('{0}',{1},{2})", serverName, SessionGuidHandle, ServerId));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                result = DirSrvCDLL.DS_BindSessionManager(serverName, SessionGuidHandle, ServerId, ref sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
				if (result != 0)
				{
					// if bind failed, invalidate the current sessionhandle
					if (sessionHandle != 0)
					{
						Logout();
					}

					return result;
				}

				// Initialize the remainder of the class.
				LoginFinalize(Timeout);
			}
			catch (Exception e)
			{
				throw new DSConnectionException("DS_BindSessionManager - Unable to bind to directory server.\n" + ExceptionTracer.GetStackTrace(e));
			}
			return 0;
		}

		public int LoginRestoreManager(string ServerName, string RestoreGuidHandle)
		{
			// Timeout-less form; uint.MaxValue leaves the restore timeout unchanged in
			// LoginFinalize.
			return LoginRestoreManager(ServerName, RestoreGuidHandle, uint.MaxValue);
		}

		public int LoginRestoreManager(string ServerName, string RestoreGuidHandle, uint Timeout)
		{
			// Restores an earlier session from its restore guid, such as one obtained from
			// GetRestoreGuid. Result 20 is accepted like 0: the session is finalized and the
			// method returns 0.
			int result = 0;

			try
			{
				LoginInitialize();
				if (context == null ||
					context == "")
				{
					context = "system";
				}

				VxLogger.Instance.LogDirSrvClientDebug(String.Format("DS_RestoreSession ('{0}',{1})", ServerName, RestoreGuidHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                result = DirSrvCDLL.DS_RestoreSession(ServerName, RestoreGuidHandle, ref sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }

				// Any other non-zero code unbinds whatever handle the call left and is returned to
				// the caller.
				if (result != 0 && result != 20)
				{
					// if bind failed, invalidate the current sessionhandle
					if (sessionHandle != 0)
					{
						Logout();
					}

					return result;
				}

				// Initialize the remainder of the class.
				LoginFinalize(Timeout);
			}
			catch (Exception e)
			{
				throw new DSConnectionException("DS_RestoreSession - Unable to bind to directory server.\n" + ExceptionTracer.GetStackTrace(e));
			}
			return 0;
		}

		/// <summary>
		/// Login to the directory server
		/// </summary>
		/// <returns></returns>
		public int Login()
		{
			// Logs in with the stored credentials and leaves the restore timeout unchanged.
			return Login(uint.MaxValue);
		}

		public int ChangePassword(string newPsw)
		{
            // Returns the native code as is; the password field of this object is not updated.
            int result = DirSrvCDLL.DS_SetNewPassword(newPsw, sessionHandle);
			return result;
		}

		public int SetTimeoutRestoreGuid(uint Timeout)
		{
            // A non-zero result is logged with the session handle and returned; callers decide
            // whether to act on it.
            int result = DirSrvCDLL.DS_SetTimeoutRestoreGuid(Timeout, sessionHandle);


			if (result != 0)
			{
				VxLogger.Instance.LogError(String.Format("[VxDirSrvCX.SetTimeoutRestoreGuid] DirSrvCDLL.DS_SetTimeoutRestoreGuid Result:{0}, SessionHandle={1}", result, sessionHandle));
			}
            return result;
		}

		/// <summary>
		/// Login to the directory server
		/// </summary>
		/// <returns></returns>
		public int Login(uint Timeout)
		{
			// Binds with the stored server name, user, context and password. It returns 0 after a
			// full login, returns VXE_SECURITY_SESSION_NOT_AVAILABLE without running
			// LoginFinalize, and returns any other non-zero code after unbinding. Exceptions are
			// logged and rethrown as DSConnectionException.
			VxLogger.Instance.LogDirSrvClientDebug("[VxDirSrvCX.Login]  Start");

			int result;

			try
			{
				LoginInitialize();
				if (context == null ||
					context == "")
				{
					context = "system";
				}
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
				// The empty-context default "system" also matches here, since the comparison
				// ignores case. For example, with server name DirectoryServer and no context, the
				// bind uses "DirectoryServer UseCredential".
				if (context.Equals(SYSTEM_CONTEXT, StringComparison.CurrentCultureIgnoreCase))
				{
					serverName += USE_PING_CREDENTIAL;
				}
				VxLogger.Instance.LogDirSrvClientDebug(string.Format("[VxDirSrvCX.Login] Calling DirSrvCDLL.DS_BindMultiUser Context:{0}, UserName:{1}, NamingServerAdress={2}"
					, context
					, UserName
					, NamingServiceAdress
					));
				result = DirSrvCDLL.DS_BindMultiUser(serverName, userName, context, password, ref sessionHandle);

				VxLogger.Instance.LogDirSrvClientDebug(string.Format("[VxDirSrvCX.Login] DirSrvCDLL.DS_BindMultiUser Result:{0} Using ServerName={1}, UserName={2}, Context={3}, Password={4}, NamingServerAdress={5}, SessionHandle={6}"
					, result
					, serverName
					, userName
					, context
					, "***"
					, NamingServiceAdress
					, sessionHandle
					));

				// The open-connection counter goes up only when a handle was actually issued,
				// matching the decrement in Logout.
				if (usePerfMonitor) { LogPerformanceStandard(); if (sessionHandle != 0 && nbCnxToDirSrv != null) { nbCnxToDirSrv.Increment(); } }

				// Only positive codes are logged as errors here; a negative non-zero code still
				// fails the check below without this log line.
				if (result > 0)
				{
					VxLogger.Instance.LogError(string.Format("[VxDirSrvCX.Login] ERROR LOGIN: DirSrvCDLL.DS_BindMultiUser Result:{0} Using ServerName={1}, UserName={2}, Context={3}, Password={4}, NamingServerAdress={5}"
					, result
					, serverName
					, userName
					, context
					, "***"
					, NamingServiceAdress
					));
				}
				

				// SESSION_NOT_AVAILABLE is let through with the handle kept. Because the next test
				// skips LoginFinalize for it, the root node, working company and session user are
				// not loaded on that path.
				if (result != 0 && result != (int)DirSrvCDLL.VXE_DIRECTORY_RESULT_CODE.VXE_SECURITY_SESSION_NOT_AVAILABLE) //(Restore version only)
				{
                    if (sessionHandle != 0)
                    {
                        Logout();
                    }

                    return result;
                }

				if (result != (int)DirSrvCDLL.VXE_DIRECTORY_RESULT_CODE.VXE_SECURITY_SESSION_NOT_AVAILABLE)
				{
                    LoginFinalize(Timeout);
                    if (doDirSrvC_Debugging)
                    {
                        OutputDebugString("[VxDirSrvCX.Login]   After calling LoginFinalize()\n");
                    }

                    VxLogger.Instance.LogMessage(string.Format("[VxDirSrvCX.Login] Successfuly Logged in UserName={1} Context={0} "
                            , context
                            , UserName
                            ));

                }
			}
			catch (Exception ex)
			{
				// Logged before being wrapped, so the original message also appears in the error
				// log.
				VxLogger.Instance.LogError("[VxDirSrvCX.Login] Exception Error " + ex.Message, ex);
				throw new DSConnectionException("[VxDirSrvCX.Login] Unable to bind to directory server.\n" + ex.Message + "\n" + ExceptionTracer.GetStackTrace(ex));
			}

            // Only reached with 0 or the SESSION_NOT_AVAILABLE code; every other code has already
            // been returned above.
            return result;
		}

		public void Logout()
		{
			// Already Unbind ?
			if (sessionHandle == 0)
				return;
			// If DS_Unbind throws, the handle is not reset and the exception is rethrown as
			// DSConnectionException.
			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_Unbind", sessionHandle));

				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                DirSrvCDLL.DS_Unbind(sessionHandle);

				if (usePerfMonitor) { LogPerformanceStandard(); if (nbCnxToDirSrv != null) { nbCnxToDirSrv.Decrement(); } }				

				// Clearing the handle makes further Logout calls no-ops, and dropping the event
				// manager lets BindEvents create a fresh one after the next login.
				sessionHandle = 0;
				eventmanager = null;

				VxLogger.Instance.LogMessage(string.Format("{0}/{1} logged out", Context, UserName));
			}
			catch (Exception e)
			{
				throw new DSConnectionException("unable to unbind from directory server\n" + ExceptionTracer.GetStackTrace(e));
			}
		}

		public void BindEvents(bool bRegisterEvent)
		{
			// Works only on a bound session with no event manager yet; called before login or a
			// second time, it does nothing and reports nothing. This overload always passes the
			// full mask.
			if (sessionHandle != 0 && eventmanager == null)
			{
                eventmanager = new DirectoryServerEvents(this, sessionHandle, bRegisterEvent, uint.MaxValue);
			}
		}

		public void BindEvents()
		{
			// uint.MaxValue as the mask selects every event type, and this path always registers.
			BindEvents(uint.MaxValue);
		}

		public void BindEvents(uint eventMask)
		{
			// Like the bool overload, but the caller picks the event mask and registration is
			// always on.
			if (sessionHandle != 0 && eventmanager == null)
			{
                eventmanager = new DirectoryServerEvents(this, sessionHandle, true, eventMask);
			}
		}

		/* Directory services functions */
		public bool CheckServerActive()
		{
            // Asks the library whether the server answers for this session; IsSessionValid adds a
            // base-item lookup on top of this.
            bool serverActive = DirSrvCDLL.DS_CheckServerActive(sessionHandle);
			return serverActive;
		}

		/// <summary>
		/// retrieve the guid for the current session
		/// </summary>
		public string GetSessionGuid()
		{
			// Returns a managed copy of the guid string, or null when the library returns no
			// pointer.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetSessionGUIDHandle", sessionHandle));

			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.Login: sessionHandle = {0}\n", sessionHandle));
			}

			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            nint ptrSessionGuid = DirSrvCDLL.DS_GetSessionGUIDHandle(sessionHandle);			
			if (usePerfMonitor) { LogPerformanceStandard(); }
			return Marshal.PtrToStringAnsi(ptrSessionGuid);
		}

		public string GetRestoreGuid()
		{
			// The guid returned here is what LoginRestoreManager accepts to reopen the session
			// later.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - GetRestoreGuid", sessionHandle));
			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.Login: sessionHandle = {0}\n", sessionHandle));
			}

			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            nint ptrRestoreGuidHandle = DirSrvCDLL.DS_GetRestoreGUIDHandle(sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
			return Marshal.PtrToStringAnsi(ptrRestoreGuidHandle);
		}

		public int SetSessionVariable(string SessionGUIDptr, string VariableName, string VariableValue)
		{
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{3,11} - DS_SetSessionVariable ('{0}','{1}','{2}')", SessionGUIDptr, VariableName, VariableValue, sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            // Returns the native result code; no exception is thrown on failure.
            int ret = DirSrvCDLL.DS_SetSessionVariable(SessionGUIDptr, VariableName, VariableValue, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
			return ret;
		}

		// return a string value
		public unsafe string GetSessionVariable(string SessionGUIDptr, string VariableName)
		{
			// Copies the value to a managed string and then frees the native buffer; a missing
			// variable gives null and nothing to free.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{2,11} - DS_GetSessionVariable ('{0}','{1}')", SessionGUIDptr, VariableName, sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            IntPtr ptrVariableValue = DirSrvCDLL.DS_GetSessionVariable(SessionGUIDptr, VariableName, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }

			string variant = Marshal.PtrToStringAnsi(ptrVariableValue);

			if (ptrVariableValue.ToInt32() != 0)
			{
                DirSrvCDLL.DS_FreeMemory(ptrVariableValue.ToPointer());
			}
			return variant;
		}

		// return the names of the session variables
		public ISortedListEx GetSessionVariables(string SessionGUIDptr)
		{
			// The result is a block of nbObjects string pointers. Each name becomes a key with a
			// null value, and the block is released in the finally block even if reading one entry
			// throws.
			SortedListEx variableNames = new SortedListEx();
			uint nbObjects = 0;

			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetSessionVariables ('{1}')", sessionHandle, SessionGUIDptr));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            IntPtr ptrListNames = DirSrvCDLL.DS_GetSessionVariables(SessionGUIDptr, ref nbObjects, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }

			try
			{
				IntPtr arrayBase = ptrListNames;

                for (int i = 0; i < (long)nbObjects; i++)
				{
                    nint objPtrListNames = (nint)Marshal.PtrToStructure(arrayBase, typeof(IntPtr));

                    variableNames.Add(Marshal.PtrToStringAnsi(objPtrListNames), null);

					// advance to next item
					int Offset = arrayBase.ToInt32();
					Offset += Marshal.SizeOf(arrayBase);
					arrayBase = new IntPtr((Int32)Offset);
				}
			}
			finally
			{
                DirSrvCDLL.DS_FreeItemPageFieldList(ptrListNames, nbObjects);
			}

			return variableNames;
		}

		public unsafe string GetActiveSessions(ISortedListEx Variables)
		{
			// Each key is copied into its own unmanaged ANSI string, and the array of pointers is
			// handed to the library. For two keys, two buffers are allocated here and released in
			// the loop at the end.
			uint nbNames = (uint)Variables.Count;
			IntPtr[] sessionNames = new IntPtr[nbNames];

			for (int i = 0; i < (long)nbNames; i++)
			{
				sessionNames[i] = Marshal.StringToHGlobalAnsi((string)Variables.GetKey(i));
			}

			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetActiveSessions", sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            IntPtr ptrActiveSessions = DirSrvCDLL.DS_GetActiveSessions(sessionNames, nbNames, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }

			// The result string is copied before its buffer is freed; a null result gives null.
			string variant = Marshal.PtrToStringAnsi(ptrActiveSessions);

			if (ptrActiveSessions.ToInt32() != 0)
			{
                DirSrvCDLL.DS_FreeMemory(ptrActiveSessions.ToPointer());
			}

			for (int i = 0; i < (long)nbNames; i++)
			{
				Marshal.FreeHGlobal(sessionNames[i]);
			}

			return variant;
		}

		#region pronto
		public uint RootNodeId
		{
			get
			{
				// Zero until a login has run LoginFinalize.
				return rootnode.ID;
			}
		}

		public ProntoSystemInfo GetProntoSystemInfo(int iProntoNo)
		{
			// Maps the server number to an item id by name, loads that server, and reads the page
			// properties of its first page kind. The dialer type, agent authentication (default 1,
			// so true) and telephony provider type are copied. Any exception is logged, and the
			// info object with its initial values is returned.
			ProntoSystemInfo info = new();

			try
			{            
				uint nProntoId =  GetProntoIdFromNo(iProntoNo);
                IVxServer ProntoIn = GetServerById(nProntoId);
				ISortedListEx inout = ProntoIn.GetPageProperties(ProntoIn.GetKind(0));

                // The null-conditional comparison is false for a null list, so the info keeps its
                // initial values when the server has no properties.
                if (inout?.Count > 0)
				{
					info.m_szDialerType = inout["System.DialerType", ""];
					info.m_bAgentAuthentication = inout["System.AgentAuthentication", 1] == 1;
					info.m_providerType = inout["TelephonyProvider.ProviderType", ""];
				}
			}
			catch(Exception ex)
			{
                VxLogger.Instance.LogError("GetProntoSystemInfo> unable to get pronto server setting on id " + iProntoNo + " ." +
					"  error " + ex.Message);
			}

            return info;
		}
		#endregion

		#region get list of items

		/// <summary>
		/// Retrieves a recordset of the groups inside the company
		/// </summary>
		/// <returns></returns>
		public IVoxDataList GetGroups()
		{
			// Starts from the root node and includes subfolders, so this covers every group in the
			// tree.
			return GetGroups(rootnode.ID);
		}

		/// <summary>
		/// Retrieves a recordset of the groups inside the groupID
		/// </summary>
		/// <param name="groupID"></param>
		/// <returns></returns>
		public IVoxDataList GetGroups(uint groupID)
		{
			if (doDirSrvC_Debugging)
			{
				// Groups of any kind below groupID, subfolders included.
				OutputDebugString(String.Format("ZenroZa.GetGroups: groupID = {0}\n", groupID));
			}

			return GetDataListFromItemID(groupID, VxItemType.TYPE_GROUP
				, (uint)DSItemType.None
				, true);
		}

        public IVoxDataList GetGroups(uint groupID, bool subfolders)
        {
            // Same query with the caller choosing whether to descend into subfolders.
            return GetDataListFromItemID(groupID, VxItemType.TYPE_GROUP
                , (uint)DSItemType.None
                , subfolders);
        }

        public IVoxDataList GetGroups(uint groupID, uint groupKind, bool subfolders)
        {
            // Adds a page-kind filter, so only groups carrying that kind are returned.
            return GetDataListFromItemID(groupID, VxItemType.TYPE_GROUP
                , groupKind
                , subfolders);
        }

		/// <summary>
		/// Retrieves the projects in the company
		/// </summary>
		/// <returns></returns>
		public IVoxDataList GetProjects()
		{
			// Projects in this class are TYPE_GROUPACTION items, which is also the type the
			// CreateProject methods create.
			return GetProjects(rootnode.ID);
		}

		/// <summary>
		/// Retrieve the projects in the group
		/// </summary>
		/// <param name="groupID"></param>
		/// <returns></returns>
		public IVoxDataList GetProjects(uint groupID)
		{
			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.GetProjects: groupID = {0}\n", groupID));
			}

			// Every project below groupID, whatever its state.
			return GetDataListFromItemID(groupID, VxItemType.TYPE_GROUPACTION
				, (uint)DSItemType.None
				, true);
		}

		/// <summary>
		/// Retrieve active projects in the group
		/// </summary>
		/// <param name="groupID"></param>
		/// <returns></returns>
		public IVoxDataList GetActiveProjects(uint groupID)
		{
			// The final true turns on the state filter for active items; stopped or paused
			// projects are left out.
			return GetDataListFromItemID(groupID, VxItemType.TYPE_GROUPACTION
				, (uint)DSItemType.None
				, true
				, 0
				, ""
				, true);
		}

		public unsafe uint GetCompany(string _compagnyName)
		{
			// Finds a company by exact name through DS_GetCompanyDescEx. With no match the empty
			// description gives an ID of 0.
			uint id = 0;

			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetCompanyDescEx ({1})", sessionHandle, _compagnyName));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            IntPtr ptrItemDesc = DirSrvCDLL.DS_GetCompanyDescEx(_compagnyName, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }

			DirSrvCDLL.DSC_ITEM_STRUCT itemDescriptionStruct;
			if (ptrItemDesc.ToPointer() != null)
			{
                itemDescriptionStruct = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(ptrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));
			}
			else
			{
				itemDescriptionStruct = new DirSrvCDLL.DSC_ITEM_STRUCT();
			}
			id = itemDescriptionStruct.ID;

			OutputDebugString("Freeing the description");
            DirSrvCDLL.DS_FreeMemory(ptrItemDesc.ToPointer());

			return id;
		}

		public string GetCompagnyName(int _id)
		{
			// Returns the name of any item id; it does not check that the item is a company.
			DirSrvCDLL.DSC_ITEM_STRUCT dsItemDesc = GetItemDesc((uint)_id);
			return dsItemDesc.Name;
		}

		public IVoxDataList GetCompanies()
		{
			// Super administrators list the application items directly under item 1, and others
			// list those directly under the root node (passed as 0). Subfolders are off in both
			// cases, and each call makes a fresh native rights query.
			if (IsUserSuperAdministrator)
			{
                return GetDataListFromItemID(1, VxItemType.TYPE_APPLICATION_ITEM, (uint)DSItemType.None, false);
			}

            return GetDataListFromItemID(0, VxItemType.TYPE_APPLICATION_ITEM, (uint)DSItemType.None, false);
		}

		public IVoxDataList GetQuestionnaires(uint groupID)
		{
			// Questionnaire items below groupID, subfolders included.
			return GetDataListFromItemID(groupID, VxItemType.TYPE_QUESTIONNAIRE, (uint)DSItemType.None, true);
		}

        public IVoxDataList GetQuestionnaires(uint groupID, bool subfolders)
        {
            return GetDataListFromItemID(groupID, VxItemType.TYPE_QUESTIONNAIRE, (uint)DSItemType.None, subfolders);
        }

        public uint GetPhoneTeplatesFolderId()
		{
            // Two lookups: the phone template folder of the working company, then the template
            // list folder inside it. Any exception, for example when no working company can be
            // found, gives 0.
            uint folderId = 0;
			try
			{
                uint id = GetTopGroupWithKindForWorkingCompany((uint)WindowsTabletTemplatesFolderSettings.DSPageKind.PhoneTemplateFolder);
                folderId = GetTopGroupWithKind(id, (uint)WindowsTabletTemplatesFolderSettings.DSPageKind.PhoneTemplateListFolder);
			}
			catch
			{
				folderId = 0;
			}

            return folderId;
		}

		public IVoxDataList GetPhoneTemplates(uint _contextId)
		{
			// The working company is switched to _contextId just for this listing and then set
			// back to the saved id.
			uint currentWorkingCompanyId = workingCompany.ID;

			SetWorkingCompanyById(_contextId);

			// Lists type-17 items from the template folder with subfolders included, so templates
			// that CreatePhoneTemplate puts in the list sub-folder are found.
			IVoxDataList dataList = GetDataListFromItemID(GetTopGroupWithKindForWorkingCompany((uint)WindowsTabletTemplatesFolderSettings.DSPageKind.PhoneTemplateFolder)
                , 17
                , (uint)DSItemType.None
                , true);

			SetWorkingCompanyById(currentWorkingCompanyId);

			return dataList;
		}

		public uint CreatePhoneTemplate(string _name)
		{
			// New templates go into the list sub-folder of the working company's template folder,
			// as type 17 with the WindowsPhoneTemplate kind; CreateItem throws if creation fails.
			uint parentId = GetTopGroupWithKindForWorkingCompany((uint)WindowsTabletTemplatesFolderSettings.DSPageKind.PhoneTemplateFolder);
			uint subFolderId = GetTopGroupWithKind(parentId, (uint)WindowsTabletTemplatesFolderSettings.DSPageKind.PhoneTemplateListFolder);
			return CreateItem(subFolderId, 17, (uint)DSItemType.WindowsPhoneTemplate, 0, _name);
		} 

		/// <summary>
		/// Retrieve all users
		/// </summary>
		/// <returns></returns>
		public IVoxDataList GetAllAgents()
		{
			// Every user item under the root node, including those in subfolders.
			return GetDataListFromItemID(rootnode.ID, VxItemType.TYPE_USER, (uint)DSItemType.None, true);
		}

		/// <summary>
		/// Retrieve all categories belonging to a project
		/// </summary>
		/// <param name="projectID"></param>
		/// <returns></returns>
		public IVoxDataList GetCategories(uint projectID)
		{
			// Category items anywhere under the project.
			return GetDataListFromItemID(projectID, VxItemType.TYPE_CATEGORY, (uint)DSItemType.None, true);
		}

		public IVxCategory GetCategory(uint categoryID)
		{
			// Unlike most Get* wrappers here, this one has no try block, so an exception from the
			// constructor reaches the caller.
			return new VxCategory(this, categoryID);
		}

		/// <summary>
		/// Retrieves all user groups
		/// </summary>
		/// <returns></returns>
		public IVoxDataList GetUserGroups()
		{
			return GetUserGroups(rootnode.ID);
		}

		/// <summary>
		/// Retrieves all the user groups from the base groupID
		/// </summary>
		/// <param name="groupID"></param>
		/// <returns></returns>
		public IVoxDataList GetUserGroups(uint groupID)
		{
			// User-group items below groupID, subfolders included.
			return GetDataListFromItemID(groupID, VxItemType.TYPE_USERGROUP, (uint)DSItemType.None, true);
		}

		/// <summary>
		/// Retrieves all users
		/// </summary>
		/// <returns></returns>
		public IVoxDataList GetUsers()
		{
			return GetUsers(rootnode.ID);
		}

		/// <summary>
		/// Retrieves all the users based on the groupId
		/// </summary>
		/// <param name="groupID"></param>
		/// <returns></returns>
		public IVoxDataList GetUsers(uint groupID)
		{
			// Users below groupID; aliases pointing to users are not expanded here.
			return GetDataListFromItemID(groupID, VxItemType.TYPE_USER, (uint)DSItemType.None, true);
		}

		/// <summary>
		/// Retrieves all user aliases
		/// </summary>
		/// <returns></returns>
		public IVoxDataList GetUsersAlias()
		{
			return GetUsersAlias(rootnode.ID);
		}

		/// <summary>
		/// Retrieves all user aliases based on the groupId
		/// </summary>
		/// <param name="groupID"></param>
		/// <returns></returns>
		public IVoxDataList GetUsersAlias(uint groupID)
		{
			// Alias items themselves, not the items they point to.
			return GetDataListFromItemID(groupID, VxItemType.TYPE_ALIAS, (uint)DSItemType.None, true);
		}

		/// <summary>
		/// Retrieves all workstation groups
		/// </summary>
		/// <returns></returns>
		public IVoxDataList GetWorkstationGroups()
		{
			return GetWorkstationGroups(rootnode.ID);
		}

		/// <summary>
		/// Retrieves all the workstation groups based on groupId
		/// </summary>
		/// <param name="groupID"></param>
		/// <returns></returns>
		public IVoxDataList GetWorkstationGroups(uint groupID)
		{
			// Workstation-list items below groupID, subfolders included.
			return GetDataListFromItemID(groupID, VxItemType.TYPE_WORKSTATIONLIST, (uint)DSItemType.None, true);
		}

		/// <summary>
		/// Retrieves all the workstations in the system
		/// </summary>
		/// <returns></returns>
		public IVoxDataList GetWorkstations()
		{
			return GetWorkstations(rootnode.ID, true);
		}

		/// <summary>
		/// Retrieves all the workstations from the groupID provided
		/// </summary>
		/// <param name="groupID"></param>
		/// <returns></returns>
		public IVoxDataList GetWorkstations(uint groupID, bool subFolders = true)
		{
			// Workstation-type items. Server items created by CreateSQLServer and CreateServerItem
			// share this type and are told apart by page kind.
			return GetDataListFromItemID(groupID, VxItemType.TYPE_WORKSTATION, (uint)DSItemType.None, subFolders);
		}

		public IVxReport GetReport(uint id)
		{
			try
			{
				// Returns null when construction throws, so callers cannot tell a missing report
				// from another failure.
				return new VxReport(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		#endregion

		#region create
		public IVxReport CreateReport(uint parentid, string name)
		{
			// Created with page kind and page type 0. CreateItem throws on failure, so no report
			// object is built for a failed create.
			uint reportId = CreateItem(parentid
				, VxItemType.TYPE_REPORT
                , 0
				, 0
				, name);
			return new VxReport(this, reportId);
		}

		public IVxGroup CreateGroup(uint parentid, string name)
		{
			// A group with no page kind; the overload below sets one.
			uint groupId = CreateItem(parentid
				, VxItemType.TYPE_GROUP
				, 0
				, 0
				, name);
			return new VxGroup(this, groupId);
		}

		public IVxGroup CreateGroup(uint parentid, string name, uint pagekind)
		{
			// The page kind is passed with page type 0.
			uint groupId = CreateItem(parentid
				, VxItemType.TYPE_GROUP
				, pagekind
				, 0
				, name);
			return new VxGroup(this, groupId);
		}

		/// <summary>
		/// Creates a project
		/// </summary>
		/// <param name="name">Name of the project</param>
		/// <param name="parentId">Id of the node the project resides</param>
		/// <param name="pageKind">The initial pageKind for this project</param>
		/// <param name="pageType">The type of the page</param>
		/// <param name="newProjectId">Contains the new project id after the function is executed</param>
		/// <returns>Returns the result of the last page creation</returns>
		public uint CreateProject(string name, uint parentId, uint[] pageKind, uint[] pageType, ref uint newProjectId)
		{
			uint loopResult;
			uint result = 0;
			// The item is created before the modification begins, so a later failure leaves the
			// project item in place without the requested pages.
			newProjectId = CreateItem(parentId
				, VxItemType.TYPE_GROUPACTION
				, 0
				, 0
				, name);

			try
			{
				// The new project is locked for page creation. pageType is indexed like pageKind,
				// so it must be at least as long or the loop throws.
				loopResult = StartModification(newProjectId);
				if (loopResult != 0)
				{
					throw new DSItemModificationException("Unable to create project. ID:" + newProjectId.ToString() + "  \r\n" + GetErrorDescription(loopResult));
				}

				// Pages are created in array order, and the result of the last page is what the
				// method returns.
				for (int i = 0; i < pageKind.Length; i++)
				{
					VxLogger.Instance.LogDirSrvClientDebug(String.Format("{3,11} - DS_CreateItemPage ({0},{1},{2})", newProjectId, pageKind[i], pageType[i], sessionHandle));
					if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                    result = DirSrvCDLL.DS_CreateItemPage(newProjectId, pageKind[i], pageType[i], sessionHandle);
					if (usePerfMonitor) { LogPerformanceStandard(); }

					// an already existing page is not an error
                    if (result != 0 && result != 1009)
                    {
                        StopModification(newProjectId);
                        return result;
                    }
				}
			}
			finally
			{
				StopModification(newProjectId);
			}

			return result;
		}

		public uint CreateProject(uint[] pagekind, uint[] pagetype, bool createinterv, bool OnInterviewerCreationFnc, string name, uint parentid, uint sqlserverid, uint newprojectid)
		{
			int i = 0;
			uint result = 0;
			uint resstartmodif = 0;
			uint id = 0;

			try
			{
                // The item is created with the first kind and type pair, and a failure is rethrown
                // as a plain Exception carrying the stack text.
                id = this.CreateItem(parentid, VxItemType.TYPE_GROUPACTION, pagekind[0], pagetype[0], name);
			}
			catch (Exception ex)
			{
				throw new Exception("DirectoryServerClient - CreateProject: Cannot create the project." + ExceptionTracer.GetStackTrace(ex));
			}

			resstartmodif = this.StartModification(id);
			try
			{
				if (resstartmodif != 0)
				{
					throw new DSItemModificationException("Unable to create project. ID:" + id.ToString() + "  \r\n" + GetErrorDescription(resstartmodif));
				}

				for (i = 0; i < pagekind.Length; i++)
				{
                    // The interviewer page is skipped unless createinterv is set. Kind 1004 with
                    // type 1 is also skipped in that case. The SqlServerId field is written only
                    // after an interviewer page is created.
                    if (pagekind[i] == VxPageData.INTERVIEWER_PROJECT_PAGE_KIND)
					{
						if (!createinterv)
						{
							continue;
						}
						if (OnInterviewerCreationFnc)
						{
							CreateNewInterviewerField(id);
						}
					}
					else if (pagekind[i] == 1004 && !createinterv && pagetype[i] == 1)
					{
						continue;
					}

					VxLogger.Instance.LogDirSrvClientDebug(String.Format("{3,11} - DS_CreateItemPage ({0},{1},{2})", id, pagekind[i], pagetype[i], sessionHandle));
					if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                    result = DirSrvCDLL.DS_CreateItemPage(id, pagekind[i], pagetype[i], sessionHandle);
					if (usePerfMonitor) { LogPerformanceStandard(); }
					if (result == 0)
					{
						StopModification(id);
						return result;
					}

					/* Create and set the SqlServerId */
                    if (pagekind[i] == VxPageData.INTERVIEWER_PROJECT_PAGE_KIND)
					{
						VxLogger.Instance.LogDirSrvClientDebug(String.Format("{3,11} - DS_SetULongItemPageField ({0},{1},'SqlServerId',{2})", result, VxPageData.INTERVIEWER_PROJECT_PAGE_KIND, sqlserverid, sessionHandle));
						if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                        DirSrvCDLL.DS_SetULongItemPageField(result, VxPageData.INTERVIEWER_PROJECT_PAGE_KIND, "SqlServerId", sqlserverid, sessionHandle);
						if (usePerfMonitor) { LogPerformanceStandard(); }
					}
				}
			}
			finally
			{
				StopModification(id);
			}

			return result;
		}

		/// <summary>
		/// Create a project inside Corba to work with again CAPI Laptop
		/// </summary>
		/// <param name="sqlserverid"></param>
		/// <param name="parentid"></param>
		/// <param name="nextid"></param>
		/// <returns></returns>
		public uint CreateProjectCAPI(uint parentid, uint sqlserverid, uint nextid)
		{
            // Two pages: the general page with the laptop type and the interviewer page. Since
            // createinterv is false, the interviewer page is skipped and SqlServerId is never
            // written on this path. A nextid of 7 names the project CAPILaptop7.
            uint[] pagekind = new uint[] { VxPageData.GENERAL_PROJECT_PAGE_KIND, VxPageData.INTERVIEWER_PROJECT_PAGE_KIND };
            uint[] pagetype = new uint[] { VxPageData.CAPI_LAPTOP_PROJECT_PAGE, VxPageData.INTERVIEWER_SIDE_SERVER_ONLY };
            return CreateProject(pagekind
				, pagetype
				, false
				, true
				, "CAPILaptop" + nextid.ToString()
				, parentid
				, sqlserverid
                , 0);
		}

        public uint CreateUser(uint parentid, string username)
		{
			// A user item with no page kind; CreateItem returns its new id or throws.
			return CreateItem(parentid
				, VxItemType.TYPE_USER
				, 0
				, 0
				, username);
		}

		public uint CreateUserList(uint parentid, string username)
		{
			// A user-list item, the type GetUserListInTable imports.
			return CreateItem(parentid
				, VxItemType.TYPE_USERLIST
				, 0
				, 0
				, username);
		}

		public uint CreateWorkstation(uint parentid
			, string stationName)
		{
			// A single-page workstation item with the Workstation kind.
			return CreateItem(parentid
				, VxItemType.TYPE_WORKSTATION
				, (uint)DSItemType.Workstation
				, (uint)DSTypePage.VXD_SINGLE_TYPE_PAGE
				, stationName);
		}

		public uint CreateWorkstationList(uint parentid
			, string stationListName)
		{
			// A workstation list with the BatchPagePoint kind and a multi-type page.
			return CreateItem(parentid
				, VxItemType.TYPE_WORKSTATIONLIST
				, (uint)DSItemType.BatchPagePoint
				, (uint)DSTypePage.VXD_MULTI_TYPE_PAGE
				, stationListName);
		}

		public uint CreateQuestionnaire(uint parentid, string questname)
		{
			// Created with the Questionnaire kind and page type 0.
			return CreateItem(parentid
				, VxItemType.TYPE_QUESTIONNAIRE
				, (uint)DSItemType.Questionnaire
				, 0
				, questname);
		}

		public uint CreateSQLServer(uint parentid
			, string sqlname)
		{
			// SQL servers are created as workstation-type items with the SqlServer kind and a
			// single page; GetSqlServers, however, finds them by name.
			return CreateItem(parentid
				, VxItemType.TYPE_WORKSTATION
				, (uint)DSItemType.SqlServer
				, (uint)DSTypePage.VXD_SINGLE_TYPE_PAGE
				, sqlname);
		}

		public void CreateNewInterviewerField(uint projectid)
		{
		}

		public void UpdateInterviewFieldsSQLObjects()
		{
			return;
		}

		public IVoxDataList GetItems(uint baseItemID)
		{
			// Direct children of baseItemID (0 means root) with no filtering; FullName stays
			// empty.
			DataTable allItems = CreateBaseTable("Items");

			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.GetItems: calling GetItemsInTable with baseItemID = {0}\n", baseItemID));
			}

			GetItemsInTable(baseItemID, allItems);

			return new VoxDataList(allItems);
		}

		public IVoxDataList GetIntWebServersList()
		{
			DataTable dataTable = CreateBaseTable("IntWebServers");

			// The table is new, so both checks always add the columns; they only guard against the
			// base shape gaining them.
			if(dataTable.Columns["IntWebURL"] == null)
			{
				dataTable.Columns.Add("IntWebURL", typeof(System.String));
			}
			if (dataTable.Columns["SrvNo"] == null)
			{
				dataTable.Columns.Add("SrvNo", typeof(System.String));
			}
			// Servers live directly under the base item for TYPE_GROUP, which is also where
			// CreateServerItem puts them.
			uint itemBase = GetBaseItemId(VxItemType.TYPE_GROUP);
			IVoxDataList srvDataList = GetItems(itemBase);
            string search = "IntWebServer";
            for (int i = 0; i < srvDataList.RowCount(); i++)
			{
				string Name = srvDataList.GetRowStringValue(i, "Name");
                string testname =Name;
				// Keeps names that contain the word, matched case-sensitively anywhere in the
				// name.
				if (testname.IndexOf(search, 0, testname.Length) != -1)
				{
                    // Drops as many leading characters as the search word has and then trims
                    // leading zeros, so "IntWebServer03" gives server number "3".
                    testname = testname.Substring(search.Length).TrimStart("0".ToCharArray());
					DataRow newrow = dataTable.NewRow();
					newrow["ID"] = srvDataList.GetRowUIntValue(i, "ID");
					newrow["SrvNo"] = testname;
					newrow["Name"] = Name;
                    IVxServer Srv = GetServerByName(Name);
					// The server is looked up again by name to read the Domain field from its
					// internet server page.
					newrow["IntWebURL"] = Srv.GetPagePropertyValue(VxPageData.INTERNET_SERVER_PAGE, "Domain", "");
					dataTable.Rows.Add(newrow);
				}
			}

			return new VoxDataList(dataTable);
		}

		// return the active projects of an agent
		public IVoxDataList GetAgentActiveProjects(uint UserID, uint kind, uint type)
		{
            // Same as GetAgentProjects, restricted to active projects.
            return GetAgentProjects(UserID, kind, type, (uint)DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE);
		}

		public IVoxDataList GetAgentProjects(uint UserID, uint kind, uint type, uint state)
		{
			// Searches the whole tree from the root for projects that hold an alias to UserID (the
			// ContainingAliasId filter), with the given kind, page type and state. Nested finally
			// blocks free the native array and then the filter, even when reading a row throws.
			DataTable table = CreateBaseTable("BaseTable");

			DirSrvCDLL.DSC_FILTER_STRUCT filter = new DirSrvCDLL.DSC_FILTER_STRUCT();

			uint nbObjects = 0;

			filter.ItemOption.SubFolder = 1;
			filter.ItemOption.ContainingText = 0;            
            filter.ItemOption.ContainingAliasId = UserID;
            filter.ItemDescription.ItemType = VxItemType.TYPE_GROUPACTION;
            filter.ItemDescription.ItemState = state;
            filter.ItemDescription.ProjectKind = kind;
			filter.ItemDescription.ProjectType = type;

			nint ptrFilter = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_FILTER_STRUCT>(filter));
			Marshal.StructureToPtr<DirSrvCDLL.DSC_FILTER_STRUCT>(filter, ptrFilter, false);

			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(string.Format("{4,11} - DS_GetGroupListItemDescByEx ({0}, Filter Type {1}, Kind {2}, PageType {3})", this.rootnode.ID, VxItemType.TYPE_GROUPACTION, kind, type, sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
				IntPtr ptrItemDesc = DirSrvCDLL.DS_GetGroupListItemDescByEx(this.rootnode.ID, ptrFilter, ref nbObjects, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); LogPerformanceListBy(); }

				IntPtr arrayBase = ptrItemDesc;
				try
				{
                    for (int i = 0; i < (long)nbObjects; i++)
					{
                        // Same pointer-block layout as the other queries. No type check follows,
                        // because the native filter already restricts the type.
                        nint objPtrItemDesc = (nint)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));

                        DirSrvCDLL.DSC_ITEM_STRUCT itemDescription = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(objPtrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

						// advance to next item
						int Offset = ptrItemDesc.ToInt32();
						Offset += Marshal.SizeOf(ptrItemDesc);
						ptrItemDesc = new IntPtr((Int32)Offset);

						DataRow projectRow = table.NewRow();
						projectRow["ID"] = itemDescription.ID;
						projectRow["Name"] = itemDescription.Name;
						projectRow["NodeNotEmpty"] = itemDescription.NodeNotEmpty;
						projectRow["Status"] = itemDescription.ItemState;
						projectRow["ItemType"] = itemDescription.ItemType;
						projectRow["ParentID"] = itemDescription.ParentID;
						table.Rows.Add(projectRow);
					}
				}
				finally
				{
					if (arrayBase.ToInt32() != 0)
					{
						DirSrvCDLL.DS_FreeArray(arrayBase, nbObjects);
					}
				}
			}
			finally
			{
				Marshal.FreeHGlobal(ptrFilter);
			}

			return new VoxDataList(table);
		}

        public IVoxDataList GetObjectsAdvanced(uint id, uint[] typeList, ItemKind[] kinds,
			uint[] statelist, string name, string containingText, bool includeSubFolders)
        {
            // Builds the advanced filter, whose lists are themselves unmanaged arrays: 32-bit type
            // codes, page-kind elements each with its own page-type array, and 32-bit states.
            // After the query and the row copy, the finally block frees every buffer. All array
            // arguments must be non-null.
            DataTable table = CreateBaseTable("BaseTable");

            DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT filter = new DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT();
            // Managed staging copies of the kind elements. Each one gets its page-type pointer
            // before being copied into the unmanaged kind block.
            DirSrvCDLL.DSC_KIND_ELEMENT[] dirsrvkinds = new DirSrvCDLL.DSC_KIND_ELEMENT[kinds.Length];
            uint nbObjects = 0;

			if (includeSubFolders)
			{
                filter.ItemOption.SubFolder = 1;
			}
			else
			{
                filter.ItemOption.SubFolder = 0;
			}

			if (!string.IsNullOrEmpty(containingText))
			{
                filter.ItemOption.Text = containingText;
                filter.ItemOption.ContainingText = 1;
			}
			else
			{
                filter.ItemOption.ContainingText = 0;
			}

			if (!string.IsNullOrEmpty(name))
			{
				filter.ItemDescription.Name = name;
			}            
			filter.ItemOption.ContainingAliasId = 0;
            filter.ItemDescription.IdCount = 0;
            filter.ItemDescription.ParentIdCount = 0;

            if (typeList.Length > 0)
            {
                // Four bytes per type code. For example, types {3, 8} take 8 bytes with 3 at
                // offset 0 and 8 at offset 4.
                filter.ItemDescription.ItemTypeList = Marshal.AllocHGlobal(4 * typeList.Length);
                filter.ItemDescription.ItemTypeCount = (uint)typeList.Length;
                for (int i = 0; i < typeList.Length; i++)
                {
                    Marshal.WriteInt32(filter.ItemDescription.ItemTypeList, i * Marshal.SizeOf<int>(), (int)typeList[i]);
                }
            }
            else
            {
                filter.ItemDescription.ItemTypeList = IntPtr.Zero;
                filter.ItemDescription.ItemTypeCount = 0;
            }

            if (kinds.Count() > 0)
            {
                filter.ItemDescription.PageKindCount = (uint)kinds.Count();
                // One block holds all kind elements back to back; element 0 is only used to
                // measure the size, which is safe because this branch needs at least one kind.
                filter.ItemDescription.PageKindListPtr = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_KIND_ELEMENT>(dirsrvkinds[0]) * kinds.Count());

                for (int i = 0; i < (long)kinds.Count(); i++)
                {
                    dirsrvkinds[i].PageKind = kinds[i]._kind;
                    dirsrvkinds[i].PageTypeCount = (uint)kinds[i]._types.Count();
                    if (kinds[i]._types.Count() > 0)
                    {
                        // Kinds with no page types get a zero pointer, which the native side reads
                        // as no type filter for that kind. For example, kinds with 3 and 0 types
                        // give one 12-byte list and one zero pointer.
                        dirsrvkinds[i].PageTypeList = Marshal.AllocHGlobal(Marshal.SizeOf<uint>(kinds[i]._types[0]) * kinds[i]._types.Count());
                        for (int j = 0; j < (long)kinds[i]._types.Count(); j++)
                        {
                            Marshal.WriteInt32(dirsrvkinds[i].PageTypeList, j * Marshal.SizeOf<uint>(kinds[i]._types[0]), (int)kinds[i]._types[j]);
                        }
                    }
                    else
                    {
                        dirsrvkinds[i].PageTypeList = IntPtr.Zero;
                    }

                    // Element i is written at block start plus i times the element size, after its
                    // own page-type list is filled.
                    Marshal.StructureToPtr<DirSrvCDLL.DSC_KIND_ELEMENT>(dirsrvkinds[i], filter.ItemDescription.PageKindListPtr + Marshal.SizeOf<DirSrvCDLL.DSC_KIND_ELEMENT>(dirsrvkinds[0]) * i, false);
                }
            }
            else
            {
                filter.ItemDescription.PageKindCount = 0;
                filter.ItemDescription.PageKindListPtr = IntPtr.Zero;
            }

            if (statelist.Count() > 0)
            {
                // States are written as 32-bit values, four bytes apart.
                filter.ItemDescription.ItemStateList = Marshal.AllocHGlobal(4 * statelist.Length);
                filter.ItemDescription.ItemStateCount = (uint)statelist.Length;
                for (int i = 0; i < statelist.Length; i++)
                {
                    Marshal.WriteInt32(filter.ItemDescription.ItemStateList, i * 4, (int)statelist[i]);
                }
            }
            else
            {
                filter.ItemDescription.ItemStateCount = 0;
                filter.ItemDescription.ItemStateList = IntPtr.Zero;
            }

            // The outer filter is copied last, once every list pointer inside it is final.
            nint ptrFilter = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT>(filter));
			Marshal.StructureToPtr<DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT>(filter, ptrFilter, false);
            try
            {
                VxLogger.Instance.LogDirSrvClientDebug(string.Format("{1,11} - DS_GetGroupListItemDescByAdvancedEx (ItemId {0}, AdvFilter)", id, sessionHandle));
				if (id == 0)
				{
                    VxLogger.Instance.LogDirSrvClientDebug(string.Format("{1,11} - DS_GetGroupListItemDescByAdvancedEx (ItemId {0}, AdvFilter)", id, sessionHandle));
                }
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
				IntPtr ptrItemDesc = DirSrvCDLL.DS_GetGroupListItemDescByAdvancedEx(id, ptrFilter, ref nbObjects, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); LogPerformanceListByAdvanced(); }
				IntPtr arrayBase = ptrItemDesc;
				try
				{
                    for (int i = 0; i < (long)nbObjects; i++)
                    {
                        nint objPtrItemDesc = (nint)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));

                        DirSrvCDLL.DSC_ITEM_STRUCT itemDescription = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(objPtrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

                        // advance to next item
                        int Offset = ptrItemDesc.ToInt32();
                        Offset += Marshal.SizeOf(ptrItemDesc);
                        ptrItemDesc = new IntPtr((Int32)Offset);

                        DataRow projectRow = table.NewRow();
                        projectRow["ID"] = itemDescription.ID;
                        projectRow["Name"] = itemDescription.Name;
                        projectRow["NodeNotEmpty"] = itemDescription.NodeNotEmpty;
                        projectRow["Status"] = itemDescription.ItemState;
                        projectRow["ItemType"] = itemDescription.ItemType;
                        projectRow["ParentID"] = itemDescription.ParentID;
                        table.Rows.Add(projectRow);
                    }
				}
				finally
				{
					if (arrayBase.ToInt32() != 0)
					{
						DirSrvCDLL.DS_FreeArray(arrayBase, nbObjects);
					}
				}
			}
            finally
            {
                // Marshal.FreeHGlobal does nothing for a zero pointer, so lists that were never
                // allocated can be passed here without checks.
                Marshal.FreeHGlobal(filter.ItemDescription.ItemTypeList);
                Marshal.FreeHGlobal(filter.ItemDescription.ItemStateList);
                for (int i = 0; i < kinds.Count(); i++)
                {
                    Marshal.FreeHGlobal(dirsrvkinds[i].PageTypeList);
                }
                Marshal.FreeHGlobal(filter.ItemDescription.PageKindListPtr);
                Marshal.FreeHGlobal(ptrFilter);
            }

            return new VoxDataList(table);
        }

        public IVoxDataList GetAgentProjectsAdvanced(uint UserID, uint kind, uint[] typelist, uint[] statelist)
        {
            // Passes UserID as the item under which to search, with one kind, no page types and
            // subfolders off.
            ItemKind[] filterKinds = new ItemKind[1];
            filterKinds[0]._kind = kind;
            filterKinds[0]._types = new uint[0];
            return GetObjectsAdvanced(UserID, typelist, filterKinds, statelist, String.Empty, String.Empty, false);
        }

        public IVoxDataList GetGroupListItemDescBy(uint id, uint itemType, uint projectKind, uint projectType,
            string containingText = "", bool includeSubFolders = true)
        {
            // Single-kind query like GetDataListFromItemID, but it leaves results unfiltered,
            // stores Path followed by Name as FullName, and frees its buffers in finally blocks.
            DataTable table = CreateBaseTable("BaseTable");

            DirSrvCDLL.DSC_FILTER_STRUCT filter = new DirSrvCDLL.DSC_FILTER_STRUCT();
            uint nbObjects = 0;
            filter.ItemDescription.ItemType = itemType;
			filter.ItemDescription.ProjectKind = projectKind;
			filter.ItemDescription.ProjectType = projectType;
			filter.ItemOption.SubFolder = (byte)(includeSubFolders == true ? 1 : 0);
            // The text flag is on only for non-empty text, and Text is copied whatever its value.
            filter.ItemOption.ContainingText = Convert.ToByte(!string.IsNullOrEmpty(containingText));
            filter.ItemOption.Text = containingText;

            nint ptrFilter = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_FILTER_STRUCT>(filter));
			Marshal.StructureToPtr<DirSrvCDLL.DSC_FILTER_STRUCT>(filter, ptrFilter, false);

			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(string.Format("{4,11} - DS_GetGroupListItemDescByEx ({0}, Filter Type {1}, Kind {2}, PageType {3})", id, itemType, projectKind, projectType, sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                IntPtr ptrItemDesc = DirSrvCDLL.DS_GetGroupListItemDescByEx(id, ptrFilter, ref nbObjects, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); LogPerformanceListBy(); }

				IntPtr arrayBase = ptrItemDesc;
				try
				{
                    for (int i = 0; i < (long)nbObjects; i++)
                    {
                        nint objPtrItemDesc = (nint)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));

                        DirSrvCDLL.DSC_ITEM_STRUCT itemDescription = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(objPtrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

                        // advance to next item
                        int Offset = ptrItemDesc.ToInt32();
                        Offset += Marshal.SizeOf(ptrItemDesc);
                        ptrItemDesc = new IntPtr((Int32)Offset);

                        DataRow projectRow = table.NewRow();
                        projectRow["ID"] = itemDescription.ID;
                        projectRow["Name"] = itemDescription.Name;
                        projectRow["FullName"] = itemDescription.Path + itemDescription.Name;
                        projectRow["NodeNotEmpty"] = itemDescription.NodeNotEmpty;
                        projectRow["Status"] = itemDescription.ItemState;
                        projectRow["ItemType"] = itemDescription.ItemType;
                        projectRow["ParentID"] = itemDescription.ParentID;
                        table.Rows.Add(projectRow);
                    }
				}
				finally
				{
					if (arrayBase.ToInt32() != 0)
					{
						DirSrvCDLL.DS_FreeArray(arrayBase, nbObjects);
					}
				}
			}
			finally
			{
				Marshal.FreeHGlobal(ptrFilter);
			}

			return new VoxDataList(table);
		}

		public IVoxDataList GetGroupListItemDescByAdvanced(uint[] typeList, uint kind, uint[] pageTypeList, string containingText)
		{
			// Searches from the root node with no name filter and subfolders included.
			return GetGroupListItemDescByAdvanced(rootnode.ID, typeList, kind, pageTypeList, null,containingText);
		}

		public IVoxDataList GetGroupListItemDescByAdvanced(uint id, uint[] typeList, uint kind, uint[] pageTypeList)
		{
			// No name and no text filter; subfolders included.
			return GetGroupListItemDescByAdvanced(id, typeList, kind, pageTypeList, null, null, true);
		}

        public IVoxDataList GetGroupListItemDescByAdvanced(uint id, uint[] typeList, uint kind, uint[] pageTypeList, string containingText)
        {
            // Adds a text filter to the previous form.
            return GetGroupListItemDescByAdvanced(id, typeList, kind, pageTypeList, null, containingText, true);
        }

        public IVoxDataList GetGroupListItemDescByAdvanced(uint[] typeList, uint kind, uint[] pageTypeList, string name, string containingText)
        {
            // From the root with name and text filters, subfolders included.
            return GetGroupListItemDescByAdvanced(rootnode.ID, typeList, kind, pageTypeList, name, containingText, true);
        }

        public IVoxDataList GetGroupListItemDescByAdvanced(uint id, uint[] typeList, uint kind, uint[] pageTypeList, string name, string containingText)
        {
            // Same as the next overload with subfolders fixed to true.
            return GetGroupListItemDescByAdvanced(id, typeList, kind, pageTypeList, name, containingText, true);
        }

		public IVoxDataList GetGroupListItemDescByAdvanced(uint id, uint[] typeList, uint kind, uint[] pageTypeList, string name, string containingText, bool includeSubFolders)
		{
			// Advanced query with one page kind. A kind of 0 still allocates one kind element, but
			// sets the count to 0 so the native side ignores it. When kind is non-zero,
			// pageTypeList must not be null. For example, WebProjectNameExist sends kind
			// WEB_PROJECT_PAGE_KIND with types {2, 1}, giving an element with two 32-bit entries.
			DataTable table = CreateBaseTable("BaseTable");

            DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT filter = new DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT();
            DirSrvCDLL.DSC_KIND_ELEMENT filterKind = new DirSrvCDLL.DSC_KIND_ELEMENT();
			uint nbObjects = 0;

			if (includeSubFolders)
			{
                filter.ItemOption.SubFolder = 1;
			}
			else
			{
				filter.ItemOption.SubFolder = 0;
			}

			if (containingText != null && containingText != "")
			{
                filter.ItemOption.Text = containingText;
                filter.ItemOption.ContainingText = 1;
			}
			else
			{
                filter.ItemOption.ContainingText = 0;
			}

			// A name filter is set only when one is given, so null and empty both mean any name.
			if(!string.IsNullOrEmpty(name))
			{
                filter.ItemDescription.Name = name;
			}
            filter.ItemDescription.IdCount = 0;
            filter.ItemDescription.ParentIdCount = 0;

            if (typeList.Length > 0)
            {
                filter.ItemDescription.ItemTypeList = Marshal.AllocHGlobal(4 * typeList.Length);
                filter.ItemDescription.ItemTypeCount = (uint)typeList.Length;
                for (int i = 0; i < typeList.Length; i++)
                {
                    Marshal.WriteInt32(filter.ItemDescription.ItemTypeList, i * 4, (int)typeList[i]);
                }
            }
            else
            {
                filter.ItemDescription.ItemTypeList = IntPtr.Zero;
                filter.ItemDescription.ItemTypeCount = 0;
            }

            if (kind != 0)
            {
                filter.ItemDescription.PageKindCount = 1;
                filterKind.PageKind = kind;
                if (pageTypeList.Length > 0)
                {
                    filterKind.PageTypeList = Marshal.AllocHGlobal(4 * pageTypeList.Length);
                    filterKind.PageTypeCount = (uint)pageTypeList.Length;
                    for (int i = 0; i < filterKind.PageTypeCount; i++)
                    {
                        Marshal.WriteInt32(filterKind.PageTypeList, i * 4, (int)pageTypeList[i]);
                    }
                }
                else
                {
                    filterKind.PageTypeList = IntPtr.Zero;
                    filterKind.PageTypeCount = 0;
                }
            }
            else
            {
                filter.ItemDescription.PageKindCount = 0;
                filterKind.PageKind = 0;
                filterKind.PageTypeList = IntPtr.Zero;
                filterKind.PageTypeCount = 0;
            }

            // The kind element is always copied out, even with kind 0, so the kind pointer in the
            // filter is never zero in this method.
            filter.ItemDescription.PageKindListPtr = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_KIND_ELEMENT>(filterKind));
            Marshal.StructureToPtr<DirSrvCDLL.DSC_KIND_ELEMENT>(filterKind, filter.ItemDescription.PageKindListPtr, false);

            nint ptrFilter = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT>(filter));
			Marshal.StructureToPtr<DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT>(filter, ptrFilter, false);
			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(string.Format("{4,11} - DS_GetGroupListItemDescByAdvancedEx ({0}, AdvFilter Kind {1}, Name '{2}', Text '{3}')",
																	 id, kind, string.IsNullOrEmpty(name) ? "" : name, string.IsNullOrEmpty(containingText) ? "" : containingText, sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                IntPtr ptrItemDesc = DirSrvCDLL.DS_GetGroupListItemDescByAdvancedEx(id, ptrFilter, ref nbObjects, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); LogPerformanceListByAdvanced(); }
				IntPtr arrayBase = ptrItemDesc;
				try
				{
                    for (int i = 0; i < (long)nbObjects; i++)
					{
                        nint objPtrItemDesc = (nint)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));

                        DirSrvCDLL.DSC_ITEM_STRUCT itemDescription = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(objPtrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

						// advance to next item
						int Offset = ptrItemDesc.ToInt32();
						Offset += Marshal.SizeOf(ptrItemDesc);
						ptrItemDesc = new IntPtr((Int32)Offset);

						DataRow projectRow = table.NewRow();
						projectRow["ID"] = itemDescription.ID;
						projectRow["Name"] = itemDescription.Name;
						projectRow["FullName"] = itemDescription.Path + itemDescription.Name;
						projectRow["NodeNotEmpty"] = itemDescription.NodeNotEmpty;
						projectRow["Status"] = itemDescription.ItemState;
						projectRow["ItemType"] = itemDescription.ItemType;
						projectRow["ParentID"] = itemDescription.ParentID;
						table.Rows.Add(projectRow);
					}
				}
				finally
				{
					if (arrayBase.ToInt32() != 0)
					{
						DirSrvCDLL.DS_FreeArray(arrayBase, nbObjects);
					}
				}
			}
			finally
			{
				// Lists left as zero pointers, such as an empty type list, are no-ops for
				// FreeHGlobal.
				Marshal.FreeHGlobal(filter.ItemDescription.ItemTypeList);
				Marshal.FreeHGlobal(filterKind.PageTypeList);
                Marshal.FreeHGlobal(filter.ItemDescription.PageKindListPtr);
				Marshal.FreeHGlobal(ptrFilter);
			}

			return new VoxDataList(table);
		}

		public IVxCaseServer GetCaseServer(uint id)
		{
			try
			{
				// Returns null when the case server object cannot be built.
				return new VxCaseServer(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public IVoxDataList GetStores()
		{
			return GetStores(rootnode.ID);
		}

		public IVoxDataList GetStores(uint groupID)
		{
            // Type-12 items of any kind; GetWebStores narrows this to web store pages.
            return GetDataListFromItemID(groupID, 12, (uint)DSItemType.None, true);
		}


		public IVxStore GetStore(uint id)
		{
			try
			{
				return new VxStore(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public IVoxDataList GetWebStores()
		{
			return GetWebStores(rootnode.ID);
		}

		public IVoxDataList GetWebStores(uint groupID)
		{
			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.GetWebStores: groupID = {0}\n", groupID));
			}
			// Goes through GetGroupListItemDescBy, so FullName here holds the path followed by the
			// name.
			return GetGroupListItemDescBy(groupID, 12, VxPageData.WEB_STORE_PAGE, VxPageData.VXD_SINGLE_TYPE_PAGE, containingText :"", includeSubFolders : true);
		}

		public IVxWebStore GetWebStore(uint id)
		{
			try
			{
				return new VxWebStore(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public IVoxDataList GetSyncServers()
		{
			return GetSyncServers(rootnode.ID);
		}

		public IVoxDataList GetSyncServers(uint groupID)
		{
			// Workstation-type items whose page kind is the synchronization server page.
			return GetDataListFromItemID(groupID, VxItemType.TYPE_WORKSTATION, VxPageData.SYNCHRONIZATION_SERVER_PAGE, true);
		}

		public VxSynchronizationServer GetSyncServer(uint id)
		{
			try
			{
				return new VxSynchronizationServer(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public IVoxDataList GetIvrmmServers()
		{
			// Starts from the TYPE_GROUP base item, where server items sit, instead of the root
			// node.
			return GetIvrmmServers(GetBaseItemId(VxItemType.TYPE_GROUP));      
		}

		public IVoxDataList GetIvrmmServers(uint groupID)
		{
			// Direct children only, since subfolders are off.
			return GetDataListFromItemID(groupID, VxItemType.TYPE_WORKSTATION, VxPageData.IVRMM_SERVER_PAGE_KIND, false);
		}

		public IVoxDataList GetSupervisorProjects()
		{
			return GetSupervisorProjects(rootnode.ID);
		}

		public IVoxDataList GetSupervisorProjects(uint groupID)
		{
            uint pagetype = 8;
			// Projects with kind 1001 and page type 8, subfolders included.
			return GetDataListFromItemID(groupID, VxItemType.TYPE_GROUPACTION, 1001, true, pagetype);
		}

        public IVoxDataList GetModulesWithKinds(uint id, uint[] _kinds, bool _bSubFolders, DirSrvCDLL.ItemState _withState)
        {

            // Advanced query fixed to TYPE_GROUPACTION with an optional single state and any
            // number of kinds without page-type lists. Unlike the other queries, the Name column
            // receives Path followed by Name, and FullName stays empty.
            DataTable table = CreateBaseTable("BaseTable");
            DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT filter = new DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT();
            uint nbObjects = 0;
            IntPtr pKinds = IntPtr.Zero;
            IntPtr pItemDesc = IntPtr.Zero, ptrFilter = IntPtr.Zero;

            filter.ItemOption.SubFolder = (byte)(_bSubFolders == true ? 1 : 0);
            filter.ItemOption.ContainingText = 0;
            filter.ItemDescription.IdCount = 0;
            filter.ItemDescription.ParentIdCount = 0;
            filter.ItemDescription.PageKindCount = 0;
            filter.ItemDescription.PageKindListPtr = IntPtr.Zero;
            filter.ItemDescription.ItemTypeList = Marshal.AllocHGlobal(4);
            filter.ItemDescription.ItemTypeCount = 1;
            Marshal.WriteInt32(filter.ItemDescription.ItemTypeList, 0, (int)VxItemType.TYPE_GROUPACTION);
            filter.ItemDescription.ItemStateList = IntPtr.Zero;
            // VXD_STATE_UNKNOWN means any state, so no state list is sent.
            if (_withState != DirSrvCDLL.ItemState.VXD_STATE_UNKNOWN)
            {
                filter.ItemDescription.ItemStateList = Marshal.AllocHGlobal(4);
                filter.ItemDescription.ItemStateCount = 1;
                Marshal.WriteInt32(filter.ItemDescription.ItemStateList, 0, (int)_withState);
            }
            if (_kinds != null && _kinds.Length > 0)
            {
                int kSize = Marshal.SizeOf(typeof(DirSrvCDLL.DSC_KIND_ELEMENT));
                pKinds = Marshal.AllocHGlobal(kSize * _kinds.Length);
                int baseOffsetKinds = (int)pKinds;

                //First KIND for Modules
                for (int i = 0; i < _kinds.Length; ++i)
                {
                    // Each kind gets an element with no page types, laid out back to back in the
                    // block.
                    Marshal.StructureToPtr(new DirSrvCDLL.DSC_KIND_ELEMENT() { PageKind = _kinds[i], PageTypeCount = 0, PageTypeList = IntPtr.Zero }, new IntPtr(baseOffsetKinds + kSize * i), false);
                }
                filter.ItemDescription.PageKindCount = (uint)_kinds.Length;
                filter.ItemDescription.PageKindListPtr = pKinds;
            }
            else
            {
                filter.ItemDescription.PageKindCount = 0;
                filter.ItemDescription.PageKindListPtr = IntPtr.Zero;
            }            

            ptrFilter = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT>(filter));
            Marshal.StructureToPtr<DirSrvCDLL.DSC_ADVANCED_FILTER_STRUCT>(filter, ptrFilter, false);
            try
            {
                VxLogger.Instance.LogDirSrvClientDebug(string.Format("{0,11} - DS_GetGroupListItemDescByAdvancedEx ({1} NbKinds={2})", sessionHandle, id, _kinds.Length));

                if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                pItemDesc = DirSrvCDLL.DS_GetGroupListItemDescByAdvancedEx(id, ptrFilter, ref nbObjects, sessionHandle);
                if (usePerfMonitor) { LogPerformanceStandard(); LogPerformanceListByAdvanced(); }
                IntPtr arrayBase = pItemDesc;
                try
                {
                    for (int i = 0; i < (long)nbObjects; i++)
                    {
                        nint objPtrItemDesc = (nint)Marshal.PtrToStructure(pItemDesc, typeof(IntPtr));

                        DirSrvCDLL.DSC_ITEM_STRUCT desc = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(objPtrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

                        // advance to next item
                        int Offset = pItemDesc.ToInt32();
                        Offset += Marshal.SizeOf(pItemDesc);
                        pItemDesc = new IntPtr((Int32)Offset);

                        DataRow projectRow = table.NewRow();
                        projectRow["ID"] = desc.ID;
                        projectRow["Name"] = desc.Path + desc.Name;
                        projectRow["NodeNotEmpty"] = desc.NodeNotEmpty;
                        projectRow["Status"] = desc.ItemState;
                        projectRow["ItemType"] = desc.ItemType;
                        projectRow["ParentID"] = desc.ParentID;
                        table.Rows.Add(projectRow);
                    }
                }
                finally
                {
                    if (arrayBase.ToInt32() != 0)
                    {
                        DirSrvCDLL.DS_FreeArray(arrayBase, nbObjects);
                    }
                }
            }
            finally
            {
                // The state list is freed only when it was allocated; the others are released
                // unconditionally, since FreeHGlobal ignores zero pointers.
                if (filter.ItemDescription.ItemStateList != IntPtr.Zero) Marshal.FreeHGlobal(filter.ItemDescription.ItemStateList);
                Marshal.FreeHGlobal(filter.ItemDescription.ItemTypeList);
                Marshal.FreeHGlobal(filter.ItemDescription.PageKindListPtr);
                Marshal.FreeHGlobal(ptrFilter);
            }
            return new VoxDataList(table);
        }
        #endregion

        #region Item Page
        public string GetItemPage(uint itemid, uint pagekind)
		{
			// Joins each property as name=value followed by CRLF, in the collection's key order.
			// For example, {A: 1, B: x} gives "A=1\r\nB=x\r\n", and an empty page gives "".
			string strRes = "";

            IDictionary properties = GetItemPageProperties(itemid, pagekind);
			foreach (string key in properties.Keys)
			{
				strRes += key + "=" + properties[key].ToString() + "\r\n";
			}

			return strRes;
		}

        public ISortedListEx GetItemPageProperties(uint itemid, uint pagekind)
		{
			// The native list holds one "name=value" string per field.
			SortedListEx properties = new();
			uint iSize = 0;

			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{2,11} - DS_GetItemPageFieldList ({0}, Kind {1}", itemid, pagekind, sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            IntPtr ptrProps = DirSrvCDLL.DS_GetItemPageFieldList(itemid, pagekind, ref iSize, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }

			try
			{
				IntPtr arrayBase = ptrProps;
                char[] splitChar = new char[] { '=' };
                for (int i = 0; i < (long)iSize; i++)
				{
                    nint objPtrProps = (nint)Marshal.PtrToStructure(arrayBase, typeof(IntPtr));

                    // Only the first '=' splits, so a value may contain '='. For example,
                    // "Url=a=b" gives key Url and value "a=b". Strings without '=' are dropped.
                    string[] splitter = Marshal.PtrToStringAnsi(objPtrProps).Split(splitChar, 2);//get only the first token , means split char can appear in value like ==
					if (splitter.Length >= 2)
					{
						properties.Add(splitter[0], splitter[1]);
					}

					// advance to next item
					int Offset = arrayBase.ToInt32();
					Offset += Marshal.SizeOf(arrayBase);
					arrayBase = new IntPtr(Offset);
				}
			}

			finally
			{
                // The list is freed in the finally block even when a duplicate key or a bad string
                // makes Add throw.
                DirSrvCDLL.DS_FreeItemPageFieldList(ptrProps, iSize);
			}
            return properties;
		}

		public uint GetItemPageState(uint id, uint pagekind)
		{
			// Native read while no SQL connection string is set; otherwise the SQL provider
			// answers.
			if (string.IsNullOrEmpty(SQLCnxString))
			{
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{2,11} - DS_GetItemPageState ({0}, Kind {1}", id, pagekind, sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                uint state = DirSrvCDLL.DS_GetItemPageState(id, pagekind, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }

				return state;
			}

			return DirSrvSqlProvider.GetItemPageState(this, id, pagekind);
		}

		public unsafe int[] GetItemPageKindList(uint id)
		{
			// Returns one int per page kind on the item; a zero count gives an empty array and
			// frees nothing.
			IntPtr ptrItemDesc;
			IntPtr oldptr;
			uint nbObject = 0;

			VxLogger.Instance.LogDirSrvClientDebug(string.Format("{0,11} - DS_GetItemPageKindList ({1})", sessionHandle, id));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            ptrItemDesc = DirSrvCDLL.DS_GetItemPageKindList(id, ref nbObject, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
			oldptr = ptrItemDesc;
			int[] objItemKindList = new int[nbObject];
			for (uint i = 0; i < nbObject; i++)
			{
				objItemKindList[i] = Marshal.ReadInt32(ptrItemDesc);
				int Offset = ptrItemDesc.ToInt32();
				Offset += Marshal.SizeOf(ptrItemDesc);
				ptrItemDesc = new IntPtr(Offset);
			}

			if (oldptr.ToInt32() != 0)
			{
                DirSrvCDLL.DS_FreeMemory(oldptr.ToPointer());
			}
			return objItemKindList;
		}
		#endregion


		/// <summary>
		/// Get A Torrira Group
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public IVxGroup GetGroup(uint id)
		{
			try
			{
				// Returns null when the group object cannot be built.
				return new VxGroup(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}


		/// <summary>
		/// Gets a VxUser represented by this id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public IVxUser GetUser(uint id)
		{
			try
			{
				// Returns null on failure, which AssignAgentToProject uses to fall back to a
				// generic item.
				return new VxUser(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Get A Torrira Project
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public IVxProject GetProject(uint id)
		{
			// Unlike its neighbours, this logs the failure and rethrows it instead of returning
			// null.
			try
			{
				return new VxProject(this, id);
			}
			catch (Exception e)
			{
				VxLogger.Instance.LogError(e);
				throw e;
			}
		}

		public IVxInterviewerField GetInterviewerField(uint id)
		{
			try
			{
				// Returns null on failure. GetProjectConnectionString casts the result without a
				// null test.
				return new VxInterviewerField(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public IVxProntoServer GetProntoServer(uint id)
		{
			try
			{
				return new VxProntoServer(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public bool IsProntoExist()
		{
			// True when at least one workstation item with the Pronto server page kind exists
			// anywhere under the root.
			DataTable dtPronto = GetDataListFromItemID(
				rootnode.ID
				, VxItemType.TYPE_WORKSTATION
				, VxPageData.PRONTO_SERVER_PAGE_KIND
				, true
				).GetDataTable();
			return dtPronto.Rows.Count > 0;
		}

		public uint GetProntoIdFromNo(int _prontoNo)
		{
			DataTable dtPronto = GetDataListFromItemID(
				rootnode.ID
				, VxItemType.TYPE_WORKSTATION
				, VxPageData.PRONTO_SERVER_PAGE_KIND
				, true
				).GetDataTable();
			// The match is on the exact names ProntoServer or TorriraTCPAConnect followed by the
			// number in two digits, so 3 matches "ProntoServer03". No match gives 0.
			return dtPronto.Rows.Cast<DataRow>().Where(row => row["Name"].ToString() == "ProntoServer"+_prontoNo.ToString("00") || row["Name"].ToString()== "TorriraTCPAConnect" + _prontoNo.ToString("00"))
				.Select(row => uint.Parse(row["ID"].ToString())).FirstOrDefault();
		}

		public IVxQuestionnaire GetQuestionnaire(uint id)
		{
			// The remaining Get* wrappers follow one rule: any constructor exception gives null.
			try
			{
				return new VxQuestionnaire(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public IVxBlackBerryDevice GetBlackBerryDevice(uint id)
		{
			try
			{
				return new VxBlackBerryDevice(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public IVxWorkStation GetWorkStation(uint id)
		{
			try
			{
				return new VxWorkStation(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public VxSupervisorProject GetSupervisorProject(uint id)
		{
			try
			{
				return new VxSupervisorProject(this, id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		#region item state
		public void SetItemState(uint itemid, DirSrvCDLL.ItemState state)
		{
			// Throws DSItemStateException with the library's description on any non-zero code, so
			// callers see no result code.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{2,11} - DS_SetItemState ({0}, State={1})", itemid, (int)state, sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint result = DirSrvCDLL.DS_SetItemState(itemid, (int)state, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
            if (result != 0)
			{
				throw new DSItemStateException("Unable to change item state. \r\n" + GetErrorDescription(result));
			}
		}

        public DirSrvCDLL.ItemState GetItemState(uint itemid)
		{
			// In native mode an unknown state is turned into an exception; the SQL provider's
			// answer is returned without that check.
			if (string.IsNullOrEmpty(SQLCnxString))
			{
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetItemState ({1})", sessionHandle, itemid));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                DirSrvCDLL.ItemState state = (DirSrvCDLL.ItemState)DirSrvCDLL.DS_GetItemState(itemid, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
                if (state == DirSrvCDLL.ItemState.VXD_STATE_UNKNOWN)
				{
					throw new DSItemStateException("Unable to get item state. \r\n");
				}

				return state;
			}

			return DirSrvSqlProvider.GetItemState(this, itemid);
		}

		public void ActivateItemRecursive(uint itemid)
		{
			// Throws on failure like SetItemState.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_ActivateItemRecursive ({1})", sessionHandle, itemid));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint result = DirSrvCDLL.DS_ActivateItemRecursive(itemid, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
			if (result != 0)
			{
				throw new DSItemStateException("Unable to activate items recursively. \r\n" + GetErrorDescription(result));
			}
		}

		public void SetItemPageState(uint itemid, DirSrvCDLL.ItemState state, uint kind)
		{
			// The state is sent as its numeric value together with the page kind; a non-zero code
			// throws DSItemStateException.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{2,11} - DS_SetItemPageState ({0}, Kind {1})", itemid, kind, sessionHandle));
			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("{2,11} - DS_SetItemPageState ({0}, Kind {1})", itemid, kind, sessionHandle));
			}
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint result = DirSrvCDLL.DS_SetItemPageState(itemid, (uint)state, kind, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
            if (result != 0)
			{
				throw new DSItemStateException("Unable to change item page state. \r\n" + GetErrorDescription(result));
			}
        }
        #endregion

        #region directory item operations
        public string NamingServiceAdress
        {
            get
            {
                // Read by LoginInitialize on every login. Because the helper library loads only
                // once per process, a new address after the first load reaches only
                // DS_SetNamingServiceAddress.
                return namingServiceAdress;
            }

            set
            {
                namingServiceAdress = value;
            }
        }

        public string ServerName
        {
            get
            {
                // Login may append the credential suffix to this value, and the getter then
                // returns the longer name.
                return serverName;
            }

            set
            {
                serverName = value;
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        public string Context
        {
            get
            {
                return context;
            }
            set
            {
                context = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }

            set
            {
                // Null is stored as an empty string, so the bind always receives a non-null
                // password.
                if (value == null)
                {
                    password = "";
                    return;
                }

                password = value;
            }
        }
		public PerformanceCounter StandardCallsDirSrvClientCounter
		{
			get
			{
				// Each counter property only stores the reference. Assigning a counter turns on
				// its updates, and assigning null turns them off.
				return stdCallsDirSrvClientCnter;
			}
			set
			{
				stdCallsDirSrvClientCnter = value;
			}
		}

		public PerformanceCounter StandardAverageDirSrvCallCounter
		{
			get
			{
				return stdAverageDirSrvCallCnter;
			}
			set
			{
				stdAverageDirSrvCallCnter = value;
			}
		}

		public PerformanceCounter StandardAverageDirSrvCallCounterBase
		{
			get
			{
				return stdAverageDirSrvCallCnterBase;
			}
			set
			{
				stdAverageDirSrvCallCnterBase = value;
			}
		}

		public PerformanceCounter ListCallsDirSrvClientCounter
		{
			get
			{
				return listCallsDirSrvClientCnter;
			}
			set
			{
				listCallsDirSrvClientCnter = value;
			}
		}

		public PerformanceCounter ListAverageDirSrvCallCounter
		{
			get
			{
				return listAverageDirSrvCallCnter;
			}
			set
			{
				listAverageDirSrvCallCnter = value;
			}
		}

		public PerformanceCounter ListAverageDirSrvCallCounterBase
		{
			get
			{
				return listAverageDirSrvCallCnterBase;
			}
			set
			{
				listAverageDirSrvCallCnterBase = value;
			}
		}

		public PerformanceCounter ListByCallsDirSrvClientCounter
		{
			get
			{
				return listByCallsDirSrvClientCnter;
			}
			set
			{
				listByCallsDirSrvClientCnter = value;
			}
		}

		public PerformanceCounter ListByAverageDirSrvCallCounter
		{
			get
			{
				return listByAverageDirSrvCallCnter;
			}
			set
			{
				listByAverageDirSrvCallCnter = value;
			}
		}

		public PerformanceCounter ListByAverageDirSrvCallCounterBase
		{
			get
			{
				return listByAverageDirSrvCallCnterBase;
			}
			set
			{
				listByAverageDirSrvCallCnterBase = value;
			}
		}

		public PerformanceCounter ListByAdvancedCallsDirSrvClientCounter
		{
			get
			{
				return listByAdvCallsDirSrvClientCnter;
			}
			set
			{
				listByAdvCallsDirSrvClientCnter = value;
			}
		}

		public PerformanceCounter ListByAdvancedAverageDirSrvCallCounter
		{
			get
			{
				return listByAdvAverageDirSrvCallCnter;
			}
			set
			{
				listByAdvAverageDirSrvCallCnter = value;
			}
		}

		public PerformanceCounter ListByAdvancedAverageDirSrvCallCounterBase
		{
			get
			{
				return listByAdvAverageDirSrvCallCnterBase;
			}
			set
			{
				listByAdvAverageDirSrvCallCnterBase = value;
			}
		}

		public uint CreateAliasItem(uint parentid, uint referenceid, string ItemName)
		{
            // Same protocol as PerformCreateOperation, with one exception: a name that already
            // exists cancels the modification and returns 0 without throwing. The buffer passed in
            // receives a pointer to the new item's description.
            DirSrvCDLL.DSC_ITEM_STRUCT itemStruct = new DirSrvCDLL.DSC_ITEM_STRUCT();
			IntPtr ptrItemDesc;
            IntPtr ptrDesc;            			
			uint result = 0;
            ptrItemDesc = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_ITEM_STRUCT>(itemStruct));

			try
			{
				// The parent is locked, since the alias is added under it.
				uint loopResult = StartModification(parentid);
				try
				{
					if (loopResult != 0)
					{
						throw new DSItemModificationException("Unable to create alias for item : " + parentid.ToString() + ". \r\n" + GetErrorDescription(loopResult));
					}

					VxLogger.Instance.LogDirSrvClientDebug(String.Format("{3,11} - DS_CreateAliasItem (parent {0}, RefId {1}, Name '{2})"
                     , parentid, referenceid, string.IsNullOrEmpty(ItemName) ? "" : ItemName, sessionHandle));
					if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                    loopResult = DirSrvCDLL.DS_CreateAliasItem(parentid, ptrItemDesc, referenceid, ItemName, sessionHandle);
					if (usePerfMonitor) { LogPerformanceStandard(); }
					if (loopResult != 0)
					{
						StopModification(parentid, true);

                        // Only the name-clash code is treated as benign, so AssignAgentToProject
                        // can be called again for an agent that is already assigned without an
                        // error.
                        if (loopResult != (uint)DirSrvCDLL.VXE_DIRECTORY_RESULT_CODE.VXE_ITEM_NAME_ALREADY_EXIST)
						{
							throw new DSItemCreationException("Unable to create alias " + ItemName + ". \r\n" + GetErrorDescription(loopResult));
						}

						return 0;
					}
				}

				finally
				{
					// Commits the parent, and also runs after the cancel above, so both stop calls
					// reach the library in the failure path.
					StopModification(parentid);
				}

				if (loopResult != 0)
				{
					throw new DSItemModificationException("Unable to apply modification. \r\n" + GetErrorDescription(loopResult));
				}

                // The buffer holds a pointer, not the struct itself: first the pointer is read,
                // then the description it points to, whose ID is the new alias id.
                ptrDesc = (IntPtr)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));
                itemStruct = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(ptrDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

				result = itemStruct.ID;
			}
			finally
			{
				Marshal.FreeHGlobal(ptrItemDesc);
			}

			return result;
		}


		public uint CreateItem(uint parentid, uint itemtype, uint pagekind, uint pagetype, string name)
		{            
            // The lambda holds only the DS_CreateItem call. Locking, error handling and reading
            // back the new id all happen in PerformCreateOperation.
            return PerformCreateOperation(itemtype, name, pagekind, pagetype, parentid, (ptrItemDesc) =>
            {
                VxLogger.Instance.LogDirSrvClientDebug(string.Format("{5,11} - DS_CreateItem (parent {0}, Type {1}, Name '{2}, Kind {3}, PageType {4})", parentid, itemtype, string.IsNullOrEmpty(name) ? "" : name, pagekind, pagetype, sessionHandle));
                if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                if (doDirSrvC_Debugging)
                {
                    OutputDebugString(string.Format("ZenroZa.CreateItem.delegate; calling DS_CreateItem: parentid: {0}, itemtype: {1}, name: {2}, pagekind: {3}, pagetype: {4}, sessionHandle: {5}\n", parentid, itemtype, name, pagekind, pagetype, sessionHandle));
                }
                uint res = DirSrvCDLL.DS_CreateItem(parentid, ptrItemDesc, itemtype, name, pagekind, pagetype, sessionHandle);
                if (doDirSrvC_Debugging)
                {
                    OutputDebugString(string.Format("ZenroZa.CreateItem.delegate; After calling DS_CreateItem _retVal = {0}\n", res));
                }
                if (usePerfMonitor) { LogPerformanceStandard(); }
                return res;
            });
		}

        public uint ReCreateItem(uint parentid, uint itemtype, uint pagekind, uint pagetype, string name, uint id)
		{
            // Like CreateItem but passes an existing id to DS_ReCreateItem, so the item is created
            // with that id.
            return PerformCreateOperation(itemtype, name, pagekind, pagetype, parentid, (ptrItemDesc) =>
            {
                VxLogger.Instance.LogDirSrvClientDebug(string.Format("{6,11} - DS_ReCreateItem (id {5} parent {0}, Type {1}, Name '{2}, Kind {3}, PageType {4})", parentid, itemtype, string.IsNullOrEmpty(name) ? "" : name, pagekind, pagetype, id, sessionHandle));
                if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                uint res = DirSrvCDLL.DS_ReCreateItem(parentid, ptrItemDesc, itemtype, name, pagekind, pagetype, id, sessionHandle);
                if (usePerfMonitor) { LogPerformanceStandard(); }
                return res;
            });
		}

        private uint PerformCreateOperation(uint itemtype, string name, uint pagekind, uint pagetype, uint parentid, Converter<IntPtr, uint> createOperation)
        {
            // Shared create protocol: allocate an out-buffer, lock the parent, run the operation,
            // cancel and throw DSItemCreationException on a non-zero code, commit the parent in
            // the finally block, then follow the pointer in the buffer to the new description and
            // return its ID.
            DirSrvCDLL.DSC_ITEM_STRUCT itemStruct = new DirSrvCDLL.DSC_ITEM_STRUCT();
            IntPtr ptrItemDesc, ptrDesc;
            uint result = 0;
            ptrItemDesc = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_ITEM_STRUCT>(itemStruct));

            try
            {
                uint loopResult = StartModification(parentid);
                try
                {
                    if (loopResult != 0)
                    {
                        throw new DSItemModificationException("Unable to edit item. ID:" + parentid.ToString() + " \r\n" + GetErrorDescription(loopResult));
                    }

                    // The delegate receives the out-buffer and returns the library's result code.
                    loopResult = createOperation(ptrItemDesc);
					if (loopResult != 0)
					{
						StopModification(parentid, true);
						throw new DSItemCreationException("Unable to create item " + name
							+ "\r\n" + GetErrorDescription(loopResult));
					}
				}

				finally
				{
                    StopModification(parentid);
                }

                if (loopResult != 0)
                {
                    throw new DSItemModificationException("Unable to apply modification. \r\n" + GetErrorDescription(loopResult));
                }

                if (doDirSrvC_Debugging)
                {
                    OutputDebugString("ZenroZa.PerformCreateOperation: Converting the DSC_ITEM_STRUCT pointer\n");
                }
                // Two steps, because the library stores a pointer in the buffer rather than the
                // description itself.
                ptrDesc = (IntPtr)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));
                itemStruct = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(ptrDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

                result = itemStruct.ID;
                if (doDirSrvC_Debugging)
                {
                    OutputDebugString(String.Format("ZenroZa.PerformCreateOperation: After structure conversion. result = {0}\n", result));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(ptrItemDesc);
            }

            return result;
        }

		public uint CreateItemPage(uint _pageId, uint _pageKind, uint _pageType)
		{
			// cancel stays true until the page exists, so the finally block cancels on every
			// failure path, including a failed start, and commits only on success.
			uint result = StartModification(_pageId);

			bool cancel = true;
			try
			{
				if (result != 0)
				{
					throw new DSItemModificationException("Unable to create page. ID:" + _pageId.ToString() + " \r\n" + GetErrorDescription(result));
				}

				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{3,11} - DS_CreateItemPage ({0}, Kind {1}, PageType {2})", _pageId, _pageKind, _pageType, sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
				if (doDirSrvC_Debugging)
				{
					OutputDebugString(String.Format("ZenroZa.CreateItemPage: Calling DS_CreateItemPage. pageId: {0}, pagekind: {1}; pagetype: {2}\n", _pageId, _pageKind, _pageType));
				}
                result = DirSrvCDLL.DS_CreateItemPage(_pageId, _pageKind, _pageType, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }

				// On failure the modification is cancelled here and again by the finally block
				// before the exception leaves.
				if (result != 0)
				{
					// no permission to create item
					StopModification(_pageId, cancel);
					throw new DSItemCreationException(string.Format("Unable to create page with kind {0} for Id {1}.\r\n{2}", _pageKind, _pageId, GetErrorDescription(result)));
				}

				cancel = false;
			}
			finally
			{
                StopModification(_pageId, cancel);
            }

			return result;
        }

        public uint CopyItem(uint SourceParentId, uint IdToCopy, string name)
		{
            // No modification bracket is used. DS_CopyItem receives the item, the id passed as
            // SourceParentId, the new name and the out-buffer, and the new id is read the same
            // two-step way as in PerformCreateOperation.
            DirSrvCDLL.DSC_ITEM_STRUCT itemStruct = new DirSrvCDLL.DSC_ITEM_STRUCT();
            IntPtr ptrItemDesc = IntPtr.Zero;
			IntPtr ptrDesc = IntPtr.Zero;
            uint newId = 0;
            ptrItemDesc = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_ITEM_STRUCT>(itemStruct));
			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(string.Format("{3,11} - DS_CopyItem ({0}, From {1}, Name '{2}')", IdToCopy, SourceParentId, string.IsNullOrEmpty(name) ? "" : name, sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                uint result = DirSrvCDLL.DS_CopyItem(IdToCopy, SourceParentId, name, ptrItemDesc, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
				if (result != 0)
				{
					throw new DSItemCreationException("Unable to copy item " + name + ". \r\n" + GetErrorDescription(result));
				}
                ptrDesc = (IntPtr)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));
                itemStruct = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(ptrDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

                newId = itemStruct.ID;
			}
			finally
			{
				Marshal.FreeHGlobal(ptrItemDesc);
			}

			return newId;
		}

        public void DeleteAliasItem(uint parentid, uint itemid)
        {
            return;
        }

        public uint DeleteItem(uint idToDelete, bool autoStop)
		{
			// Returns 0 on success and throws on every failure.
			uint loopResult = 0;
			uint result = 0;
			uint parentId = 0;
			// Deletion needs the parent, because the parent is locked and passed to DS_DeleteItem.
			parentId = GetItemParentId(idToDelete); // get parent of item to delete

			if (parentId == 0) // cannot delete an item without knowing parent...
				throw new DSItemModificationException("Unable to delete item " + idToDelete + " : Parent is unknown.");

			try
			{
				// With autoStop, the item is set to stopped before the delete, and a failure there
				// throws before anything is locked.
				if (autoStop)
					SetItemState(idToDelete, DirSrvCDLL.ItemState.VXD_ITEM_STOP);

				loopResult = StartModification(parentId);
				try
				{
					if (loopResult != 0)
					{
						throw new DSItemModificationException("Unable to delete item. ID:" + parentId.ToString() + " \r\n" + GetErrorDescription(loopResult));
					}
					VxLogger.Instance.LogDirSrvClientDebug(String.Format("{2,11} - DS_DeleteItem ({0}, Parent {1})", idToDelete, parentId, sessionHandle));
					if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                    loopResult = DirSrvCDLL.DS_DeleteItem(parentId, idToDelete, sessionHandle);
					if (usePerfMonitor) { LogPerformanceStandard(); }
					if (loopResult != 0)
					{
						StopModification(parentId);
						throw new DSItemDeletionException("Unable to delete item. \r\n" + GetErrorDescription(loopResult));
					}
				}

				finally
				{
					// The commit result is kept only when the delete succeeded, so a failed commit
					// is reported by the check below; on a failed delete, the earlier error is
					// already being thrown.
					if (loopResult == 0)
						loopResult = StopModification(parentId);
					else
						StopModification(parentId);
				}

				if (loopResult != 0)
				{
					throw new DSItemModificationException("Unable to apply modification. \r\n" + GetErrorDescription(loopResult));
				}

			}
			finally
			{
				result = loopResult;
			}

			return result;
		}

		public uint MoveItem(uint _idToMove, uint _newParentId, bool _autoStop)
		{
			// Locks the item being moved, not its old or new parent. With _autoStop, its state is
			// read, set to stopped, and restored in the finally block even if the move fails. For
			// example, an active item is stopped, moved and made active again.
			uint loopResult = 0;
			uint result = 0;
			DirSrvCDLL.ItemState previousState = DirSrvCDLL.ItemState.VXD_STATE_UNKNOWN;
			try
			{
				if (_autoStop)
				{
					previousState = GetItemState(_idToMove);
					SetItemState(_idToMove, DirSrvCDLL.ItemState.VXD_ITEM_STOP);
				}

				loopResult = StartModification(_idToMove);
				try
				{
					if (loopResult != 0)
					{
						throw new DSItemModificationException("Unable to move item. ID:" + _idToMove.ToString() + " \r\n" + GetErrorDescription(loopResult));
					}
					VxLogger.Instance.LogDirSrvClientDebug(String.Format("{2,11} - DS_MoveItem({0}, under {1})", _idToMove, _newParentId, sessionHandle));
					if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                    loopResult = DirSrvCDLL.DS_MoveItem(_idToMove, _newParentId, sessionHandle);
					if (usePerfMonitor) { LogPerformanceStandard(); }
					if (loopResult != 0)
					{
						StopModification(_idToMove);
						throw new DSItemDeletionException("Unable to move item. \r\n" + GetErrorDescription(loopResult));
					}
				}

				finally
				{
					StopModification(_idToMove);
					if (_autoStop)
						SetItemState(_idToMove, previousState);
				}

				if (loopResult != 0)
				{
					throw new DSItemModificationException("Unable to apply modification. \r\n" + GetErrorDescription(loopResult));
				}

			}
			finally
			{
				result = loopResult;
			}

			return result;
		}

		public uint CreateServerItem(uint kind, uint pagetype, string servername)
		{
			// New servers go under the TYPE_GROUP base item, the node GetServerConfigId and
			// GetServers search.
			uint itemBase = GetBaseItemId(VxItemType.TYPE_GROUP);
			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.CreateServerItem: Parent node: {0}, kind: {1}, pagetype: {2}, servername: {3}\n",
						itemBase, kind, pagetype, servername));
			}
			uint id = this.CreateItem(itemBase
				, VxItemType.TYPE_WORKSTATION
				, kind
				, pagetype
				, servername);
			return id;
		}

		public bool IsUserAdministrator
		{
			get
			{
				// Queries the library on every read; the answer is not cached.
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_IsUserAdministrator", sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                DirSrvCDLL.VXD_BOOLEAN isAdmin = DirSrvCDLL.DS_IsUserAdministrator(sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }

				return (DirSrvCDLL.VXD_BOOLEAN.VXD_TRUE == isAdmin);
			}
		}

		public bool IsUserSuperAdministrator
		{
			get
			{
				// Also uncached; GetCompanies reads it on each call.
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_IsUserSuperAdministrator", sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                DirSrvCDLL.VXD_BOOLEAN isSuperAdmin = DirSrvCDLL.DS_IsUserSuperAdministrator(sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }

				return (DirSrvCDLL.VXD_BOOLEAN.VXD_TRUE == isSuperAdmin);
			}
		}

		public uint ParentID(uint id)
		{
			// Direct native call. GetItemParentId instead goes through the full item description.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetItemParentId({1})", sessionHandle, id));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint parentid = DirSrvCDLL.DS_GetItemParentId(id, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
			return parentid;
		}

		public IVxServer GetServerById(uint id)
		{
			// No try block; constructor exceptions reach the caller.
			return new VxServer(this, id);
		}

		public IVxServer GetServerByName(string servername)
		{
			// Kind and page type 0 are passed with the name; a result of 0 means no server, so
			// null is returned.
			uint serverid = GetServerConfigId(0, 0, servername);
			if(serverid == 0)
			{
				return null;
			}
			return new VxServer(this, serverid);
		}

        public unsafe string GetStringItemPageField(uint id, uint pagekind, string fieldname, string defaultvalue)
		{
			uint size = 0;

			// The library applies the default for a missing field. The size it reports is not
			// used, and the buffer is freed after copying.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{3,11} - DS_GetStringItemPageField ({0}, Kind {1},Field '{2}')", id, pagekind, string.IsNullOrEmpty(fieldname) ? "" : fieldname, sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            IntPtr ptrValue = DirSrvCDLL.DS_GetStringItemPageField(id, pagekind, fieldname, defaultvalue, ref size, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }

			string Value = Marshal.PtrToStringAnsi(ptrValue);

			if (ptrValue.ToInt32() != 0)
			{
                DirSrvCDLL.DS_FreeMemory(ptrValue.ToPointer());
			}
			return Value;
		}

		public uint SetStringItemPageField(uint serverid, uint kind, string fieldname, string fieldvalue)
		{
			// Writes the field without a modification bracket and returns the library code without
			// throwing.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{4,11} - DS_SetStringItemPageField ({0}, Kind {1},Field '{2}', Val '{3}')", serverid, kind, string.IsNullOrEmpty(fieldname) ? "" : fieldname, string.IsNullOrEmpty(fieldvalue) ? "" : fieldvalue, sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint res = DirSrvCDLL.DS_SetStringItemPageField(serverid, kind, fieldname, fieldvalue, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
			return res;
        }

		// return a long in a page property
		public uint GetLongItemPageField(uint id, uint pagekind,
		   string fieldname, uint defaultvalue)
		{

			// The extra value the library writes into property is not used; the method returns the
			// field value, or defaultvalue when the field is missing.
			int property = 0;

			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{3,11} - DS_GetLongItemPageField ({0}, Kind {1},Field '{2}')", id, pagekind, string.IsNullOrEmpty(fieldname) ? "" : fieldname , sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
			uint value = DirSrvCDLL.DS_GetLongItemPageField(id, pagekind, fieldname, defaultvalue, ref property, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }

			return value;
		}

		public uint SetLongItemPageField(uint _id, uint _pagekind,
		   string _fieldname, int _value)
		{
			// Signed variant; the next method sends an unsigned value through
			// DS_SetULongItemPageField.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{4,11} - DS_SetLongItemPageField ({0}, Kind {1},Field '{2}', Val {3})", _id, _pagekind, string.IsNullOrEmpty(_fieldname) ? "" : _fieldname, _value, sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint res = DirSrvCDLL.DS_SetLongItemPageField(_id, _pagekind, _fieldname, _value, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
            return res;
		}

		public uint SetULongItemPageField(uint _id, uint _pagekind,
			string _fieldname, uint _value)
		{			
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{4,11} - DS_SetLongItemPageField ({0}, Kind {1},Field '{2}', Val {3})", _id, _pagekind, string.IsNullOrEmpty(_fieldname) ? "" : _fieldname, _value, sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint res = DirSrvCDLL.DS_SetULongItemPageField(_id, _pagekind, _fieldname, _value, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
            return res;
		}

		public uint DeleteItemPageField(uint id, uint pagekind, string fieldname)
		{
			// Returns the native code; nothing is thrown.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{3,11} - DS_DeleteItemPageField ({0}, Kind {1},Field '{2}')", id, pagekind, string.IsNullOrEmpty(fieldname) ? "" : fieldname, sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint res = DirSrvCDLL.DS_DeleteItemPageField(id, pagekind, fieldname, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
            return res;
		}

		public uint GetPrimarySqlServerId()
		{
			// The base item for TYPE_WORKSTATIONLIST is taken as the primary SQL server id, which
			// GetPrimarySqlServer and IsSessionValid both depend on.
			return GetBaseItemId(VxItemType.TYPE_WORKSTATIONLIST);
		}

		public uint GetServerConfigId(uint kind, uint pagetype, string servername)
		{
			// Searches under the TYPE_GROUP base item for a workstation-type item with that name
			// and returns the first match's id, or 0.
			uint baseitemid = GetBaseItemId(VxItemType.TYPE_GROUP);
			uint id = GetItemIdByName(baseitemid
				, VxItemType.TYPE_WORKSTATION
				, kind
				, pagetype
				, servername);
			return id;
		}

		public void SetLogFileName(string fileName)
		{
			// Process-wide logging settings of the native library; no session handle is passed.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("DS_SetLogFileName({0})", fileName));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            DirSrvCDLL.DS_SetLogFileName(fileName);
			if (usePerfMonitor) { LogPerformanceStandard(); }
		}

        public void SetLogState(byte active)
		{
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("DS_SetLogState({0})", active));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            DirSrvCDLL.DS_SetLogState(active);
			if (usePerfMonitor) { LogPerformanceStandard(); }
		}

        //Base item type
        public uint GetSystemItemId()
        {
            // Item type 0 is looked up and cached like any other type.
            return GetBaseItemId(0);
        }

		/// <summary>
		/// Gets the VirtualNode for an item type
		/// </summary>
		/// <param name="_itemType"></param>
		/// Item type
		public uint GetBaseItemId(uint _itemType)
		{
			
			// The lookup and the native call both run under the lock, so concurrent first requests
			// for a type are serialized and only one result is stored.
			lock (hashBaseItemId)
			{
				if (hashBaseItemId.ContainsKey(_itemType))
					return hashBaseItemId[_itemType];
                
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetBaseItemId({1})", sessionHandle, _itemType));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                uint res = DirSrvCDLL.DS_GetBaseItemId(_itemType, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
				// Be careful no control, if res = 0, will be saved too
				hashBaseItemId.Add(_itemType, res);

				return res;
			}
		}
        #endregion
        
		/// <summary>
		/// Get list of agents in a project
		/// </summary>
		/// <param name="projectId"></param>
		/// <returns></returns>
		public IVoxDataList GetAgents(uint projectId)
		{
			// Returns every user reachable through direct aliases, gangs and subgangs, each once,
			// with the ID column holding the user's id rather than the alias id.
			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.GetAgents: projectId={0}\n", projectId));
			}			

            DataTable usersTable = CreateBaseTable("Users");

            // for allow set unique row
            usersTable.PrimaryKey = new DataColumn[] { usersTable.Columns["ID"] };

            this.GetAgentsInTable(projectId, usersTable);
            return new VoxDataList(usersTable);
		}

		public void AssignAgentToProject(uint _projectId, uint _userId)
		{
            // Falls back to a generic directory item when the id is not a user. The new alias
            // takes the target's name, and a name clash ends quietly because CreateAliasItem
            // returns 0.
            IDirectoryItem iDirItem = GetUser(_userId);
            if(iDirItem == null)
            {
			    iDirItem = GetItem(_userId);
            }
            if (iDirItem == null)
            {
                throw new Exception("Unable to retrieve item with id : " + _userId.ToString());
            }
            CreateAliasItem(_projectId, _userId, iDirItem.Name);
		}

		public void RemoveAgentsFromProject(uint _projectId, List<uint> _userId)
		{
            // Only aliases directly under the project are removed, so users present through a gang
            // stay in the project. DeleteItem throws on the first failure, and later aliases are
            // then not deleted.
            List<uint> idsToDelete = ResolveAliasIdForItems(_projectId, _userId);

            foreach (uint id in idsToDelete)
            {
			    DeleteItem(id, false);
            }
		}

        public IVoxDataList GetUserLists(uint projectId)
        {
            // Direct user lists and user lists reached through direct aliases, each once.
            DataTable usersTable = CreateBaseTable("Users");

            // for allow set unique row
            usersTable.PrimaryKey = new DataColumn[] { usersTable.Columns["ID"] };

            this.GetUserListInTable(projectId, usersTable);
            return new VoxDataList(usersTable);
        }

		public uint WriteServerSettings(uint serverid, uint kind, string fieldname, string fieldvalue)
		{
			// Same native call as SetStringItemPageField, returning its code.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{4,11} - DS_SetStringItemPageField ({0}, Kind {1}, Field '{2}',val '{3}')", serverid, kind, string.IsNullOrEmpty(fieldname) ? "" : fieldname, string.IsNullOrEmpty(fieldvalue) ? "" : fieldvalue, sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint koowle = DirSrvCDLL.DS_SetStringItemPageField(serverid, kind, fieldname, fieldvalue, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
			return koowle;
		}

		/// <summary> 
		/// Starts modification : Lock object modification time after time 
		/// </summary>
		public uint StartModification(uint id)
		{
			// Returns 0 when the lock is granted. Every successful start in this class is matched
			// by a StopModification in a finally block, and the same pairing is needed when
			// calling it from outside.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_StartItemModification ({1})", sessionHandle, id));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint res = DirSrvCDLL.DS_StartItemModification(id, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
            return res;
		}

		public uint StopModification(uint id)
		{
			// Commits the modification, since the cancel flag is 0.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_StopItemModification({1})", sessionHandle, id));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint res = DirSrvCDLL.DS_StopItemModification(id, 0, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
            return res;
        }

		public uint StopModification(uint id, bool bCancel)
		{
			// With bCancel true, the changes made since the start are discarded instead of
			// committed.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_StopItemModification({1}, cancel={2})", sessionHandle, id, bCancel));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            uint res = DirSrvCDLL.DS_StopItemModification(id, Convert.ToByte(bCancel), sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
            return res;
		}

		/// <summary>
		/// id of the session handle
		/// </summary>
		public uint SessionHandle
		{
			// Zero while no session is bound.
			get { return sessionHandle; }
		}

		public IVxUser GetSessionUser()
		{
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetUserId()", sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            // The cached user is not checked against the id. After logging in again as another
            // user, InvalidateCurrentSessionUser must be called first; Logout does not clear the
            // cache.
            uint sessionUserId = DirSrvCDLL.DS_GetUserId(sessionHandle);

			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.GetSessionUser: id = {0}\n", sessionUserId));
			}

			if (usePerfMonitor) { LogPerformanceStandard(); }
			if (sessionUserId > 0)
			{
				if (sessionUser == null)
					sessionUser = new VxUser(this, sessionUserId);
				return sessionUser;

			}

			return null;
		}

		public void InvalidateCurrentSessionUser()
		{
			sessionUser = null;
		}

		/// <summary>
		/// Retrieve all servers
		/// </summary>
		/// <returns></returns>
		public IVoxDataList GetServers(bool withSQLServers)
		{
			// Direct children of the TYPE_GROUP base item, with only ID and Name copied. Without
			// withSQLServers, names containing "sqlserver" in any case are skipped.
			DataTable allItems = CreateBaseTable("IntWebServers");

			var itemBase = GetBaseItemId(VxItemType.TYPE_GROUP);

			var datalist = GetItems(itemBase);

			for (int i = 0; i < datalist.RowCount(); i++)
			{
				if (!withSQLServers &&
					datalist.GetRowStringValue(i, "Name").IndexOf("sqlserver", StringComparison.InvariantCultureIgnoreCase) != -1)
				{
					continue;
				}

				DataRow newrow = allItems.NewRow();
				newrow["ID"] = datalist.GetRowUIntValue(i, "ID");
				newrow["Name"] = datalist.GetRowStringValue(i, "Name");
				allItems.Rows.Add(newrow);
			}

			return new VoxDataList(allItems);
		}

		/// <summary>
		/// Retrieve all sql servers
		/// </summary>
		/// <returns></returns>
		public IVoxDataList GetSqlServers()
		{
			DataTable allItems = CreateBaseTable("IntWebServers");

			var itemBase = GetBaseItemId(VxItemType.TYPE_GROUP);

			var datalist = GetItems(itemBase);
            string search = "sqlserver";
            for (int i = 0; i < datalist.RowCount(); i++)
			{
                string Name = datalist.GetRowStringValue(i, "Name");
                // Lowercasing makes the test case-insensitive, so "SQLServer01" is kept; the
                // original name is stored.
                string testname = Name.ToLower();
				if (testname.IndexOf(search, 0, testname.Length) != -1)
				{
					DataRow newrow = allItems.NewRow();
					newrow["ID"] = datalist.GetRowUIntValue(i, "ID");
					newrow["Name"] = Name;
					allItems.Rows.Add(newrow);
				}
			}

			return new VoxDataList(allItems);
		}

		// return the sql server in which interviewing fields should be created
		public IVxSQLServer GetPrimarySqlServer()
		{
			// A missing primary id returns null without caching anything, so the next call looks
			// it up again.
			if (primarySQLserver == null)
			{
				uint primaryId = GetPrimarySqlServerId();
				if (primaryId == 0)
				{
					return null;
				}
				primarySQLserver = new VxSQLServer(this, primaryId);
			}

			// The connection string is filled only while it is still null. A value set through
			// SqlConnectionString, even "", is left alone.
			if (primarySQLserver != null && SQLCnxString == null)
			{
				SQLCnxString = primarySQLserver.SqlServer.GetConnectionString(primarySQLserver.SystemDatabase, true);
			}

			return primarySQLserver;
		}

		// Directory service functions
		public uint GetUserRight(uint id)
		{
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetUserRight({1})", sessionHandle, id));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            // Returns the rights value from the library; no decoding happens here.
            uint res = DirSrvCDLL.DS_GetUserRight(id, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
            return res;
		}

        public uint GetItemType(uint id)
		{            
			// Native lookup until SQLCnxString is set, then the SQL provider, whose cache the Do*
			// relays clear.
			if (string.IsNullOrEmpty(SQLCnxString))
			{
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetItemType({1})", sessionHandle, id));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                uint res = DirSrvCDLL.DS_GetItemType(id, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }

                return res;
			}

            OutputDebugString(string.Format("ZenroZa.GetItemType: Retrieving type of item {0} from DirSrvSqlProvider\n", id));
			return DirSrvSqlProvider.GetItemType(this, id);
		}

		public uint GetItemPageType(uint id, uint kind)
		{
			// Same routing as GetItemType, for the page type of one kind.
			if (string.IsNullOrEmpty(SQLCnxString))
			{
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{2,11} - DS_GetItemPageType({0}, Kind {1})", id, kind, sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                uint res = DirSrvCDLL.DS_GetItemPageType(id, kind, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }

				return res;
			}

			return DirSrvSqlProvider.GetItemPageType(this, id, kind);
		}

		public string GetErrorDescription(uint ErrorCode)
		{
			// Turns a library result code into the text used in the exception messages throughout
			// this class.
			return DirSrvCDLL.GetErrorDescription(ErrorCode);
		}

		/// <summary>
		/// Sends a broadcast to all interested that this object has been changed
		/// </summary>
		/// <param name="itemid"></param>
		/// <param name="itemkind"></param>
		/// <param name="eventtype"></param>
		/// <param name="description"></param>
		public uint BroadcastEvent(uint itemid, uint itemkind, uint eventtype, string description)
		{
			// Fills a DSC_EVENT with the current local time split into fields, the item id, kind,
			// event type and description, and this client's user name and context. It then copies
			// the event into unmanaged memory, broadcasts it, and frees the copy.
			uint result = 0;
            DirSrvCDLL.DSC_EVENT objEvent = new DirSrvCDLL.DSC_EVENT();

			objEvent.Date.Day = Convert.ToByte(DateTime.Now.Day);
			objEvent.Date.Month = Convert.ToByte(DateTime.Now.Month);
			objEvent.Date.Year = Convert.ToUInt16(DateTime.Now.Year);
			objEvent.Time.Hour = Convert.ToByte(DateTime.Now.Hour);
			objEvent.Time.Minute = Convert.ToByte(DateTime.Now.Minute);
			objEvent.Time.Second = Convert.ToByte(DateTime.Now.Second);
			objEvent.Time.Milliseconds = Convert.ToUInt16(DateTime.Now.Millisecond);
			objEvent.Id = itemid;
			objEvent.Description = description;
			objEvent.Kind = itemkind;
			objEvent.PId = 0;
			objEvent.Type = eventtype;
			objEvent.User.Name = userName;
			objEvent.User.Context = context;

            nint ptrEvent = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_EVENT>(objEvent));
			Marshal.StructureToPtr<DirSrvCDLL.DSC_EVENT>(objEvent, ptrEvent, false);

			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{3,11} - DS_BroadcastEvent({0}, Kind {1}, EvtType {2})", itemid, itemkind, eventtype, sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                result = DirSrvCDLL.DS_BroadcastEvent(ptrEvent, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
			}
			finally
			{
				Marshal.FreeHGlobal(ptrEvent);
			}
			return result;
		}

        public unsafe uint BroadcastEventField(uint itemid, uint itemkind, uint eventtype, string description, DirSrvCDLL.FieldModification[] fieldModifications)
		{
			// Like BroadcastEvent, but the event carries a list of changed fields.
			// ModificationList is an array of pointers, each to its own DSC_FIELD marked
			// PAGE_FIELD_NEW. For two changes in a 64-bit process, the array takes 16 bytes and
			// points to two field blocks. All of these are freed in the finally block.
			uint result = 0;

            DirSrvCDLL.DSC_EVENT_FIELD objEvent = new DirSrvCDLL.DSC_EVENT_FIELD();

			objEvent.BasicEvent.Date.Day = Convert.ToByte(DateTime.Now.Day);
			objEvent.BasicEvent.Date.Month = Convert.ToByte(DateTime.Now.Month);
			objEvent.BasicEvent.Date.Year = Convert.ToUInt16(DateTime.Now.Year);
			objEvent.BasicEvent.Time.Hour = Convert.ToByte(DateTime.Now.Hour);
			objEvent.BasicEvent.Time.Minute = Convert.ToByte(DateTime.Now.Minute);
			objEvent.BasicEvent.Time.Second = Convert.ToByte(DateTime.Now.Second);
			objEvent.BasicEvent.Time.Milliseconds = Convert.ToUInt16(DateTime.Now.Millisecond);
			objEvent.BasicEvent.Id = itemid;
			objEvent.BasicEvent.Description = description;
			objEvent.BasicEvent.Kind = itemkind;
			objEvent.BasicEvent.PId = 0;
			objEvent.BasicEvent.Type = eventtype;
			objEvent.BasicEvent.User.Name = userName;
			objEvent.BasicEvent.User.Context = context;
			objEvent.ArrayCount = (uint)fieldModifications.Count();
            objEvent.ModificationList = Marshal.AllocHGlobal(sizeof(IntPtr) * fieldModifications.Count());

            DirSrvCDLL.DSC_FIELD field;
            IntPtr objModifList = objEvent.ModificationList;
			for (int i = 0; i < (long)objEvent.ArrayCount; i++)
			{
                field = new DirSrvCDLL.DSC_FIELD();
				field.Name = fieldModifications[i].fieldName;
				field.NewValue = fieldModifications[i].newValue;
				field.ModifType = (uint)DirSrvCDLL.DSC_MODIF_FIELD.PAGE_FIELD_NEW;

                nint objField = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_FIELD>(field));
                Marshal.StructureToPtr<DirSrvCDLL.DSC_FIELD>(field, objField, false);

                // Each field pointer is stored in the next slot, one pointer size further on.
                Marshal.WriteIntPtr(objModifList, objField);
				objModifList += sizeof(IntPtr);
			}

            nint ptrEvent = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_EVENT_FIELD>(objEvent));
			Marshal.StructureToPtr<DirSrvCDLL.DSC_EVENT_FIELD>(objEvent, ptrEvent, false);

            try
            {
                VxLogger.Instance.LogDebug(string.Format("{3,11} - DS_BroadcastEventField({0}, Kind {1}, EvtType 0x{2:X8})"
                    , itemid, itemkind, eventtype, sessionHandle));
                result = DirSrvCDLL.DS_BroadcastEventField(ptrEvent, sessionHandle);
			}
			finally
			{
				// Walks the same slots again to free each field block before the pointer array and
				// the event itself.
				IntPtr objModifList2 = objEvent.ModificationList;
                for (int i = 0; i < (long)objEvent.ArrayCount; i++)
                {
                    IntPtr objField = Marshal.ReadIntPtr(objModifList2);
                    Marshal.FreeHGlobal(objField);
                    objModifList2 += sizeof(IntPtr);
                }

                Marshal.FreeHGlobal(objEvent.ModificationList);
				Marshal.FreeHGlobal(ptrEvent);
			}
			return result;
		}
		#endregion

		#region events
        public event ServerStateChangedDelegate OnServerStateChanged;

        public event DS_ItemPageModifiedEventHandler OnItemPageModified;

        public event DS_ItemPageModifiedEventHandlerAdv OnItemPageModifiedAdv;

        public event DS_ItemPageCreatedEventHandler OnItemPageCreated;

        public event DS_ItemPageCreatedEventHandlerAdv OnItemPageCreatedAdv;

        public event DS_ItemPageDeletedEventHandler OnItemPageDeleted;

        public event DS_ItemPageDeletedEventHandlerAdv OnItemPageDeletedAdv;

        public event DS_ItemNameModifiedEventHandler OnItemNameModified;

        public event DS_ItemNameModifiedEventHandlerAdv OnItemNameModifiedAdv;

        public event DS_ItemDeletedEventHandler OnItemDeleted;

        public event DS_ItemDeletedEventHandlerAdv OnItemDeletedAdv;

        public event DS_ItemDeletedExEventHandler OnItemDeletedEx;

		public event DS_ItemCreatedEventHandler OnItemCreated;

        public event DS_ItemCreatedEventHandlerAdv OnItemCreatedAdv;

        public event DS_ItemMovedEventHandler OnItemMoved;

        public event DS_ItemMovedEventHandlerAdv OnItemMovedAdv;

        public event DS_ItemStateChangedEventHandler OnItemStateChanged;

        public event DS_ItemStateChangedEventHandlerAdv OnItemStateChangedAdv;

        public event DS_ItemMessageEventHandlerAdv OnItemMessageAdv;

        public event DS_ItemServiceEventHandlerAdv OnItemServiceAdv;
		#endregion

		#region other javalib functions
		public static uint GetDSKindFromProjectType(DirectoryItemType type)
		{
			// Maps a project type to a page kind. cawi, catiweb and capiweb share the web kind,
			// the two workstation CAPI types share one kind, and unlisted types give 0.
			switch (type)
			{
				case (DirectoryItemType.interviewer):
					return VxPageData.INTERVIEWER_PROJECT_PAGE_KIND;
				case (DirectoryItemType.catiweb):
					return VxPageData.WEB_PROJECT_PAGE_KIND;
				case (DirectoryItemType.cawi):
					return VxPageData.WEB_PROJECT_PAGE_KIND;
				case (DirectoryItemType.capiwindows):
					return VxPageData.MANAGE_WORKSTATION_PROJECT;
				case (DirectoryItemType.capiblackberry):
					return VxPageData.MANAGE_WORKSTATION_PROJECT;
				case (DirectoryItemType.capiweb):
					return VxPageData.WEB_PROJECT_PAGE_KIND;
				case (DirectoryItemType.predictive):
					return VxPageData.PROJECT_PAGE;
				default:
					return 0;
			}
		}

		public static uint GetDSTypeFromProjectType(DirectoryItemType type)
		{
			// Maps a project type to a page type; unlisted types give 0.
			switch (type)
			{
				case (DirectoryItemType.interviewer):
					return VxPageData.GENERAL_PROJECT_PAGE;
				case (DirectoryItemType.catiweb):
					return VxPageData.DATA_SOURCE_PAGE;
				case (DirectoryItemType.cawi):
					return VxPageData.GENERAL_PROJECT_PAGE;
				case (DirectoryItemType.capiblackberry):
					return VxPageData.DATA_SOURCE_PAGE;
				case (DirectoryItemType.capiweb):
					return VxPageData.WEB_PROJECT_PAGE;
				case (DirectoryItemType.capiwindows):
					return VxPageData.GENERAL_PROJECT_PAGE;
				case (DirectoryItemType.predictive):
					return VxPageData.GENERAL_PROJECT_PAGE;
				default:
					return 0;
			}
		}

		public uint SelectInterviewerField(string language)
		{
			// Opens the selection form limited to interviewer projects, with no questionnaire
			// restriction.
			var types = new DirectoryItemType[] {DirectoryItemType.interviewer};
			return FormSelectProject.SelectProjectId(language, this, types, 0);
		}
		#endregion
		#region compatibility methods
		public uint SelectWebProjectWithQuestionnaire(string language, uint questionnaireId)
		{
			// The working company is changed to that of the questionnaire before the form opens,
			// and it stays changed afterwards.
			SetWorkingCompanyForSelectedItem(questionnaireId);

			var types = new DirectoryItemType[] {DirectoryItemType.cawi, DirectoryItemType.catiweb};
			return FormSelectProject.SelectProjectId(language, this, types, questionnaireId);
		}

		public uint GetRootNodeId()
		{
			// The methods from here on mirror the properties for callers that use get/set methods;
			// the setters go through the properties, so SetPassword(null) also stores "".
			return RootNodeId;
		}

		public uint GetSessionHandle()
		{
			return SessionHandle;
		}


		/// <summary>
		/// Gets the naming service adress used for obtaining the ORB
		/// </summary>
		public string GetNamingServiceAdress()
		{
			return namingServiceAdress;
		}

		/// <summary>
		/// Gets the server name
		/// </summary>
		/// <returns></returns>
		public string GetServerName()
		{
			return serverName;
		}

		/// <summary>
		/// The username to login as
		/// </summary>
		/// <returns></returns>
		public string GetUserName()
		{
			return userName;
		}

		public string GetContext()
		{
			return context;
		}

		public string GetPassword()
		{
			return password;
		}

		/// <summary>
		/// Sets the naming service adreess used for obtaining the ORB
		/// </summary>
		/// <param name="value"></param>
		public void SetNamingServiceAdress(string value)
		{
			NamingServiceAdress = value;
		}

		/// <summary>
		/// Sets the server name
		/// </summary>
		/// <param name="value"></param>
		public void SetServerName(string value)
		{
			ServerName = value;
		}// Server Name


		/// <summary>
		/// The username to login as
		/// </summary>
		/// <param name="value"></param>
		public void SetUserName(string value)
		{
			UserName = value;
		}

		public void SetContext(string value)
		{
			Context = value;
		}


		public void SetPassword(string value)
		{
			Password = value;
		}


		#endregion

		#region interface compatibility methods

		public uint ReloadService()
		{
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_ReloadService()", sessionHandle));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
            // Returns the native code from DS_ReloadService for this session.
            uint res = DirSrvCDLL.DS_ReloadService(sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }
            return res;
        }

        public bool ItemIsPlaceHoler(uint _itemId)
        {
            // Two description lookups. The result is true when the item's parent is an application
            // item, the type GetCompanies lists.
            DirSrvCDLL.DSC_ITEM_STRUCT dscItemDesc = GetItemDesc(_itemId);
            dscItemDesc = GetItemDesc(dscItemDesc.ParentID);

            return dscItemDesc.ItemType == VxItemType.TYPE_APPLICATION_ITEM;
        }

        public void SetUserDescription(uint userId, IVxUser iUser)
        {            
            // Only calls Save on the given user; userId plays no part.
            iUser.Save();            
        }

		#region company/licence methods

		public uint GetTopGroupWithKind(uint KindPlaceHolder)
		{
			// Same as the working-company variant.
			return GetTopGroupWithKindForWorkingCompany(KindPlaceHolder);
		}

		public uint GetTopGroupWithKindForWorkingCompany(uint KindPlaceHolder)
		{
			// With no working company, one is resolved from the session user first, and the method
			// throws if there still is none.
			if (WorkingCompanyId == 0)
			{
				SetWorkingCompanyForSelectedItem(0);
                if (WorkingCompanyId == 0)
                {
                    throw new Exception("GetTopGroupWithKind : No working company specified.");
                }
			}

			return GetTopGroupWithKind(WorkingCompanyId, KindPlaceHolder);
		}


        /// <param name="_companyId">Corporate ID</param>
        /// <param name="_KindPlaceHolder">Working Company Main folders' kind (VxPageData)</param>
        /// <returns></returns>
        public uint GetTopGroupWithKind(uint _companyId, uint _KindPlaceHolder)
		{
			// Native query while no SQL connection string is set, else the SQL provider. A native
			// exception is rethrown as a plain Exception with a fixed message.
			uint tmpId, parentId;
			if (string.IsNullOrEmpty(SQLCnxString))
			{
				try
				{
					VxLogger.Instance.LogDirSrvClientDebug(String.Format("{2,11} - DS_GetTopCompanyGroupWithKind ({0}, Kind {1})", _companyId, _KindPlaceHolder, sessionHandle));
					if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                    tmpId = DirSrvCDLL.DS_GetTopCompanyGroupWithKind(_companyId, _KindPlaceHolder, sessionHandle);
					if (usePerfMonitor) { LogPerformanceStandard(); }

					parentId = tmpId;
				}
				catch
				{
					throw new Exception("GetTopGroupWithKind : DS_GetTopCompanyGroupWithKind failed.");
				}
			}
			else
			{
				return DirSrvSqlProvider.GetTopGroupWithKind(this, _companyId, _KindPlaceHolder);
			}
			return parentId;
		}


		public uint SetItemName(uint id, string name)
		{
			// When the lock fails, its code is returned and nothing else runs. Otherwise the
			// rename runs, and the finally block cancels when it failed, or commits when it
			// succeeded. The value returned is StopModification's result.
			uint retVal = StartModification(id);
			if (retVal == 0)
			{
				try
				{
					VxLogger.Instance.LogDirSrvClientDebug(String.Format("{2,11} - DS_SetItemName({0}, '{1}')", id, name, sessionHandle));
					if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                    retVal = DirSrvCDLL.DS_SetItemName(id, name, sessionHandle);
					if (usePerfMonitor) { LogPerformanceStandard(); }
				}
				catch
				{
					throw new Exception("SetItemName : DS_SetItemName failed.");
				}
				finally
				{
					retVal = StopModification(id, retVal != 0);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Corporate ID Defines the Company owning this item
		/// </summary>
		public uint WorkingCompanyId
		{
			get
			{
				// Zero when no company was found or none has been set yet.
				return workingCompany.ID;
			}
		}

		/// <summary>
		/// Gets the name of the company in the directory otherwise returns null if doesn't exist
		/// </summary>
		public string WorkingCompanyName
		{
			get
			{
				return workingCompany.Name;
			}
		}

		/// <summary>
		/// Corporate Id is not associated with the double employment licencing. It is used to store to which company
		/// a particular object belongs to. We should still use the method get company permission to get individual licencing rights
		/// </summary>
		/// <param name="_companyId"></param>
		public void SetWorkingCompanyById(uint _companyId)
		{
			// Any id is accepted. For an id the library does not know, the description has only
			// that ID, so WorkingCompanyId becomes non-zero even though no company was found.
			workingCompany = GetItemDesc(_companyId);
		}

        /// <param name="_itemId">if equal 0 we should refer to the company of the user that is logged in otherwise use directly the item id</param>
        public void SetWorkingCompanyForSelectedItem(uint _itemId)
        {
			if (doDirSrvC_Debugging)
			{
				OutputDebugString(String.Format("ZenroZa.SetWorkingCompanyForSelectedItem: _itemId = {0}\n", _itemId));
			}

            // if no item is specified we will try to get the user item in order to get the company information
            if (_itemId == 0)
            {
                // An id of 0 means use the session user's item. Without a session user, 0 is
                // passed on, and GetParentCompanyDesc then falls back to the first company.
                IVxUser tmpUser = GetSessionUser();
                if (tmpUser != null)
                {
                    _itemId = tmpUser.ID;
                }
            }

            workingCompany = GetParentCompanyDesc(_itemId);
        }

		public IVxCaseServer GetProjectCaseServer(uint _projectId)
		{
			VxProject project = (VxProject)GetProject(_projectId);
			if (project == null)
			{
				return null;
			}

			// CaseProviderId is read from the CATI page with "0" as the default. A value of 0
			// means the project has no case server, so null is returned; a non-numeric value makes
			// Convert throw.
			uint caseManagerId = Convert.ToUInt32(project.GetPagePropertyValue(VxPageData.PROJECT_CATI_PAGE, "CaseProviderId", "0"));
			if (caseManagerId == 0)
			{
				return null;
			}
			return GetCaseServer(caseManagerId);
		}

		public IVxWebStore GetProjectWebSpace(uint _projectId)
		{
			VxProject project = (VxProject)GetProject(_projectId);
			if (project == null)
			{
				return null;
			}

			// An id of 0 is passed to GetWebStore as well; any failure there gives null.
			uint webStoreId = Convert.ToUInt32(project.GetPagePropertyValue(VxPageData.WEB_PROJECT_PAGE_KIND, "WebStoreId", "0"));
			return GetWebStore(webStoreId);
		}

		// the full web url up to the server
		public string GetWebProjectServerURL(uint _projectId)
		{
			var webStore = GetProjectWebSpace(_projectId);
			if (webStore == null)
			{
				return "";
			}

			// The web server number is padded to two digits to build the server name, so "3" looks
			// up IntWebServer03. Any missing step yields "".
			string srvNo = webStore.GetPagePropertyValue(VxPageData.WEB_STORE_PAGE, "WebServerId", "0");
            VxServer servInt = (VxServer)GetServerByName("IntWebServer" + srvNo.PadLeft(2, '0'));
			if (servInt == null)
			{
				return "";
			}
			return servInt.GetPagePropertyValue(VxPageData.INTERNET_SERVER_PAGE, "Domain", "");
		}

		// full web url to project - use this to offer users the URL to their projects.
		public string GetWebProjectURL(uint _projectId, bool _testMode)
		{
			// Appends the intweb.dll path and project id to the server domain D. In test mode,
			// project 12 gives D/intweb.dll?project=12&imode=2&iaction=2. Otherwise CAWI projects
			// get imode=2, while CATI projects get imode=3, iaction=18 and this session's guid.
			// With no domain, "" is returned.
			string full = GetWebProjectServerURL(_projectId);
			if (full.Length > 0)
			{
				full = full + "/intweb.dll?project=" + _projectId.ToString();

				if (_testMode)
				{
					full += "&imode=2&iaction=2";
				}
				else
				{
					VxProject Project = (VxProject)GetProject(_projectId);
					// CAWI is tested before CATI, so a project flagged as both gets the CAWI form.
					if (Project.IsCAWI)
					{
						full = full + "&imode=2";
					}
					else if (Project.IsCATI)
					{
						// we need the guid in that case
						full = full + "&imode=3&iaction=18&sessionguid=" + GetSessionGuid();
					}
				}
			}
			return full;
		}

		/// <summary>
		/// full web url for refreshing the Period Quota - use this to offer users the URL to recalculate the quotas.
		/// </summary>
		public string GetWebProjectURLRecalculatePeriodQuota(uint _projectId)
		{
			string full = GetWebProjectServerURL(_projectId);
			if (full.Length > 0)
			{
				// Empty when the project has no web server domain.
				full = full + "/intweb.dll?imode=3&iaction=30&project=" + _projectId.ToString();
			}
			return full;
		}

		/// <summary>
		/// Retrieves the current user's corporate Id
		/// </summary>
		/// <returns></returns>
		public unsafe DirSrvCDLL.DSC_ITEM_STRUCT GetParentCompanyDesc(uint _Id)
		{
			DirSrvCDLL.DSC_ITEM_STRUCT dsItemDesc = new DirSrvCDLL.DSC_ITEM_STRUCT();

			// Tries the given item first, then item 0, which the library answers with a first
			// company. With neither, an empty description is returned; otherwise the native copy
			// is made and then freed.
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetParentCompany({1})", sessionHandle, _Id));
			if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
			var ptrItemDesc = DirSrvCDLL.DS_GetParentCompanyEx(_Id, sessionHandle);
			if (usePerfMonitor) { LogPerformanceStandard(); }

			// we failed to find the company from the specified item, querry for the first company then
			if (((int)ptrItemDesc.ToPointer()) == 0)
			{
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetParentCompany({1})", sessionHandle, 0));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                ptrItemDesc = DirSrvCDLL.DS_GetParentCompanyEx(0, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
			}

			// we were unable retrieve company information
			if (((int)ptrItemDesc.ToPointer()) == 0)
			{
				return dsItemDesc;
			}

            dsItemDesc = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(ptrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

			OutputDebugString("Freeing the description");

            DirSrvCDLL.DS_FreeMemory(ptrItemDesc.ToPointer());

			return dsItemDesc;
		}

		/// <summary>
		/// Retrieves the Id of the torrira company
		/// </summary>
		/// <returns></returns>
		public uint GetParentCompanyId(uint Id)
		{
			try
			{
                // Native errors are rethrown as a plain Exception with a fixed message.
                return DirSrvCDLL.DS_GetParentCompanyId(Id, sessionHandle);
			}
			catch
			{
				throw new Exception("GetParentCompanyId : DS_GetParentCompany failed.");
			}
		}

		public VoxDataList GetParentCompany(uint Id)
		{
			// An id of 0 gives null. In native mode the table holds one row, with an ID of 0 when
			// no company was found. Any exception becomes a plain Exception.
			if (Id == 0)
			{
				return null;
			}

			DataTable allitems = null;

			try
			{
				allitems = CreateBaseTable("BaseTable");

				if (string.IsNullOrEmpty(SQLCnxString))
				{
					DirSrvCDLL.DSC_ITEM_STRUCT dsItemDesc = GetParentCompanyDesc(Id);

					DataRow tableRow = allitems.NewRow();
					tableRow["ID"] = dsItemDesc.ID;
					tableRow["Name"] = dsItemDesc.Name;
					tableRow["NodeNotEmpty"] = dsItemDesc.NodeNotEmpty;
					tableRow["Status"] = dsItemDesc.ItemState;
					tableRow["ItemType"] = dsItemDesc.ItemType;
					tableRow["ParentID"] = dsItemDesc.ParentID;
					allitems.Rows.Add(tableRow);

					return new VoxDataList(allitems);
				}

				return DirSrvSqlProvider.GetParentCompany(this, Id);
			}
			catch
			{
				throw new Exception("GetParentCompany : DS_GetParentCompany failed.");
			}
		}

        public void NotifyProjectSettingsChanged(uint projectId)
		{
			// GetProject throws when the project cannot be loaded. The project is locked, and a
			// timestamp in yyyy/MM/dd HH:mm form is written to ProjectSettingsModified: on the
			// interviewer page for field projects, on the web page for CATI or CAWI ones. Other
			// projects are only locked and released.
			IVxProject prj = GetProject(projectId);
			uint retVal = StartModification(projectId);

			try
			{
				if (retVal != 0)
				{
					throw new DSItemModificationException("Unable to modify the specified project. \r\n" + GetErrorDescription(retVal));
				}

				if (prj.IsField || prj.IsCATI || prj.IsCAWI)
				{
					uint kind;
					if (prj.IsField)
					{
						kind = VxPageData.INTERVIEWER_PROJECT_PAGE_KIND;
					}
					else
					{
						kind = VxPageData.WEB_PROJECT_PAGE_KIND;
					}

                    VxLogger.Instance.LogDirSrvClientDebug(
                        String.Format("{2,11} - DS_SetStringItemPageField ({0}, Kind {1}, 'ProjectSettingsModified')", projectId, kind, sessionHandle)
                        );

					if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }

					DirSrvCDLL.DS_SetStringItemPageField(projectId, kind, "ProjectSettingsModified", DateTime.Now.ToString("yyyy/MM/dd HH:mm"), sessionHandle);

					if (usePerfMonitor) { LogPerformanceStandard(); }
				}
			}
			finally
			{
				StopModification(projectId);
			}
		}
		public IVoxDataList GetUserParentLists(uint UserID)
		{
			// Searches from the root for user lists that hold an alias to UserID, including
			// subfolders, and frees the array and the filter in finally blocks.
			DataTable parents = CreateBaseTable("BaseTable");

            DirSrvCDLL.DSC_FILTER_STRUCT filter = new DirSrvCDLL.DSC_FILTER_STRUCT();

			uint nbObjects = 0;

			filter.ItemOption.SubFolder = 1;
			filter.ItemOption.ContainingText = 0;            
            filter.ItemOption.ContainingAliasId = UserID;
            filter.ItemDescription.ItemType = VxItemType.TYPE_USERLIST;

			nint ptrFilter = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_FILTER_STRUCT>(filter));
			Marshal.StructureToPtr<DirSrvCDLL.DSC_FILTER_STRUCT>(filter, ptrFilter, false);
			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(string.Format("{3,11} - DS_GetGroupListItemDescByEx ({0}, Type {1},UserID {2})",
					rootnode.ID, VxItemType.TYPE_USERLIST, UserID, sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                IntPtr ptrItemDesc = DirSrvCDLL.DS_GetGroupListItemDescByEx(rootnode.ID, ptrFilter, ref nbObjects, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); LogPerformanceListBy(); }
				IntPtr arrayBase = ptrItemDesc;
				try
				{
                    for (int i = 0; i < (long)nbObjects; i++)
                    {
                        nint objPtrItemDesc = (nint)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));

                        DirSrvCDLL.DSC_ITEM_STRUCT userGroupStruct = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(objPtrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

                        // advance to next item
                        int Offset = ptrItemDesc.ToInt32();
                        Offset += Marshal.SizeOf(ptrItemDesc);
                        ptrItemDesc = new IntPtr((Int32)Offset);

                        DataRow parentRow = parents.NewRow();
                        parentRow["ID"] = userGroupStruct.ID;
                        parentRow["Name"] = userGroupStruct.Name;
                        parentRow["NodeNotEmpty"] = userGroupStruct.NodeNotEmpty;
                        parentRow["Status"] = userGroupStruct.ItemState;
                        parentRow["ItemType"] = userGroupStruct.ItemType;
                        parentRow["ParentID"] = userGroupStruct.ParentID;
                        parents.Rows.Add(parentRow);
                    }
				}
				finally
				{
					if (arrayBase.ToInt32() != 0)
					{
						DirSrvCDLL.DS_FreeArray(arrayBase, nbObjects);
					}
				}
			}
			finally
			{
				Marshal.FreeHGlobal(ptrFilter);
			}

			return new VoxDataList(parents);
		}

		// Get The Item Designation Structure
		public unsafe DirSrvCDLL.DSC_ITEM_STRUCT GetAliasRefDesc(uint id)
		{
            // Native path: a missing target gives a description holding only the alias id, and the
            // native copy is freed after reading. With a SQL connection string set, the provider
            // answers instead.
            DirSrvCDLL.DSC_ITEM_STRUCT dsItemDesc = new DirSrvCDLL.DSC_ITEM_STRUCT();
			if (string.IsNullOrEmpty(SQLCnxString))
			{
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetAliasRefDescriptionEx ({1})", sessionHandle, id));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                IntPtr ptrItemDesc = DirSrvCDLL.DS_GetAliasRefDescriptionEx(id, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }

                dsItemDesc = new DirSrvCDLL.DSC_ITEM_STRUCT();
				if (ptrItemDesc.ToPointer() == null)
				{
					dsItemDesc.ID = id;
				}
				else
				{
                    dsItemDesc = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(ptrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));
				}
				if (ptrItemDesc.ToInt32() != 0)
				{
                    DirSrvCDLL.DS_FreeMemory(ptrItemDesc.ToPointer());
				}
			}
			else
			{
				dsItemDesc = DirSrvSqlProvider.GetAliasRefDesc(this, id);
			}

			return dsItemDesc;
		}

		public uint GetAliasReferenceId(uint _aliasId)
		{
			// Native or SQL lookup of the alias target id, following the same routing rule as the
			// other reads.
			if (string.IsNullOrEmpty(SQLCnxString))
			{
				return DirSrvCDLL.DS_GetAliasRefId(_aliasId, SessionHandle);
			}

			return DirSrvSqlProvider.GetAliasReferenceId(this, _aliasId);
		}

		public unsafe int GetAliasReferenceType(uint _aliasId)
		{
			// Resolves the target id, then reads its description for the type. It returns 0 when
			// the target has no description.
			if (string.IsNullOrEmpty(SQLCnxString))
			{
				uint refid = GetAliasReferenceId(_aliasId);
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_GetItemDescriptionEx({1})", sessionHandle, refid));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                IntPtr ptrItemDesc = DirSrvCDLL.DS_GetItemDescriptionEx(refid, SessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
				if (((int)ptrItemDesc.ToPointer()) != 0)
				{
                    DirSrvCDLL.DSC_ITEM_STRUCT dsItemDesc = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(ptrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));
					OutputDebugString("Freeing the description");
                    DirSrvCDLL.DS_FreeMemory(ptrItemDesc.ToPointer());

					return (int)dsItemDesc.ItemType;
				}
				return 0;
			}

			return DirSrvSqlProvider.GetAliasReferenceType(this, _aliasId);
		}

		/// <summary>
		/// Retrieves the torrira item
		/// </summary>
		/// <param name="_id"></param>
		/// <returns></returns>
		public DirectoryItem GetItem(uint _id)
		{
			// No try block, so constructor failures reach the caller.
			return new DirectoryItem(this, _id);            
		}

		/// <summary>
		/// Retrieves an item in the hierarchy using its name
		/// </summary>
		/// <param name="_rootId"></param>
		/// <param name="_itemName"></param>
		/// <returns></returns>
		public uint GetItemIdByName(uint _rootId, uint _itemType, uint kind, uint pagetype, string _itemName)
		{
            // Filters by type, kind, page type and exact name under _rootId, and returns the ID of
            // the first item in the result, or 0 when nothing matches. The filter buffer is freed
            // in the finally block.
            DirSrvCDLL.DSC_FILTER_STRUCT dsFilter = new DirSrvCDLL.DSC_FILTER_STRUCT();

			IntPtr ptrItemDesc;
			uint retValue = 0;
			uint objectCount = 0;
			dsFilter.ItemDescription.ItemType = _itemType;
			dsFilter.ItemDescription.ProjectKind = kind;
			dsFilter.ItemDescription.ProjectType = pagetype;
			dsFilter.ItemDescription.Name = _itemName;

            nint ptrFilter = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_FILTER_STRUCT>(dsFilter));

			try
			{
				Marshal.StructureToPtr<DirSrvCDLL.DSC_FILTER_STRUCT>(dsFilter, ptrFilter, false);

				VxLogger.Instance.LogDirSrvClientDebug(string.Format("{5,11} - DS_GetGroupListItemDescByEx ({0}, Filter Type {1}, Kind {2},PageType {3}, Name '{4}')",
				  _rootId, _itemType, kind, pagetype, string.IsNullOrEmpty(_itemName) ? "" : _itemName, sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                ptrItemDesc = DirSrvCDLL.DS_GetGroupListItemDescByEx(_rootId, ptrFilter, ref objectCount, sessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); LogPerformanceListBy(); }

				if (objectCount > 0)
				{

                    nint objPtrItemDesc = (nint)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));

                    DirSrvCDLL.DSC_ITEM_STRUCT dsItemDesc = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(objPtrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

					retValue = dsItemDesc.ID;
				}

				if (ptrItemDesc.ToInt32() != 0)
				{
                    DirSrvCDLL.DS_FreeArray(ptrItemDesc, objectCount);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(ptrFilter);
			}


			return retValue;

		}

		public unsafe bool UserHasRightForObject(uint ObjectId, string sPermission)
		{
            // The library returns Size permission records of DSC_PERM_STRUCT size. Each record is
            // read at fixed offsets: the right code at 0, the object id at 4, and up to 50 name
            // bytes from 8. The name is decoded with Encoding.Default up to a zero byte and
            // compared case-sensitively.
            IntPtr ptrUserPermissions = IntPtr.Zero;
            nint tmpPermission = IntPtr.Zero;
            int Offset = 0;
			uint Size = 0;
			int chk;
			bool retVal = false;

			try
			{
                VxLogger.Instance.LogDirSrvClientDebug(string.Format("{0,11} - DS_GetUserRightsForObject ({1})",
                   sessionHandle, ObjectId));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                tmpPermission = DirSrvCDLL.DS_GetUserRightsForObject(ObjectId, ref Size, SessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }

				ptrUserPermissions = tmpPermission;

				if (Size > 0)
				{
                    int iSize = Marshal.SizeOf(default(DirSrvCDLL.DSC_PERM_STRUCT));
					byte[] bPerName = new byte[100];

					for (uint i = 0; i < Size; i++)
					{
						int iRightCODE = Marshal.ReadInt32(tmpPermission, (int)(Offset));
						int iObjID = Marshal.ReadInt32(tmpPermission, (int)(Offset + 4));

						chk = 0;
						for (int j = 0; j < 50; j++)
						{
							bPerName[j] = Marshal.ReadByte(tmpPermission, j + Offset + 8);
							if (bPerName[j] == 0 && chk == 0) chk = j;
						}

						string PerName = System.Text.Encoding.Default.GetString(bPerName, 0, chk);

						// A name equal to the requested permission, or to ALL, grants access and
						// stops the scan. For example, DoItemMessageAdv asks for READ.
						if (string.Compare(sPermission, PerName, false) == 0 || string.Compare("ALL", PerName, false) == 0)
						{
							retVal = true;
							break;
						}

						Offset = (int)(Offset + iSize);
					}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				// The permission block is freed in the finally block whether the scan matched, ran
				// out or threw.
				if (ptrUserPermissions != IntPtr.Zero)
				{
                    DirSrvCDLL.DS_FreeMemory(ptrUserPermissions.ToPointer());
					ptrUserPermissions = IntPtr.Zero;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Create a connection to the currently used database for projects
		/// </summary>
		/// <returns></returns>
		public VxDbClient CreateSystemDbClient()
		{
			// GetPrimarySqlServer may already fill the connection string itself, so it is tested
			// again before being built here. Each call returns a new client.
			if (SQLCnxString == null)         
			{
                IVxSQLServer primarySqlSrv = GetPrimarySqlServer();
                if (SQLCnxString == null)
				{
                    SQLCnxString = primarySqlSrv.SqlServer.GetConnectionString(primarySqlSrv.SystemDatabase, true);
				}
			}
            
            return new VxDbClient(VxDbType.Sql, SQLCnxString);
		}

		/// <summary>
		/// Retrieve projects languages
		/// </summary>
		/// <returns></returns>
		public DataTable Languages
		{
			get
			{
				// Filled once per process and shared by every instance; later reads return the
				// same table even after the connection string changes.
				if (m_languages == null)
				{
					VxDbClient dbClientInstance = CreateSystemDbClient();
                    DataSet dataSet = dbClientInstance.ExecuteStoredProc(SP_GETAVAILABLELANGUAGE, new VxDbParameter[]{
						new VxDbParameter(VxDbType.Sql, "@projectId", 0)});
					m_languages = dataSet.Tables[0];
				}

				return m_languages;
			}
		}

		public bool CreateProjectDatabase(uint _projectId)
		{
			// Never returns false: it returns true on code 0 and throws an Exception naming the
			// code otherwise.
			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_CreateProjectDatabase({1})", sessionHandle, _projectId));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                uint res = DirSrvCDLL.DS_CreateProjectDatabase(_projectId, SessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
				if (res == 0)
				{
					return true;
				}

				VxLogger.Instance.LogDirSrvClientDebug(string.Format("DS_CreateProjectDatabase({0}) failed with error {1}", _projectId, res));
				throw new Exception(string.Format("DS_CreateProjectDatabase failed with error {0}.", res));
			}
			catch (Exception ex)
			{
				throw ex;


			}
		}

		public bool CreateCompany(string _companyName)
		{
			// Same contract: true on success, an exception on any non-zero code.
			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_CreateCompany({1})", sessionHandle, _companyName));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
				uint res = DirSrvCDLL.DS_CreateCompany(_companyName, SessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
				if (res == 0)
				{
					return true;
				}

				throw new Exception(string.Format("DS_CreateCompany failed with error {0}.", res));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public bool DeleteCompany(uint _companyId)
		{
			// Same contract, without performance timing.
			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(String.Format("{0,11} - DS_DeleteCompany({1})", sessionHandle, _companyId));
				uint res = DirSrvCDLL.DS_DeleteCompany(_companyId, SessionHandle);
				if (res == 0)
				{
					return true;
				}

				throw new Exception(string.Format("DS_DeleteCompany failed with error {0}.", res));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Retrieve item(s) with the provided USM ID from the directory
		/// </summary>
		/// <param name="_usmId"></param>
		/// <returns></returns>
		public IVoxDataList GetItemWithUSMId(ulong _usmId, uint _itemType, string _context)
		{
			// Native path: pick a parent node, then search it recursively for items of _itemType
			// whose pages contain "USMId=<n>" without regard to case. For example, 77 searches for
			// USMId=77. Any exception gives null, and a parent of 0 gives an empty list.
			DataTable allitems = CreateBaseTable("BaseTable");

			if (string.IsNullOrEmpty(SQLCnxString))
			{
				DataRow tableRow;
                DirSrvCDLL.DSC_ITEM_STRUCT itemDescription;
                DirSrvCDLL.DSC_FILTER_STRUCT filter;
				IntPtr ptrFilter = IntPtr.Zero, ptrItemDesc = IntPtr.Zero;
				IntPtr objPtrItemDesc = IntPtr.Zero;
				uint objectCount = 0;
				uint parentNode = 0;

				try
				{
					itemDescription = new DirSrvCDLL.DSC_ITEM_STRUCT();

					// The system context searches node 2, and application items search node 1. Any
					// other context is first resolved to the application item with that name.
					if (string.Compare(SYSTEM_CONTEXT, _context, true) == 0)
					{
						parentNode = 2;
					}
					else if (_itemType == VxItemType.TYPE_APPLICATION_ITEM)
					{
						parentNode = 1;
					}
					else
					{
						//Determine the corporation
                        filter = new DirSrvCDLL.DSC_FILTER_STRUCT();

						filter.ItemDescription.ItemType = VxItemType.TYPE_APPLICATION_ITEM;
						filter.ItemDescription.ProjectKind = 0;
						filter.ItemDescription.ProjectType = 0;
						filter.ItemOption.SubFolder = 1;
						filter.ItemDescription.Name = _context;
						filter.ItemOption.SubFolder = 1;

                        ptrFilter = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_FILTER_STRUCT>(filter));
						Marshal.StructureToPtr<DirSrvCDLL.DSC_FILTER_STRUCT>(filter, ptrFilter, false);

						VxLogger.Instance.LogDirSrvClientDebug(string.Format("{2,11} - DS_GetGroupListItemDescByEx (0, Type {0}, Name '{1}')", VxItemType.TYPE_APPLICATION_ITEM, string.IsNullOrEmpty(_context) ? "" : _context, sessionHandle));
						if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                        ptrItemDesc = DirSrvCDLL.DS_GetGroupListItemDescByEx(0, ptrFilter, ref objectCount, sessionHandle);
						if (usePerfMonitor) { LogPerformanceStandard(); LogPerformanceListBy(); }
						Marshal.FreeHGlobal(ptrFilter);
						ptrFilter = IntPtr.Zero;
						IntPtr arrayBase = ptrItemDesc;

						// The company is accepted only when exactly one application item has that
						// name; zero or several leave the parent at 0.
						if (objectCount == 1)
						{
                            objPtrItemDesc = (nint)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));

                            itemDescription = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(objPtrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

							parentNode = itemDescription.ID;

							// advance to next item
							int Offset = ptrItemDesc.ToInt32();
							Offset += Marshal.SizeOf(ptrItemDesc);
							ptrItemDesc = new IntPtr((Int32)Offset);

							parentNode = itemDescription.ID;
						}

						if (arrayBase != IntPtr.Zero)
						{
                            DirSrvCDLL.DS_FreeArray(arrayBase, objectCount);
						}
						arrayBase = IntPtr.Zero;

					}

					if (parentNode != 0)
					{
                        filter = new DirSrvCDLL.DSC_FILTER_STRUCT();

						filter.ItemDescription.ItemType = _itemType;
						filter.ItemDescription.ProjectType = 0;
						// Users, gangs and application items each get a fixed page kind (10020,
						// 10009 and 10025); other types keep the filter's initial kind.
						if (VxItemType.TYPE_USER == _itemType)
						{
							filter.ItemDescription.ProjectKind = 10020;
						}
						else if (VxItemType.TYPE_GANG == _itemType)
						{
							filter.ItemDescription.ProjectKind = 10009;
						}
						else if (VxItemType.TYPE_APPLICATION_ITEM == _itemType)
						{
							filter.ItemDescription.ProjectKind = 10025;
						}
						filter.ItemOption.SubFolder = 1;
						filter.ItemOption.ContainingText = 1;
						filter.ItemOption.MatchCase = 0;
						filter.ItemOption.Text = String.Format("USMId={0}", _usmId);

                        ptrFilter = Marshal.AllocHGlobal(Marshal.SizeOf<DirSrvCDLL.DSC_FILTER_STRUCT>(filter));
						Marshal.StructureToPtr<DirSrvCDLL.DSC_FILTER_STRUCT>(filter, ptrFilter, false);

						objectCount = 0;
						VxLogger.Instance.LogDirSrvClientDebug(string.Format("{4,11} - DS_GetGroupListItemDescByEx ({0}, Type {1}, Kind {2} Text '{3}')", parentNode, _itemType, filter.ItemDescription.ProjectKind,
							string.IsNullOrEmpty(filter.ItemOption.Text) ? "" : filter.ItemOption.Text, sessionHandle));
						if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                        ptrItemDesc = DirSrvCDLL.DS_GetGroupListItemDescByEx(parentNode, ptrFilter, ref objectCount, sessionHandle);
						if (usePerfMonitor) { LogPerformanceStandard(); LogPerformanceListBy(); }
						Marshal.FreeHGlobal(ptrFilter);
						ptrFilter = IntPtr.Zero;
						IntPtr arrayBase = ptrItemDesc;

                        for (int i = 0; i < (long)objectCount; i++)
						{
                            objPtrItemDesc = (nint)Marshal.PtrToStructure(ptrItemDesc, typeof(IntPtr));

                            itemDescription = (DirSrvCDLL.DSC_ITEM_STRUCT)Marshal.PtrToStructure(objPtrItemDesc, typeof(DirSrvCDLL.DSC_ITEM_STRUCT));

							// advance to next item
							int Offset = ptrItemDesc.ToInt32();
							Offset += Marshal.SizeOf(ptrItemDesc);
							ptrItemDesc = new IntPtr((Int32)Offset);

							tableRow = allitems.NewRow();
							tableRow["ID"] = itemDescription.ID;
							tableRow["Name"] = itemDescription.Name;
							tableRow["NodeNotEmpty"] = itemDescription.NodeNotEmpty;
							tableRow["Status"] = itemDescription.ItemState;
							tableRow["ItemType"] = itemDescription.ItemType;
							tableRow["ParentID"] = itemDescription.ParentID;
							allitems.Rows.Add(tableRow);
						}

						if (arrayBase != IntPtr.Zero)
						{
                            DirSrvCDLL.DS_FreeArray(arrayBase, objectCount);
						}
						arrayBase = IntPtr.Zero;

					}
				}
				catch (Exception e)
				{
					VxLogger.Instance.LogDirSrvClientDebug("GetItemWithUSMId exception: " + e.Message);
					return null;
				}

				return new VoxDataList(allitems);
			}

			return DirSrvSqlProvider.GetItemWithUSMId(this, _usmId, _itemType, _context);
		}

		public uint CreateWebStore(string _name
                , uint _parentId
                , string _defaultExitUrl
                , string _description
                , int _inactivityLimit
                , string _language
                , int _maxCATIConn
                , int _maxCAWIConn
                , int _webServerNo)
		{
			// The id is unsigned, so this means 0: the new store then goes into the working
			// company's web store folder.
			if (_parentId <= 0)
			{
				_parentId = GetTopGroupWithKindForWorkingCompany(VxPageData.WEB_STORE_PAGE);
			}

			uint newId = CreateItem(_parentId
				, 12
				, VxPageData.WEB_STORE_PAGE
				, VxPageData.VXD_SINGLE_TYPE_PAGE
				, _name);
			if (newId > 0)
			{
				// Settings are stored through the store object and saved, and the store is then
				// made active if it is not already.
				VxWebStore webStore = (VxWebStore)GetWebStore(newId);
				webStore.DefaultExitURL = _defaultExitUrl;
				webStore.Description = _description;
				webStore.InactivityLimit = _inactivityLimit;
				webStore.Language = _language;
				webStore.MaxCatiConnections = _maxCATIConn;
				webStore.MaxIntConnections = _maxCAWIConn;
				webStore.WebServerNo = _webServerNo;
				webStore.Save();

                DirSrvCDLL.ItemState itemState = GetItemState(newId);
                if (itemState != DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE)
				{
					SetItemState(newId, DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE);
				}
			}
			return newId;
		}

		/// <summary>
		/// Returns the Id of the Hidden folder named "System"
		/// </summary>
		/// <returns></returns>
		public uint GetSystemProjectContainerId()
		{
			// Looks directly under the working company's kind-11001 top group for groups of kind
			// 11013 and returns the first one's ID, or 0. The match is by kind only; no name is
			// checked.
			uint topGID = this.GetTopGroupWithKindForWorkingCompany(11001);
			uint id = 0;

			DataTable hiddenFolderDt = GetDataListFromItemID(topGID, VxItemType.TYPE_GROUP, 11013, false).GetDataTable();
			if (hiddenFolderDt.Rows.Count > 0)
			{
				id = (uint)hiddenFolderDt.Rows[0]["ID"];
			}

			return id;
		}

		public bool ReloadRole(uint _usmRoleId)
		{
			try
			{
				// True on code 0; any other code throws with the library's description.
				VxLogger.Instance.LogDirSrvClientDebug(string.Format("{0,11} - DS_ReloadRole ({1})", sessionHandle, _usmRoleId));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                uint res = DirSrvCDLL.DS_ReloadRole(_usmRoleId, SessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
				if (res == 0)
				{
					return true;
				}

				throw new Exception(string.Format("DS_ReloadRole failed with error {0}: {1}.", res, GetErrorDescription(res)));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        public bool RefreshGroupRoles(ulong USMGroupId)
		{
			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(string.Format("{0,11} - DS_RefreshUserGroupRoles  ({1})", sessionHandle, USMGroupId));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                // The id is cast to 32 bits without a check, so 4294967297 would be sent as 1.
                uint res = DirSrvCDLL.DS_RefreshUserGroupRoles((uint)USMGroupId, SessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
				if (res == 0)
				{
					return true;
				}

				throw new Exception(string.Format("DS_RefreshUserGroupRoles failed with error {0}: {1}.", res, GetErrorDescription(res)));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		
		public unsafe bool BreakUSMLink(uint _id, uint _kind)
		{
			uint result = 0;
			uint usmServerId = 0;
			try
			{
				VxLogger.Instance.LogDirSrvClientDebug(string.Format("{2,11} - BreakUSMLink ({0}, Kind {1})", _id, _kind, sessionHandle));
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                // The USMId field is read, the item is locked, and the field is deleted. The
                // finally block cancels the modification when the delete failed and commits
                // otherwise, and the method returns whether the delete succeeded.
                usmServerId = DirSrvCDLL.DS_GetULongItemPageField(_id, _kind, "USMId", 0, &result, SessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }

				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                result = DirSrvCDLL.DS_StartItemModification(_id, SessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }

				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                result = DirSrvCDLL.DS_DeleteItemPageField(_id, _kind, "USMId", SessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
				return result == 0;
			}
			catch (Exception ex)
			{
				throw new Exception("BreakUSMLink exception: " + ex.Message);
			}
			finally
			{
				if (usePerfMonitor) { QueryPerformanceCounter(ref perfStartTime); }
                DirSrvCDLL.DS_StopItemModification(_id, Convert.ToByte(result != 0), SessionHandle);
				if (usePerfMonitor) { LogPerformanceStandard(); }
			}
		}

		/// <summary>
		/// Retrieve the projects using the provided questionnaire id
		/// </summary>
		/// <param name="_questionnaireId"></param>
		/// <returns></returns>
		public IVoxDataList GetProjectsUsingQuestionnaire(uint _questionnaireId)
		{
			// Finds the questionnaire's company, that company's kind-11001 project folder, and
			// then every project below it whose pages contain "QuestionnaireId=<id>". For example,
			// id 42 searches for QuestionnaireId=42.
			DirSrvCDLL.DSC_ITEM_STRUCT questDesc = GetParentCompanyDesc(_questionnaireId);

			uint projFolderId = GetTopGroupWithKind(questDesc.ID, 11001);

			IVoxDataList listProjects = GetDataListFromItemID(projFolderId, VxItemType.TYPE_GROUPACTION, 0, true, 0, "QuestionnaireId=" + _questionnaireId.ToString(), null);

			return listProjects;
		}

		/// <summary>
		/// Get dll version
		/// </summary>
		/// <returns></returns>
		public string GetDllVersion()
		{
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("DS_GetDllVersion()"));
            // The version text is copied from a library buffer; no session handle is needed.
            nint ptrValue = DirSrvCDLL.DS_GetDllVersion();
			string Value = Marshal.PtrToStringAnsi(ptrValue);

			return Value;
		}

		/// <summary>
		/// Get Corba server version
		/// </summary>
		/// <returns></returns>
		public string GetCorbaVersion()
		{
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("DS_GetCorbaVersion()"));
			IntPtr ptrValue = DirSrvCDLL.DS_GetCorbaVersion();
			string Value = Marshal.PtrToStringAnsi(ptrValue);

			return Value;
		}

		/// <summary>
		/// Get server version
		/// </summary>
		/// <returns></returns>
		public string GetServerVersion()
		{
			VxLogger.Instance.LogDirSrvClientDebug(String.Format("DS_GetServerVersion()"));
			IntPtr ptrValue = DirSrvCDLL.DS_GetServerVersion();
			string Value = Marshal.PtrToStringAnsi(ptrValue);

			return Value;
		}

		public bool WebProjectNameExist(string _name, int _webstoreId)
		{
			// True when any project anywhere under the root has the web page kind with page type 2
			// or 1, the given name, and page text "WebStoreId=<id>".
			DataTable similarNameRows = GetGroupListItemDescByAdvanced(new uint[] { VxItemType.TYPE_GROUPACTION }, VxPageData.WEB_PROJECT_PAGE_KIND, new uint[] { 2, 1 }, _name, "WebStoreId=" + _webstoreId.ToString()).GetDataTable();
			return similarNameRows.Rows.Count > 0;
		}

		public string GetWebMonitoringURL(uint _projectId, string _interviewSessionId)
		{
			// Uses this session's guid, so the link belongs to the signed-in user.
			return GetWebMonitoringURL(_projectId, _interviewSessionId, GetSessionGuid());
		}

		/// <summary>
		/// Used in respondent monitoring
		/// </summary>
		/// <param name="_projectId"></param>
		/// <param name="_interviewSessionId"></param>
		/// <param name="_sessionGUID"></param>
		/// <returns></returns>
		public string GetWebMonitoringURL(uint _projectId, string _interviewSessionId, string _sessionGUID)
		{
			string full = this.GetWebProjectServerURL(_projectId);
			if (full.Length > 0)
			{
				// Builds D/intweb.dll?IMODE=1&IACTION=1001 followed by the guid and interview id,
				// or "" when the project has no web server domain.
				full = full + "/intweb.dll?IMODE=1&IACTION=1001&SessionGUID=" + _sessionGUID + "&InterviewId=" + _interviewSessionId;
			}
			return full;
		}
		public uint GetSystemProjectsId(uint _companyId)
		{
			// Always answered by the SQL provider, whatever SQLCnxString holds.
			return DirSrvSqlProvider.GetSystemProjectsId(this, _companyId);
		}

		public bool IsSessionValid()
		{
			// Calls DS_GetBaseItemId directly, bypassing the cache, so a dead session is caught
			// even when the id was cached earlier.
			return CheckServerActive() && DirSrvCDLL.DS_GetBaseItemId(VxItemType.TYPE_WORKSTATIONLIST, sessionHandle) > 0;
		}

		public uint[] GetProjectWithDTSTasks(string taskType)
		{
			VxDbClient dbClientInstance = CreateSystemDbClient();
			// Returns the distinct parent ids of objects that have tasks of the given class name,
			// or of every class when the name is "". A null parent id becomes 0.
			DataSet dataSet = dbClientInstance.ExecuteQuery("select distinct o.parentid from tbltask t inner join tblobjects o on o.k_id = t.projectid where taskclassname=@className OR @className=''", new VxDbParameter[]{
					new VxDbParameter(VxDbType.Sql, "@className", taskType)});
			return dataSet.Tables[0].Rows.OfType<DataRow>().Select(k => (k[0] is System.DBNull) ? 0 : (uint)Convert.ToUInt64(k[0])).ToArray();
		}

		#endregion
		#endregion

		#region inner classes
		/// <summary>
		/// Guards the load flag with a lock. A failed load (non-zero code) or an exception leaves
		/// the flag false, so the next login tries again; exceptions are only written to the trace.
		/// </summary>
		private class CHLoader
		{
			private bool loaded;
			private object syncRoot = new object();

			public void UnLoad()
			{
				lock (syncRoot)
				{
					if (loaded)
					{
						VxLogger.Instance.LogWarning("Unloading corba helper....");
						DirSrvCDLL.CH_UnloadDll();
						loaded = false;
					}
				}
			}

            public void Load(string _namingServiceAddress)
            {
				var trace = VxLogger.Instance.StartTrace(typeof(DirectoryServerClient), "CHLoader.Load namingServiceAddress=" + _namingServiceAddress);
				try {
					lock (syncRoot) {
						trace.Add("loaded=" + loaded.ToString());
						if (!loaded) {
							uint result = DirSrvCDLL.CH_LoadDll(_namingServiceAddress);
							loaded = result == 0;
							trace.Add("DirSrvCDLL.CH_LoadDll - res:" + result.ToString() + ", loaded:" + loaded.ToString());
						}
					}
				} catch (Exception ex) {
					trace.Add("Exception occured loading CH" + ex.ToString());
				} finally {
					trace.End();
				}
			}
		}
		#endregion

		#region public enums

		public enum ObjectStatus
		{
			Unknown = 0,
			Stop = 1,           //ITEM_STOP is identical to ITEM_STOP_REC
			Paused = 2,
			Active = 3,  //ITEM_ACTIVE is identical to ITEM_ACTIVE_REC
		}

        /// <summary>
        /// One kind for GetObjectsAdvanced. _types must not be null; an empty array sends a zero
        /// page-type pointer, meaning any page type of that kind.
        /// </summary>
        public struct ItemKind
        {
            public uint _kind;
            public uint[] _types;
        }
        #endregion
    }
}
