/*
 * Dual COM contract for a client session against the directory server: it logs in directly or by
 * attaching to a session GUID handle, reads and writes session variables, and walks the item tree
 * from the root id. Typed wrappers for groups, users, projects, stores and servers are fetched by
 * uint id, while listings come back as IVoxDataList. Changes go through item pages, item states,
 * server settings and modification brackets. Notifications arrive through the id-based DS_Item
 * events and a separate server-state event.
 */
using static DirectoryServer.DirSrvCDLL;
using System;
using System.Runtime.InteropServices;
using Torrira.Common.Collections;

namespace DirectoryServer
{
    /// <summary>
    /// The fixed GUID and dual interface type let COM clients bind either through the vtable or
    /// late through IDispatch, so member order and signatures here are part of that binary
    /// contract.
    /// </summary>
    [Guid("E05E9549-53F9-4f8A-A677-BFC5FF34E6F4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDirectoryServerClient
    {
        /// <summary>
        /// Takes a server name, a session GUID handle and a server id, whereas the parameterless
        /// Login takes nothing and returns its own int.
        /// </summary>
        int LoginSessionManager(string ServerName, string SessionGuidHandle, uint ServerId);

        int Login();

        void Logout();

        void BindEvents();

        void BindEvents(uint eventMask);

        string GetSessionGuid();

        int SetSessionVariable(string SessionGUIDptr, string VariableName, string VariableValue);

        string GetSessionVariable(string SessionGUIDptr, string VariableName);

        ISortedListEx GetSessionVariables(string SessionGUIDptr);

        string GetActiveSessions(ISortedListEx Variables);

        uint GetRootNodeId();

        IVoxDataList GetGroups();

        IVoxDataList GetGroups(uint groupID);

        IVoxDataList GetProjects();

        IVoxDataList GetProjects(uint groupID);

        IVoxDataList GetPhoneTemplates(uint contextId);

        /// <summary>
        /// Lists the items below the given base id; GetRootNodeId supplies a starting point for
        /// walking the whole tree.
        /// </summary>
        IVoxDataList GetItems(uint baseItemID);

        IVoxDataList GetAgentActiveProjects(uint UserID, uint kind, uint type);

        IVoxDataList GetAgentProjectsAdvanced(uint UserID, uint kind, uint[] typelist, uint[] statelist);

        IVoxDataList GetStores();

        IVoxDataList GetStores(uint groupID);

        IVxStore GetStore(uint id);

        IVoxDataList GetWebStores();

        IVoxDataList GetWebStores(uint groupID);

        IVxWebStore GetWebStore(uint id);

        /// <summary>
        /// Pages are addressed by item id plus a uint page kind; PhoneTemplate reads kind 10015
        /// through GetItemPageProperties and looks up its StreamData entry in the returned list.
        /// </summary>
        string GetItemPage(uint itemid, uint pagekind);

        ISortedListEx GetItemPageProperties(uint itemid, uint pagekind);

        uint GetItemPageState(uint id, uint pagekind);

        IVxGroup GetGroup(uint id);

        IVxUser GetUser(uint id);

        IVxProject GetProject(uint id);

        IVxInterviewerField GetInterviewerField(uint id);

        IVxQuestionnaire GetQuestionnaire(uint id);

        IVxBlackBerryDevice GetBlackBerryDevice(uint id);

        IVxCategory GetCategory(uint id);

        IVxReport GetReport(uint id);

        IVxReport CreateReport(uint parentid, string name);

        /// <summary>
        /// The page-level variant adds the page kind as a last argument, after the state.
        /// </summary>
        void SetItemState(uint itemid, ItemState state);

        void SetItemPageState(uint itemid, ItemState state, uint kind);

        /// <summary>
        /// Connection settings come as getter and setter pairs for naming service address, server
        /// name, user name, context and password.
        /// </summary>
        string GetNamingServiceAdress();

        string GetServerName();

        string GetUserName();

        string GetContext();

        string GetPassword();

        void SetNamingServiceAdress(string value);

        void SetServerName(string value);

        void SetUserName(string value);

        void SetContext(string value);

        void SetPassword(string value);

        /// <summary>
        /// Server configuration items are keyed by kind, page type and server name;
        /// GetServerConfigId takes the same triple as CreateServerItem.
        /// </summary>
        uint CreateServerItem(uint kind, uint pagetype, string servername);

        IVxServer GetServerById(uint id);

        IVxServer GetServerByName(string servername);

        string GetStringItemPageField(uint id, uint pagekind, string fieldname, string defaultvalue);

        uint GetServerConfigId(uint kind, uint pagetype, string servername);

        uint GetSystemItemId();

        uint WriteServerSettings(uint serverid, uint kind, string fieldname, string fieldvalue);

        /// <summary>
        /// PhoneTemplate.Save shows the expected use: write only when StartModification returns 0,
        /// and call StopModification in a finally block so the item is released even if the write
        /// throws.
        /// </summary>
        uint StartModification(uint id);

        uint StopModification(uint id);

        /// <summary>
        /// Overload with a cancel flag; the single-argument form is the one PhoneTemplate.Save
        /// calls after writing.
        /// </summary>
        uint StopModification(uint id, bool cancel);

        uint GetSessionHandle();

        IVxUser GetSessionUser();

        IVxSQLServer GetPrimarySqlServer();

        uint GetUserRight(uint id);

        uint GetItemType(uint id);

        string GetErrorDescription(uint ErrorCode);

        /// <summary>
        /// Both broadcast forms take the same item id, item kind, event type and description; the
        /// second adds an array of FieldModification entries.
        /// </summary>
        uint BroadcastEvent(uint itemid, uint itemkind, uint eventtype, string description);

        uint BroadcastEventField(uint itemid, uint itemkind, uint eventtype, string description, FieldModification[] fieldModifications);

        /// <summary>
        /// Events typed with the id-based delegates; IDirectoryServerClientEvents declares sink
        /// methods with the same parameters for IDispatch clients.
        /// </summary>
        event DS_ItemPageModifiedEventHandler OnItemPageModified;

        event DS_ItemPageCreatedEventHandler OnItemPageCreated;

        event DS_ItemPageDeletedEventHandler OnItemPageDeleted;

        event DS_ItemNameModifiedEventHandler OnItemNameModified;

        event DS_ItemDeletedEventHandler OnItemDeleted;

        event DS_ItemCreatedEventHandler OnItemCreated;

        event DS_ItemMovedEventHandler OnItemMoved;

        event DS_ItemStateChangedEventHandler OnItemStateChanged;

        uint SelectInterviewerField(string language);

        IVoxDataList GetAgents(uint projectId);

        IVxGroup CreateGroup(uint parentid, string name);

        IVxWorkStation GetWorkStation(uint id);

        IVoxDataList GetIntWebServersList();

        VxSupervisorProject GetSupervisorProject(uint id);

        IVoxDataList GetSupervisorProjects();

        IVoxDataList GetSupervisorProjects(uint groupID);

        void SetUserDescription(uint userId, IVxUser iUser);

        uint CopyItem(uint SourceParentId, uint IdToCopy, string name);

        VoxDataList GetDataListFromItemID(uint baseItemID, uint itemType, uint itemKind, bool subfolders, uint pagetype);

        /// <summary>
        /// Server state notification uses its own delegate type rather than one of the DS_Item
        /// handlers.
        /// </summary>
        event ServerStateChangedDelegate OnServerStateChanged;

        uint SelectWebProjectWithQuestionnaire(string language, uint questionnaireId);
        void SetWorkingCompanyForSelectedItem(uint _itemId);
        IVxCaseServer GetCaseServer(uint id);
        bool UserHasRightForObject(uint ObjectId, string sPermission);
        IVxProntoServer GetProntoServer(uint id);
        uint CreateWebStore(string _name, uint _parentId, string _defaultExitUrl, string _description, int _inactivityLimit, string _language, int _maxCATIConn, int _maxCAWIConn, int _webServerNo);
    }
}
