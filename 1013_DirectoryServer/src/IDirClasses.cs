/*
 * Declares the contracts for directory items such as users, machines, servers, projects,
 * questionnaires, stores, profiles, reports and settings, plus three delegate types for server
 * state changes and callbacks. Each interface carries a fixed GUID through
 * System.Runtime.InteropServices. Every interface extends IDirectoryItem and restates one shared
 * member set: identity and state (ID, ParentID, Name, Type, Status), access to per-kind pages
 * keyed by uint, and Save. The specialised contracts form chains: IVxMachine sits under IVxServer,
 * IVxWorkStation and IVxMobileDevice; IVxServer sits under the Pronto, SQL and synchronization
 * server contracts; IVxProject sits under the interviewer field and supervisor project contracts;
 * and IVxStore sits under IVxWebStore.
 */
using static DirectoryServer.DirSrvCDLL;
using System;
using System.Runtime.InteropServices;
using Torrira.Common.Collections;

namespace DirectoryServer
{
    /// <summary>
    /// Extends IVxProject and adds the item's SQL server and categories. Its shared members restate
    /// those of IVxProject, so one public member on an implementing class satisfies every
    /// declaration with the same signature.
    /// </summary>
    [Guid("D3F9BD2E-4B84-4aad-84C1-8F7CD6452D6E")]
    public interface IVxInterviewerField : IVxProject, IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        /// <summary>
        /// GetKindCount is a property, read without parentheses. Together with GetKind(int) it lets
        /// a caller walk the item's kinds by index, while HasKind(uint) tests for one kind
        /// directly.
        /// </summary>
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        /// <summary>
        /// Besides the page kind and property name, the caller passes a defaultvalue with every
        /// lookup. Which cases return it is decided by the implementation.
        /// </summary>
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        /// <summary>
        /// Save reports its outcome through its bool result, so callers need to check it.
        /// </summary>
        bool Save();
        IVxQuestionnaire Questionnaire();
        IVoxDataList GetAgents();
        /// <summary>
        /// SQLServer and Categories are read-only and are the only members this contract adds
        /// beyond IVxProject.
        /// </summary>
        IVxSQLServer SQLServer { get; }
        IVoxDataList Categories { get; }
    }

    /// <summary>
    /// Base contract for machines. Code typed to IVxMachine accepts workstations, mobile devices
    /// and every server subtype.
    /// </summary>
    [Guid("269BFA6F-223E-48aa-BA6C-A8E9B611AF5F")]
    public interface IVxMachine : IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
    }

    [Guid("0A4597D1-2528-4ed5-99BC-9FAFBAECC7B0")]
    public interface IVxMobileDevice : IVxMachine, IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        /// <summary>
        /// SynchronizationServerId gives the raw id, and SynchronizationServer gives the resolved
        /// IVxSynchronizationServer object.
        /// </summary>
        uint SynchronizationServerId { get; }
        IVxSynchronizationServer SynchronizationServer { get; }
        uint UserId { get; }
        /// <summary>
        /// Both synchronization key properties are read-only. The current key can be changed only
        /// through SetCurrentSynchronizationKey, and the last key has no setter at all.
        /// </summary>
        uint CurrentSynchronizationKey { get; }
        uint LastSynchronizationKey { get; }
        void SetCurrentSynchronizationKey(uint key);
        /// <summary>
        /// Installed projects come back as an ISortedListEx, while projects for the associated user
        /// come back as an IVoxDataList, so the two results are walked differently.
        /// </summary>
        ISortedListEx GetInstalledProjects();
        IVoxDataList GetProjectsForAssociatedUser();
    }

    [Guid("4E60B1BB-98DE-48BB-8C43-0D58373CFD00")]
    public interface IVxPermissionsSet : IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        /// <summary>
        /// Permissions is read-only and returns an array of DSC_PERM_STRUCT.
        /// </summary>
        DSC_PERM_STRUCT[] Permissions { get; }
    }

    [Guid("0DA2552B-E3A2-47CF-A29D-651562CFAB35")]
    public interface IVxProfile : IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        /// <summary>
        /// TemplateId is a uint, like the ID and ParentID values of the other contracts.
        /// </summary>
        uint TemplateId { get; }
    }

    /// <summary>
    /// Base contract for projects, extended by IVxInterviewerField and IVxSupervisorProject. It
    /// adds access to the questionnaire and the agents.
    /// </summary>
    [Guid("903F8D4A-3C3A-45e8-BCDF-347631BC115D")]
    public interface IVxProject : IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        /// <summary>
        /// Questionnaire is declared as a method rather than a property, so callers invoke it with
        /// parentheses.
        /// </summary>
        IVxQuestionnaire Questionnaire();
        IVoxDataList GetAgents();
        /// <summary>
        /// The four mode flags are independent properties, and nothing in the contract stops more
        /// than one of them from being true.
        /// </summary>
        bool IsCATI { get; }
        bool IsCAWI { get; }
        bool IsCAPI { get; }
        bool IsField { get; }
    }

    /// <summary>
    /// Extends IVxGroup and adds no members beyond the shared set.
    /// </summary>
    [Guid("5575161A-8E5E-474c-8B10-406536BFA078")]
    public interface IVxProjectContainer : IVxGroup, IDirectoryItem
    {
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
    }

    [Guid("998F59BC-DF87-451f-832A-0FBD0FE5E0C3")]
    public interface IVxProntoServer : IVxServer, IVxMachine, IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        /// <summary>
        /// LineGroup and LineGroupName are separate arrays. The contract does not tie their lengths
        /// or order together, so pairing them by index relies on the implementation.
        /// </summary>
        string[] LineGroup { get; }
        string[] LineGroupName { get; }
    }

    [Guid("8E212E57-4851-4bd6-B3DA-748EA3278637")]
    public interface IVxQuestionnaire : IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        /// <summary>
        /// Unlike most contracts here, these five properties are read-write.
        /// </summary>
        string QUEName { get; set; }
        string ComputerName { get; set; }
        /// <summary>
        /// LastAccessed is a string rather than a DateTime, so its format comes from the
        /// implementation. LastUserId is an int while item IDs are uint, so comparing it with
        /// IVxUser.ID needs a conversion.
        /// </summary>
        string LastAccessed { get; set; }
        int StateValue { get; set; }
        int LastUserId { get; set; }
    }

    [Guid("B70D79DF-4815-474e-9DBC-102D81E530E3")]
    public interface IVxReport : IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
    }

    /// <summary>
    /// Connection details for an SQL server, exposed both as plain properties and as a
    /// Torrira.Common.Sql.ISqlServer.
    /// </summary>
    [Guid("A3BD0400-C9D4-4324-A031-913DCDED9E0C")]
    public interface IVxSQLServer : IVxServer, IVxMachine, IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        /// <summary>
        /// ServerNumber is the only settable member here; every connection detail below is
        /// read-only.
        /// </summary>
        int ServerNumber { get; set; }
        string HostName { get; }
        string NamedInstance { get; }
        int Port { get; }
        string UserName { get; }
        string Password { get; }
        /// <summary>
        /// UseWindowsAuthentication sits beside UserName and Password, and which of them a
        /// connection uses is left to the implementation.
        /// </summary>
        bool UseWindowsAuthentication { get; }
        string SystemDatabase { get; }
        Torrira.Common.Sql.ISqlServer SqlServer { get; }
    }

    /// <summary>
    /// Intermediate contract between IVxMachine and the three server contracts; it adds no members
    /// of its own.
    /// </summary>
    [Guid("509F3B72-DD6B-481a-BFEC-4423FCE87EBE")]
    public interface IVxServer : IVxMachine, IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
    }

    [Guid("8EA09B87-F038-4c92-BC5D-F45B3019F455")]
    public interface IVxSimuationSettings : IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        /// <summary>
        /// All seven settings are read-write. DelayBetweenQuestions is a double and
        /// AnswerDistribution a string, so their units and format come from the implementation.
        /// </summary>
        int NumberOfRecordsToSimulate { get; set; }
        double DelayBetweenQuestions { get; set; }
        bool EnableBackwardSkips { get; set; }
        bool CreateNewRecords { get; set; }
        int SimulationSeed { get; set; }
        int AgentId { get; set; }
        string AnswerDistribution { get; set; }
    }

    /// <summary>
    /// Base contract for stores, extended by IVxWebStore; it adds no members.
    /// </summary>
    [Guid("C0A86B67-C60A-42ef-B5E2-34F3E4EE01F6")]
    public interface IVxStore : IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
    }

    [Guid("E93F59B7-AB65-46dc-86CB-258DF539C678")]
    public interface IVxSupervisorProject : IVxProject, IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        IVxQuestionnaire Questionnaire();
        IVoxDataList GetAgents();
        /// <summary>
        /// GetProjectsToMonitor returns a whole list, while ProjectCanBeMonitored checks a single
        /// project by its uint id.
        /// </summary>
        ISortedListEx GetProjectsToMonitor();
        bool ProjectCanBeMonitored(uint projectid);
    }

    /// <summary>
    /// Adds a read-only Address. IVxMobileDevice.SynchronizationServer returns this type.
    /// </summary>
    [Guid("94EAD20D-A406-4e4c-97C0-9008668EB015")]
    public interface IVxSynchronizationServer : IVxServer, IVxMachine, IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        string Address { get; }
    }

    [Guid("C8ECCE33-F87E-431a-8234-5E59CA36FEA8")]
    public interface IVxUser : IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        int TimeZone { get; set; }
        /// <summary>
        /// The password and trust flags are bytes rather than bools, so callers compare them with
        /// numbers. AccountLock is read-only, unlike the three flags before it.
        /// </summary>
        byte MustChangePsw { get; set; }
        byte CannotChangePsw { get; set; }
        byte NeverExpirePsw { get; set; }
        byte AccountLock { get; }
        string UserName { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string LogInDomain { get; set; }
        /// <summary>
        /// FullName has no setter, unlike FirstName and LastName.
        /// </summary>
        string FullName { get; }
        string Title { get; set; }
        string Description { get; set; }
        string EmailAddress { get; set; }
        string Language { get; set; }
        string Password { get; set; }
        uint PreferedSupervisorProjectId { get; set; }
        /// <summary>
        /// IsAlias, UserDescriptionId, LinkedId and USMId are read-only.
        /// </summary>
        bool IsAlias { get; }
        uint UserDescriptionId { get; }
        byte Trusted { get; set; }
        string LDAPdomain { get; set; }
        uint LinkedId { get; }
        uint USMId { get; }
    }

    [Guid("7BFD6F04-88A2-4699-812E-A2EE6B8183F6")]
    public interface IVxWebStore : IVxStore, IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        string DefaultExitURL { get; set; }
        int InactivityLimit { get; set; }
        string Language { get; set; }
        int MaxIntConnections { get; set; }
        int MaxCatiConnections { get; set; }
        /// <summary>
        /// WebServerName and WebServerID are both settable, and the contract does not keep them in
        /// step.
        /// </summary>
        string WebServerName { get; set; }
        uint WebServerID { get; set; }
        string Description { get; set; }
    }

    [Guid("284F4E03-8721-4cac-8E80-302BA7CBCD86")]
    public interface IVxWorkStation : IVxMachine, IDirectoryItem
    {
        uint ID { get; }
        uint ParentID { get; }
        string Name { get; }
        int Type { get; }
        DirectoryServer.DirectoryServerClient.ObjectStatus Status { get; }
        int GetKindCount { get; }
        string GetPage(uint pagekind);
        ISortedListEx GetPageProperties(uint pagekind);
        string GetPagePropertyValue(uint pagekind, string property, string defaultvalue);
        uint GetPageState(uint pagekind);
        uint GetPageType(uint kind);
        uint GetKind(int index);
        bool HasKind(uint kind);
        bool Save();
        int StationNo { get; set; }
        int ProntoId { get; set; }
        bool AllowRemote { get; set; }
        bool StationAutomatic { get; set; }
        int RemoteProject { get; set; }
        string ComputerName { get; set; }
        /// <summary>
        /// VoipEnabled and IpAddress are read-only, while the monitoring address and port, the
        /// phone number and the other station settings are read-write.
        /// </summary>
        bool VoipEnabled { get; }
        string IpAddress { get; }
        string UserName { get; set; }
        string MonitoringIpAddress { get; set; }
        string StationPhoneNumber { get; set; }
        int MonitoringPortNumber { get; set; }
        int TimeZone { get; set; }
    }

    /// <summary>
    /// Handler shape for server state changes: the sender is the DirectoryServerClient, and Active
    /// carries its state.
    /// </summary>
    public delegate void ServerStateChangedDelegate(DirectoryServerClient oSender, bool Active);
    /// <summary>
    /// Takes a raw IntPtr and returns an int. If an instance is handed to unmanaged code, managed
    /// code must keep a reference to it for as long as it may be called, or the garbage collector
    /// can reclaim it.
    /// </summary>
    public delegate int StdEventCallBackFunc(IntPtr callBack);
    /// <summary>
    /// Takes no arguments and returns an int.
    /// </summary>
    public delegate int StdFindAndLostServerFct();
}
