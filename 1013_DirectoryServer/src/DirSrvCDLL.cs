/*
 * Declares the managed side of a native directory-service client: struct layouts the marshaler
 * copies to and from native memory, enums and numeric constants for kinds, types, states and
 * result codes, and P/Invoke entry points into two native DLLs. DS_BindMultiUser,
 * DS_BindSessionManager and DS_RestoreSession write a UInt32 session handle through a ref
 * parameter. Most other entry points take a handle of that type as their last argument. Results
 * come back as integer codes or as IntPtr blocks that the marshaler neither copies nor frees.
 * GetErrorDescription turns a code into text, and GetErrorId maps such text back to a code by
 * substring search.
 */
using System;
using System.Runtime.InteropServices;

namespace DirectoryServer
{
    public partial class DirSrvCDLL
    {
        /// <summary>
        /// Pack = 8 shrinks nothing here because the widest field is 4 bytes. ObjectId sits at
        /// offset 0 and bGranted at 4, and the struct is padded to 8 bytes. An array passed to
        /// DS_SetProfileObjects therefore has an 8-byte stride that the native side must share.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct DSC_PROFILE_OBJECT_STRUCT
        {
            public UInt32 ObjectId;
            /// <summary>
            /// The flag is a single Byte rather than a bool. A bool field in a marshaled struct
            /// defaults to a 4-byte Win32 BOOL, which would shift every later offset.
            /// </summary>
            public Byte bGranted;
        }

        /// <summary>
        /// No StructLayout is given, but C# structs default to sequential layout, so fields go out
        /// in declaration order. The two LPStr fields are stored natively as pointers to ANSI
        /// strings, so the native record holds addresses, not the text itself.
        /// </summary>
        public struct DSC_FIELD
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public String Name;
            [MarshalAs(UnmanagedType.LPStr)]
            public String NewValue;
            public UInt32 ModifType;
        }

        /// <summary>
        /// Year takes 2 bytes and Month and Day take one each, giving a 4-byte struct with no
        /// padding.
        /// </summary>
        public struct DSC_DATE
        {
            public UInt16 Year;
            public Byte Month;
            public Byte Day;
        }

        /// <summary>
        /// Three single-byte fields come before a UInt16, so sequential layout inserts one padding
        /// byte. Hour, Minute and Second sit at offsets 0 to 2, Milliseconds sits at 4, and the
        /// struct is 6 bytes. Reordering the fields would change the offsets the native side reads.
        /// </summary>
        public struct DSC_TIME
        {
            public Byte Hour;
            public Byte Minute;
            public Byte Second;
            public UInt16 Milliseconds;
        }

        /// <summary>
        /// The size depends on pointer width. Two string pointers and a UInt32, padded to pointer
        /// alignment, make 24 bytes in a 64-bit process and 12 in a 32-bit one.
        /// </summary>
        public struct DSC_USER_INFO
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public String Name;
            [MarshalAs(UnmanagedType.LPStr)]
            public String Context;
            public UInt32 UserId;
        }

        /// <summary>
        /// UnmanagedType.Struct on a struct field embeds it by value. DSC_DATE, DSC_TIME and
        /// DSC_USER_INFO are therefore copied inline into the native record instead of being
        /// referenced through pointers.
        /// </summary>
        public struct DSC_EVENT
        {
            [MarshalAs(UnmanagedType.Struct)]
            public DSC_DATE Date;
            [MarshalAs(UnmanagedType.Struct)]
            public DSC_TIME Time;
            [MarshalAs(UnmanagedType.Struct)]
            public DSC_USER_INFO User;
            public UInt32 Id;
            public UInt32 PId;
            public UInt32 Kind;
            [MarshalAs(UnmanagedType.LPStr)]
            public String Description;
            public UInt32 Type;
        }

        /// <summary>
        /// Holds a complete DSC_EVENT plus an IntPtr and a count. Because ModificationList is a raw
        /// IntPtr, the marshaler copies only the address. Whatever block it names has to be
        /// allocated, filled and kept valid by managed code for as long as native code reads it.
        /// </summary>
        public struct DSC_EVENT_FIELD
        {
            public DSC_EVENT   BasicEvent;
            public IntPtr      ModificationList;
            public UInt32      ArrayCount;
        }

        /// <summary>
        /// Uses the same pointer-plus-count pattern. PageTypeList is an unmarshaled address, and
        /// PageTypeCount is the only record of how many entries lie behind it.
        /// </summary>
        public struct DSC_KIND_ELEMENT
        {
            public UInt32 PageKind;
            public IntPtr PageTypeList;
            public UInt32 PageTypeCount;
        }

        /// <summary>
        /// Four UInt32 fields make 16 bytes with no padding. DS_RegisterClientStdEvent takes this
        /// struct by ref, so the native side receives its address rather than a copy.
        /// </summary>
        public struct DSC_EVENT_FILTER
        {
            public UInt32 Id;
            public UInt32 Kind;
            public UInt32 EventMask;
            public UInt32 Format;
        }

        /// <summary>
        /// DS_ReleaseCallBackEvent takes this struct by value, so the whole record is copied onto
        /// the native call, including the Data address. RegisterHandle has the same UInt32 type
        /// that DS_RegisterClientStdEvent writes through its ref parameter.
        /// </summary>
        public struct DSC_CALL_BACK_EVENT
        {
            public UInt32 EventFormat;
            public UInt32 RegisterHandle;
            public IntPtr Data;
        }

        /// <summary>
        /// Code is an inline ANSI buffer of 50 bytes, and the marshaler keeps the last byte for the
        /// terminator. At most 49 characters survive, and longer codes are cut off. With the two
        /// UInt32 fields, 58 bytes round up to a marshaled size of 60.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct DSC_PERM_STRUCT
        {
            public UInt32 ObjectType;
            public UInt32 ObjectSubType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public String Code;
        }

        /// <summary>
        /// Adds a 256-byte inline Description to the DSC_PERM_STRUCT fields. The fields total 4 + 4
        /// + 50 + 256 = 314 bytes, padded to 316. Code keeps offset 8, so the first 58 bytes match
        /// DSC_PERM_STRUCT exactly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct DSC_PERM_DESC_STRUCT
        {
            public UInt32 ObjectType;
            public UInt32 ObjectSubType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public String Code;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String Description;
        }

        /// <summary>
        /// Id sits at offset 0 and a 100-byte inline name at 4, for 104 bytes with no padding. Name
        /// holds at most 99 characters plus its terminator.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct DSC_COMPANY_DESC_STRUCT
        {
            public UInt32 Id;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public String Name;
        }

        /// <summary>
        /// Text is a 256-byte inline ANSI buffer at offset 4, so ContainingAliasId lands at 260 and
        /// the struct is 264 bytes. The four flags are single bytes, not 4-byte BOOLs.
        /// </summary>
        public struct DSC_FILTER_OPTION_STRUCT
        {
            public Byte MatchCase;
            public Byte SubFolder;
            public Byte WholeWord;
            public Byte ContainingText;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String Text;
            public UInt32 ContainingAliasId;
        }

        /// <summary>
        /// Same fields as DSC_FILTER_OPTION_STRUCT, but Text is a fixed buffer of 256 two-byte
        /// chars, 512 bytes in all. ContainingAliasId moves to offset 516 and the struct grows to
        /// 520 bytes, so the two versions cannot be swapped in native memory. Every field here is
        /// blittable, so this struct can be handed over by address without marshaler copying.
        /// </summary>
        public struct DSC_FILTER_OPTION_STRUCT_2
        {
            public Byte MatchCase;
            public Byte SubFolder;
            public Byte WholeWord;
            public Byte ContainingText;
            /// <summary>
            /// A fixed buffer can only be accessed in an unsafe context, through a pointer from a
            /// fixed statement or on a struct already in unmovable memory. Its text is UTF-16, and
            /// nothing writes a terminator automatically.
            /// </summary>
            public unsafe fixed char Text[256];
            public UInt32 ContainingAliasId;
        }

        /// <summary>
        /// Marshaled offsets are ID 0, ParentID 4, Name 8, Path 264, ItemType 520 and NodeNotEmpty
        /// 524. Three padding bytes follow, then ProjectKind 528, ProjectType 532, ItemState 536
        /// and ItemLock 540. Rounding to 4-byte alignment gives 544 bytes in total.
        /// </summary>
        public struct DSC_FILTER_ITEM_STRUCT
        {
            public UInt32 ID;
            public UInt32 ParentID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String Path;
            public UInt32 ItemType;
            public Byte NodeNotEmpty;
            public UInt32 ProjectKind;
            public UInt32 ProjectType;
            public UInt32 ItemState;
            public Byte ItemLock;
        }

        /// <summary>
        /// Serializable only affects .NET formatters, not native layout. The three UInt32 ids take
        /// offsets 0 to 11, Name starts at 12, Path at 268, ItemType at 524, NodeNotEmpty at 528,
        /// ItemState at 532 and ItemLock at 536. The struct is 540 bytes after rounding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        [Serializable]
        public struct DSC_ITEM_STRUCT
        {
            public UInt32 ID;
            public UInt32 ParentID;
            public UInt32 ScheduleID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String Path;
            /// <summary>
            /// ItemType and ItemState are Int32 here, while DSC_FILTER_ITEM_STRUCT declares them
            /// UInt32. Both are 4 bytes, so only the managed sign differs. ItemState here converts
            /// to the int-backed ItemState enum by a plain cast.
            /// </summary>
            public Int32 ItemType;
            public Byte NodeNotEmpty;
            public Int32 ItemState;
            public Byte ItemLock;
        }

        /// <summary>
        /// Both members are embedded by value. The 544-byte filter item is followed directly by the
        /// 264-byte option block, forming one contiguous 808-byte record.
        /// </summary>
        public struct DSC_FILTER_STRUCT
        {
            public DSC_FILTER_ITEM_STRUCT ItemDescription;
            public DSC_FILTER_OPTION_STRUCT ItemOption;
        }

        /// <summary>
        /// Each list of ids, parent ids, types, states or page kinds is an IntPtr with a UInt32
        /// count, so the arrays themselves live outside the struct. Managed code must allocate
        /// them, fill them and keep them valid until the call that reads the filter returns. Only
        /// Name and Path are copied inline, as 256-byte ANSI buffers.
        /// </summary>
        public struct DSC_ADVANCED_FILTER_ITEM_STRUCT
        {
            public IntPtr IdList;
            public UInt32 IdCount;
            public IntPtr ParentIdList;
            public UInt32 ParentIdCount;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String Path;
            public IntPtr ItemTypeList;
            public UInt32 ItemTypeCount;
            /// <summary>
            /// A single Byte sits between a count and the next IntPtr, so layout pads after it up
            /// to the next pointer boundary. That padding differs between 32-bit and 64-bit
            /// processes.
            /// </summary>
            public Byte NodeNotEmpty;
            public IntPtr ItemStateList;
            public UInt32 ItemStateCount;
            public IntPtr   PageKindListPtr;
            public UInt32   PageKindCount;
            public Byte     ItemLock;
        }

        /// <summary>
        /// Mirrors DSC_ADVANCED_FILTER_ITEM_STRUCT, but Name and Path are 256-char UTF-16 fixed
        /// buffers of 512 bytes each instead of 256. Every field after Name therefore sits at a
        /// different offset than in the ANSI version, and the struct is fully blittable.
        /// </summary>
        public struct DSC_ADVANCED_FILTER_ITEM_STRUCT_2
        {
            public IntPtr IdList;
            public UInt32 IdCount;
            public IntPtr ParentIdList;
            public UInt32 ParentIdCount;
            public unsafe fixed char Name[256];
            public unsafe fixed char Path[256];
            public IntPtr ItemTypeList;
            public UInt32 ItemTypeCount;
            public Byte NodeNotEmpty;
            public IntPtr ItemStateList;
            public UInt32 ItemStateCount;
            public IntPtr PageKindListPtr;
            public UInt32 PageKindCount;
            public Byte ItemLock;
        }

        /// <summary>
        /// Pairs the ANSI advanced item with the ANSI option block. The ByValTStr fields make the
        /// record non-blittable, so it must be copied by the marshaler, for example with
        /// Marshal.StructureToPtr into an IntPtr argument.
        /// </summary>
        public struct DSC_ADVANCED_FILTER_STRUCT
        {
            public DSC_ADVANCED_FILTER_ITEM_STRUCT ItemDescription;
            public DSC_FILTER_OPTION_STRUCT ItemOption;
        }

        /// <summary>
        /// This is the blittable counterpart of DSC_ADVANCED_FILTER_STRUCT, because both halves use
        /// fixed char buffers. Its bytes can be passed by address as they are. Its text is two-byte
        /// UTF-16, whereas the other variant carries one-byte ANSI text.
        /// </summary>
        public struct DSC_ADVANCED_FILTER_STRUCT_2
        {
            public DSC_ADVANCED_FILTER_ITEM_STRUCT_2 ItemDescription;
            public DSC_FILTER_OPTION_STRUCT_2 ItemOption;
        }
        
        /// <summary>
        /// Holds the same name and value pair as DSC_FIELD, but without ModifType and without
        /// marshaling attributes. The strings stay ordinary managed strings.
        /// </summary>
        public struct FieldModification
        {
            public string fieldName;
            public string newValue;
        }

        /// <summary>
        /// This enum is the return type of DS_IsUserAdministrator and DS_IsUserSuperAdministrator.
        /// An int-backed enum marshals as a 4-byte integer, so a returned value other than 0 or 1
        /// is kept as is and matches neither member.
        /// </summary>
        public enum VXD_BOOLEAN
        {
            VXD_FALSE = 0,
            VXD_TRUE = 1,
        };

        /// <summary>
        /// Members take implicit values 0 to 9 in declaration order, so VXD_SYSTEM_SQL_SERVER is 8.
        /// DS_GetBaseItemId receives the value as a UInt32, so inserting or moving a member changes
        /// the number sent for every later member.
        /// </summary>
        public enum VXD_BASE_ITEM_ENUM
        {
            VXD_SYSTEM_GROUP,
            VXD_SYSTEM_SERVER_LIST,
            VXD_SYSTEM_SCHEDULE_LIST,
            VXD_SYSTEM_STATION_LIST,
            VXD_SYSTEM_CONFIG,
            VXD_SYSTEM_PRONTO_CALL_RESULT,
            VXD_SYSTEM_USER_ADMINISTRATOR_LIST,
            VXD_SYSTEM_USER_ADMINISTRATOR,
            VXD_SYSTEM_SQL_SERVER,
            VXD_SYSTEM_PHONE_TEMPLATE_GROUP
        };

        /// <summary>
        /// Implicit values make AUTO_RELEASE 0 and USER_RELEASE 1. DS_SetCallBackEventMode receives
        /// the chosen value as a 4-byte int.
        /// </summary>
        public enum DSC_CALL_BACK_EVENT_MODE
        {
            DSC_CALL_BACK_EVENT_AUTO_RELEASE,
            DSC_CALL_BACK_EVENT_USER_RELEASE
        };

        /// <summary>
        /// The enum is int-backed, matching the Int32 that DS_GetItemState returns and
        /// DS_SetItemState accepts, so a cast converts in either direction. Values outside 0 to 4
        /// survive the cast but match no member.
        /// </summary>
        public enum ItemState
        {
            VXD_STATE_UNKNOWN = 0,
            VXD_ITEM_STOP = 0x1,
            VXD_ITEM_PAUSED = 0x2,
            VXD_ITEM_ACTIVE = 0x3,
            // The state an item is put in while it is being modified.
            Modification = 0x4
        };

        public const string VX_RESERVED_USERLIST = "_Reserved_Torrira_Users_PG_1963_";
        /// <summary>
        /// This must stay a const because DllImport arguments have to be compile-time constants.
        /// Every DS_ entry point loads from this library, while the CH_ entry points name their own
        /// library as a literal.
        /// </summary>
        public const string DIRSRVC_DLL = "VxP_DirSrvC.dll";

        public const string STR_LDAP_DOMAIN_CONTROLLER_PROPERTY = "LDAPdomainController";
        public const string STR_SAML_ENABLED_CONTROLLER_PROPERTY = "SAMLEnabled";

        #region USER_FIELD name
        /// <summary>
        /// Each value is the literal text itself. Renaming a constant changes nothing at run time,
        /// but editing its string changes the name sent wherever the constant is read.
        /// </summary>
        public const string USER_CONTEXT_FIELD_NAME = "Context";
        public const string USER_PSW_FIELD_NAME = "Password";
        public const string USER_FIRST_NAME_FIELD_NAME = "FirstName";
        public const string USER_LAST_NAME_FIELD_NAME = "LastName";
        public const string USER_TITLE_FIELD_NAME = "Title";
        public const string USER_DESCRIPTION_FIELD_NAME = "Description";
        public const string USER_MUST_CHANGE_PSW_FIELD_NAME = "MustChangePsw";
        public const string USER_CANNOT_CHANGE_PSW_FIELD_NAME = "CannotChangePsw";
        public const string USER_PSW_NEVER_EXP_FIELD_NAME = "PswNeverExp";
        public const string USER_EMAIL_FIELD_NAME = "EMailAddress";
        public const string USER_LANGUAGE_FIELD_NAME = "Language";
        public const string USER_TIME_ZONE_FIELD_NAME = "TimeZone";
        public const string USER_TRUSTED_FIELD_NAME = "Trusted";
        public const string USER_DOMAIN_FIELD_NAME = "Domain";
        public const string USER_LINKED_ID = "LinkedId";
        public const string USER_USM_ID = "USMId";
        public const string USER_LOCKACCOUNT_FIELD = "LockAccount";
        public const string USER_CLEARAGEDATETIME_FIELD ="ClearageDateTime";
        public const string USER_FAILEDCONSECUTIVELOGINATTEMPTS_FIELD = "FailedConsecutiveLoginAttempts";
        
        #endregion USER_FIELD name

        /// <summary>
        /// This value equals the SizeConst of the Name, Path and Text inline buffers and the length
        /// of the fixed char buffers above. Those declarations use the literal 256 instead of this
        /// constant, so changing it resizes none of them.
        /// </summary>
        public const int VXP_MAX_STRING = 256;
        public const int VXP_NB_LINE_GROUP = 10;
        public const int VXD_ROOT_ID = 1;
        public const int VXD_ALL_KIND = 0;

        #region Project param

        /// <summary>
        /// Project kinds occupy 1001 to 1009, page kinds 10001 to 10027, placeholder kinds 11001 to
        /// 11015 and container kinds 12000 to 12009. No value appears in two groups.
        /// </summary>
        public const uint KIND_PROJECT_PRONTO = 1001;
        public const uint KIND_PROJECT_WEB = 1002;
        public const uint KIND_PROJECT_ACD = 1003;
        public const uint KIND_PROJECT_NUMBER_SERVER = 1004;
        public const uint KIND_PROJECT_CAPI = 1005;
        public const uint KIND_PROJECT_IVRMM = 1006;
        public const uint KIND_PROJECT_A4S = 1007;
        public const uint KIND_PROJECT_MANUAL = 1008;
        public const uint KIND_PROJECT_MANUAL_ACD = 1009;

        #endregion Project param

        #region Page Kind param

        /// <summary>
        /// Page kinds run consecutively from 10001 to 10027 with no gaps. All of them are uint,
        /// like the ulKind parameters of the page-field entry points, so they pass without a cast.
        /// </summary>
        public const uint KIND_PROJECT_PRONTO_AGENT = 10001;
        public const uint KIND_MACHINE_PRONTO_AGENT_CONFIG = 10002;
        public const uint KIND_MACHINE_PRONTO_SERVER_CONFIG = 10003;
        public const uint KIND_SCHEDULE_DEFINITION = 10004;
        public const uint KIND_PRONTO_CALL_RESULT = 10005;
        public const uint KIND_MACHINE_NUMBER_SERVER_CONFIG = 10006;
        public const uint KIND_MACHINE_GROUP_CONFIG = 10007;
        public const uint KIND_PROJECT_INTERVIEWER = 10008;
        public const uint KIND_USER_LIST_RIGHTS = 10009;
        public const uint KIND_STORE_WEB = 10010;
        public const uint KIND_MACHINE_WEB_SERVER_CONFIG = 10011;
        public const uint KIND_MACHINE_SQL_SERVER_CONFIG = 10012;
        public const uint KIND_MACHINE_VOIP_SERVER_CONFIG = 10013;
        public const uint KIND_QUESTIONNAIRE = 10014;
        public const uint KIND_PHONE_TEMPLATE = 10015;
        public const uint KIND_MACHINE_BLACKBERRY_CONFIG = 10016;
        public const uint KIND_CATEGORY = 10017;
        public const uint KIND_MACHINE_CAPI_LAPTOP_CONFIG = 10018;
        public const uint KIND_MACHINE_SYNC_SERVER_CONFIG = 10019;
        public const uint KIND_USER = 10020;
        public const uint KIND_MACHINE_IVRMM_SERVER_CONFIG = 10021;
        public const uint KIND_MACHINE_CCWEB_SERVER_CONFIG = 10022;
        public const uint KIND_MACHINE_PANELMGT_SERVER_CONFIG = 10023;
        public const uint KIND_USER_MOBILE = 10024;
        public const uint KIND_USMCONTEXT = 10025;
        public const uint KIND_MACHINE_VOXCOBRIDGE_SERVER_CONFIG = 10026;
        public const uint KIND_MACHINE_INTEGRATION_SERVER_CONFIG = 10027;

        #endregion Page Kind param

        #region Place holder Kind description

        /// <summary>
        /// The placeholder values skip 11006, which lies between QUESTIONNAIRES at 11005 and
        /// REPORTS at 11007.
        /// </summary>
        public const uint KIND_PLACE_HOLDER_PROJECTS = 11001;
        public const uint KIND_PLACE_HOLDER_USERS = 11002;
        public const uint KIND_PLACE_HOLDER_WEBSTORES = 11003;
        public const uint KIND_PLACE_HOLDER_WORKSTATIONS = 11004;
        public const uint KIND_PLACE_HOLDER_QUESTIONNAIRES = 11005;
        public const uint KIND_PLACE_HOLDER_REPORTS = 11007;
        public const uint KIND_PLACE_HOLDER_PERMISSION_SET = 11008;
        public const uint KIND_PLACE_HOLDER_PROFILE = 11009;
        public const uint KIND_PLACE_HOLDER_SETTINGS = 11010;
        public const uint KIND_PLACE_HOLDER_COMPANY = 11011;
        public const uint KIND_PLACE_HOLDER_PHONE_TEMPLATE = 11012;
        public const uint KIND_PLACE_HOLDER_SYSTEM_PROJECT = 11013;
        public const uint KIND_PLACE_HOLDER_SYSTEM_ROOT = 11014;
        public const uint KIND_PLACE_HOLDER_REPORTING = 11015;


        #endregion Place holder Kind description

        #region Container Kind description

        /// <summary>
        /// KIND_PROJECT_CONTAINER starts this group at 12000, one below the settings containers
        /// 12001 to 12009. The LDAP general settings kind, 12007, sits inside the same run.
        /// </summary>
        public const uint KIND_PROJECT_CONTAINER = 12000;
        public const uint KIND_CONTAINER_SETTINGS_CATI = 12001;
        public const uint KIND_CONTAINER_SETTINGS_CAWI = 12002;
        public const uint KIND_CONTAINER_SETTINGS_CAPI = 12003;
        public const uint KIND_CONTAINER_SETTINGS_PRONTO = 12004;
        public const uint KIND_CONTAINER_SETTINGS_NUMBER_SERVER = 12005;
        public const uint KIND_CONTAINER_SETTINGS_CAMI = 12006;
        public const uint KIND_LDAP_GENERAL_SETTINGS = 12007;
        public const uint KIND_CONTAINER_SETTINGS_A4S = 12008;
        public const uint KIND_CONTAINER_SETTINGS_MANUAL = 12009;

        /// <summary>
        /// Both constants are 1, as are many type constants below. A type value alone identifies
        /// nothing and only has meaning together with its kind. This is why DS_GetItemPageType asks
        /// for a type with a kind argument.
        /// </summary>
        public const uint USR_TYPE = 1;
        public const uint LDAP_TYPE = 1;

        public const string ACUITY_SYNC_USERS = "ACUITY_SYNC_USERS";

        #endregion Container Kind description

        #region Project type param

        /// <summary>
        /// Values run from 1 to 16, with MANUAL at 15 declared after NIS_FILTER at 16. Only the
        /// numbers matter, not the order in which they are declared.
        /// </summary>
        public const uint PP_TYPE_PREDICTIVE = 1;
        public const uint PP_TYPE_NON_PREDICTIVE = 2;
        public const uint PP_TYPE_PREVIEW = 3;
        public const uint PP_TYPE_EXPERT = 4;
        public const uint PP_TYPE_REMOTE_AGENT = 5;
        public const uint PP_TYPE_IVR = 6;
        public const uint PP_TYPE_BLEND = 7;
        public const uint PP_TYPE_MONITORING = 8;
        public const uint PP_TYPE_MASTER_PRED = 9;
        public const uint PP_TYPE_MASTER_NON_PRED = 10;
        public const uint PP_TYPE_OUTIVR_MM = 11;
        public const uint PP_TYPE_INIVR_MM = 12;
        public const uint PP_TYPE_REMOTE_AGENT_OUTBOUND = 13;
        public const uint PP_TYPE_HYBRID = 14;
        public const uint PP_TYPE_NIS_FILTER = 16;
        public const uint PP_TYPE_MANUAL = 15;

        /// <summary>
        /// The IW and A4 types share one numbering from 1 to 5, and the P_TYPE values reuse 1 and
        /// 2. These groups overlap numerically and must be read with their kind.
        /// </summary>
        public const uint IW_TYPE_CAWI = 1;
        public const uint IW_TYPE_CATI_WEB = 2;
        public const uint IW_TYPE_CAPI_WEB_BLACKBERRY = 3;
        public const uint IW_TYPE_CAMI = 4;
        public const uint A4_TYPE_WEB = 5;
        public const uint P_TYPE_CAPI_WINDOWS = 1;
        public const uint P_TYPE_CAPI_BLACKBERRY = 2;

        public const uint PROJECT_TYPE_ACD = 1;

        public const uint NB_TYPE_SERVNO = 1;
        public const uint NB_TYPE_PRONTO_NB_SRV = 2;

        public const uint IT_TYPE_INTERVIEWER = 1;

        public const uint PAC_TYPE_PRED_BLEND_EXPERT = 1;
        public const uint PAC_TYPE_SUPERVISOR = 2;

        /// <summary>
        /// All six machine types equal 1, as do the five UL_TYPE values and the user, mobile and
        /// USM context types below. Comparing a type with MC_TYPE_SQL_SERVER therefore also matches
        /// any other kind's type 1 unless the kind is checked first.
        /// </summary>
        public const uint MC_TYPE_PRONTO_AGENT = 1;
        public const uint MC_TYPE_PRONTO_SERVER = 1;
        public const uint MC_TYPE_NUMBER_SERVER = 1;
        public const uint MC_TYPE_INTWEB_SERVER = 1;
        public const uint MC_TYPE_SQL_SERVER = 1;
        public const uint MC_TYPE_SYNCHRONIZATION_SERVER = 1;

        public const uint SC_TYPE_DAY_TO_DAY = 1;
        public const uint SC_TYPE_DAY = 2;
        public const uint SC_TYPE_WEEK = 3;
        public const uint SC_TYPE_MONTH = 4;

        public const uint SI_CALL_RESULT = 1;

        public const uint MG_TYPE_SERVER = 1;
        public const uint MG_TYPE_STATION = 2;
        public const uint MG_TYPE_MOBILE_DEVICE = 3;

        public const uint CA_TYPE_ALL = 1;
        public const uint CA_TYPE_OTHERS = 2;

        public const uint UL_TYPE_USER_LIST_RIGHTS = 1;
        public const uint UL_TYPE_INTWEB = 1;
        public const uint UL_TYPE_VOXCOWEB = 1;
        public const uint UL_TYPE_PANELMANAGEMENT = 1;
        public const uint UL_TYPE_INTEGRATIONSERVICE = 1;

        public const uint U_TYPE_USER = 1;
        public const uint UM_TYPE_MOBILE = 1;

        public const uint U_TYPE_USMCONTEXT = 1;

        #endregion Project type param

        #region Items type param

        /// <summary>
        /// VXD_ITEM_UNKNOWN and VXD_ALL_ITEM share the value 0, so a 0 cannot be told apart by
        /// value. No type uses 13 or 14. VXD_NB_ITEM_TYPE is 22, one past the highest type 21,
        /// which is the length an array indexed by type would need.
        /// </summary>
        public const uint VXD_ITEM_UNKNOWN = 0;
        public const uint VXD_ALL_ITEM = 0;
        public const uint VXD_ITEM_GROUP = 1;
        public const uint VXD_ITEM_PROJECT = 2;
        public const uint VXD_ITEM_ALIAS = 3;
        public const uint VXD_ITEM_USER = 4;
        public const uint VXD_ITEM_USER_LIST = 5;
        public const uint VXD_ITEM_R_F_U = 6;
        public const uint VXD_ITEM_MACHINE = 7;
        public const uint VXD_ITEM_MACHINE_GROUP = 8;
        public const uint VXD_ITEM_SCHEDULE = 9;
        public const uint VXD_ITEM_SCHEDULE_LIST = 10;
        public const uint VXD_ITEM_SYSTEM_CONFIG = 11;
        public const uint VXD_ITEM_STORE = 12;
        public const uint VXD_ITEM_CATEGORY = 15;
        public const uint VXD_ITEM_QUESTIONNAIRE = 16;
        public const uint VXD_ITEM_PHONE_TEMPLATE = 17;
        public const uint VXD_ITEM_REPORT = 18;
        public const uint VXD_ITEM_PERMISSION_SET = 19;
        public const uint VXD_ITEM_PROFILE = 20;
        public const uint VXD_ITEM_COMPANY = 21;
        public const uint VXD_NB_ITEM_TYPE = 22;

        #endregion Items type param

        #region Server response code

        /// <summary>
        /// Server codes run from 0 to 30, with 29 unassigned, and client codes start at 1000, so
        /// the two groups never share a nonzero value. This is what lets GetErrorDescription handle
        /// both in one switch, since C# rejects duplicate case labels.
        /// </summary>
        public const uint VXD_ER_NO_ERROR = 0;
        public const uint VXD_ER_INVALID_SESSION = 1;
        public const uint VXD_ER_ACCESS_DENIED = 2;
        public const uint VXD_ER_ACCESS_UNKNOWN_ERROR = 3;
        public const uint VXD_ER_MODIF_DENIED = 4;
        public const uint VXD_ER_MODIF_UNKNOWN_ERROR = 5;
        public const uint VXD_ER_UNKNOWN_LOGIN_ERROR = 6;
        public const uint VXD_ER_IDENTIFICATION_NOT_FOUND = 7;
        public const uint VXD_ER_DUPLICATE_ALIAS = 8;
        public const uint VXD_ER_ALIAS_AND_ITEM_SAME_PLACE = 9;
        public const uint VXD_ER_INCLUSIVE_CONTEXT = 10;
        public const uint VXD_ER_SCHEDULE_OUT_OF_TIME = 11;
        public const uint VXD_ER_CONTEXT_NAME_ALREADY_EXIST = 12;
        public const uint VXD_ER_DUAL_MODIF_DENIED = 13;
        public const uint VXD_ER_ITEM_NAME_ALREADY_EXIST = 14;
        public const uint VXD_ER_ALREADY_REGISTER = 15;
        public const uint VXD_ER_UNKNOWN_REGISTER_ERROR = 16;
        public const uint VXD_ER_ITEM_INCOMPATIBLE_TYPE = 17;
        public const uint VXD_ER_NOT_YET_SUPPORTED = 18;
        public const uint VXD_ER_ITEM_ITEGRITY_ERROR = 19;
        public const uint VXD_ER_ALREADY_LOGIN = 20;
        public const uint VXD_ER_USER_CONTEXT_PSW_NOT_FOUND = 21;
        public const uint VXD_ER_ILLEGAL_NAME = 22;
        public const uint VXD_ER_KIND_NOT_FOUND = 23;
        public const uint VXD_ER_DATABASE_ERROR = 24;
        public const uint VXD_ER_USER_STOPED = 25;
        public const uint VXD_ER_USER_LOCKED = 26;
        public const uint VXD_ER_ITEM_ALREADY_HAVE_SCHEDULE = 27;
        /// <summary>
        /// No case in GetErrorDescription names this code, so it is described through the fallback
        /// as "Unknown Error (28).".
        /// </summary>
        public const uint VXD_ER_COM_ERROR = 28;
        public const uint VXD_ER_PWD_EXPIRED = 30;

        #endregion Server response code

        #region Client response code

        /// <summary>
        /// DSC_ER_NO_ERROR has the same value 0 as VXD_ER_NO_ERROR, so a zero result reads the same
        /// under either group. GetErrorDescription has no case for 0 and returns "Unknown Error
        /// (0)." if asked.
        /// </summary>
        public const uint DSC_ER_NO_ERROR = 0;
        public const uint DSC_ER_SERVER_NOT_FOUND = 1000;
        public const uint DSC_ER_ITEM_NOT_FOUND = 1001;
        public const uint DSC_ER_PARENT_ITEM_NOT_FOUND = 1002;
        public const uint DSC_ER_CLIENT_NOT_FOUND = 1003;
        public const uint DSC_ER_UNKNOWN_ITEM_TYPE = 1004;
        /// <summary>
        /// The value 1005 is also what GetErrorId returns when it recognises none of its phrases.
        /// The returned number alone cannot separate that outcome from this code.
        /// </summary>
        public const uint DSC_ER_RFU_2 = 1005;
        public const uint DSC_ER_RFU_3 = 1006;
        public const uint DSC_ER_FIELD_NAME_NOT_FOUND = 1007;
        public const uint DSC_ER_RFU_4 = 1008;
        public const uint DSC_ER_PAGE_KIND_ALREADY_EXIST = 1009;
        public const uint DSC_ER_FIELD_NAME_DELETE = 1010;
        public const uint DSC_ER_NOT_LOG_TO_SERVER = 1011;
        public const uint DSC_ER_MULTI_USER_INCOMPATIBLE = 1012;
        public const uint DSC_ER_SERVER_VERSION_ERROR = 1013;
        /// <summary>
        /// Neither GetErrorDescription nor GetErrorId has a case for 1014 or 1015. The first yields
        /// text such as "Unknown Error (1014).", and the second never returns these codes.
        /// </summary>
        public const uint DSC_ER_INVALID_PARAMETER = 1014;
        public const uint DSC_ER_INCOMPATIBLE_CORBA_VERSION = 1015;

        #endregion Client response code

        #region user list rights

        public const uint DSC_USER_NO_RIGHT = 0;
        public const uint DSC_USER_ADMINISTRATOR = 1;
        public const uint DSC_USER_CONTEXT_RIGHT = 2;

        #endregion

        #region permissions

        // Standard permission for each object
        public const String STR_PERMISSION_BROWSE = "$UNLOCK";
        /// <summary>
        /// Permission codes are plain strings, not numbers. When written into the 50-byte Code
        /// buffer of DSC_PERM_STRUCT, each must stay within 49 characters.
        /// </summary>
        public const String STR_PERMISSION_READ = "READ";
        public const String STR_PERMISSION_MODIFY = "MODIFY";
        public const String STR_PERMISSION_DELETE = "DELETE";
        public const String STR_PERMISSION_CREATE = "CREATE";
        public const String STR_PERMISSION_ALL = "ALL";

        // Project specific
        public const String STR_PERMISSION_START_STOP = "START_STOP";

        // User specific
        public const String STR_PERMISSION_ENABLED = "ENABLED";

        #endregion end permissions 

        #region Interop methods
        /// <summary>
        /// This call goes to the second native library. CharSet.Ansi and LPStr turn the address
        /// into a null-terminated ANSI copy that the marshaler frees when the call returns. Native
        /// code that keeps the address text must copy it.
        /// </summary>
        [DllImport("VxP_CorbaHelper.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern uint CH_LoadDll([MarshalAs(UnmanagedType.LPStr)] String namingServiceAdress);

        [DllImport("VxP_CorbaHelper.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern uint CH_UnloadDll();

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern VXD_BOOLEAN DS_IsUserAdministrator(UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern VXD_BOOLEAN DS_IsUserSuperAdministrator(UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetItemParentId(UInt32 Id, UInt32 Handle);

        /// <summary>
        /// Strings without MarshalAs still travel as ANSI char pointers because the DllImport sets
        /// CharSet.Ansi. The explicit LPStr on other declarations gives the same result.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_CopyItem(UInt32 SourceId, UInt32 SourceParentId, String sName, IntPtr ptr, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetItemName(UInt32 Id, String Name, UInt32 Handle);

        /// <summary>
        /// Returns a native block as an IntPtr and its element count through ref Count. The
        /// marshaler neither copies nor frees the block, so managed code must read it, for example
        /// by stepping Marshal.SizeOf of the element struct at a time, and must also release it.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetPermissionsDesc(ref UInt32 Count, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetUserRightsForObject(UInt32 ObjectId, ref UInt32 Count, UInt32 Handle);

        /// <summary>
        /// The ByValTStr field makes DSC_PERM_STRUCT non-blittable, so the marshaler builds a
        /// temporary native array of 60-byte elements for the call. Count travels separately
        /// because a C array carries no length of its own.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetTemplatePermissions(UInt32 Id, DSC_PERM_STRUCT[] permissions, UInt32 Count, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetProfileTemplate(UInt32 Id, UInt32 TemplId, UInt32 Handle);

        /// <summary>
        /// DSC_PROFILE_OBJECT_STRUCT is blittable, so the array is pinned and passed in place
        /// rather than copied, at 8 bytes per element.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetProfileObjects(UInt32 Id, DSC_PROFILE_OBJECT_STRUCT[] Objects, UInt32 Count, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetTemplatePermissions(UInt32 Id, ref UInt32 Count, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetProfileTemplate(UInt32 Id, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetProfileObjects(UInt32 Id, ref UInt32 Count, UInt32 Handle);
        
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetGroupProfiles(UInt32 Id, ref UInt32 Count, UInt32 Handle);

        /// <summary>
        /// A UInt32[] is blittable and is pinned for the duration of the call. Count tells the
        /// native side how many of its elements to read.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetGroupProfiles(UInt32 Id, UInt32[] ProfileIds, UInt32 Count, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetUserProfiles(UInt32 Id, UInt32[] ProfileIds, UInt32 Count, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetUserProfiles(UInt32 Id, ref UInt32 Count, UInt32 Handle);
        
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_CreateCompany(String sCompanyName, UInt32 Handle);
        
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_DeleteCompany(UInt32 Id, UInt32 Handle);
        
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetUserCreationRights(ref UInt32 Count, UInt32 Handle);
        
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetTopCompanyGroupWithKind(UInt32 CompanyId, UInt32 KindPlaceHolder, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetTopGroupWithKind(UInt32 KindPlaceHolder, UInt32 Handle);

        /// <summary>
        /// Returns a native pointer, whereas DS_GetParentCompanyId returns a UInt32 id directly.
        /// The pointer form must be read with Marshal before its contents can be used.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetParentCompanyEx(UInt32 id, UInt32 Handle);
        
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetParentCompanyId(UInt32 id, UInt32 Handle);
        
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetCompanyDescEx([MarshalAs(UnmanagedType.LPStr)] String name, UInt32 Handle);

        /// <summary>
        /// The flag is passed as one Byte. Unlike the session calls, this entry point takes no
        /// handle.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern void DS_SetLogState(Byte active);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern void DS_SetLogFileName([MarshalAs(UnmanagedType.LPStr)] String fileName);

        /// <summary>
        /// argv is an array of byte pointers, and argc gives its length. The array of pointers is
        /// pinned for the call, but the marshaler does not follow the pointers, so each must
        /// already refer to fixed or native memory.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern unsafe void DS_SetNamingServiceAddress([MarshalAs(UnmanagedType.LPStr)] String namingServiceAdress, Int32 argc, Byte*[] argv);

        /// <summary>
        /// ref passes the address of the caller's variable, so the handle the native code writes
        /// there is visible after the call. This UInt32 is the kind of value the Handle parameters
        /// elsewhere accept.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Int32 DS_BindMultiUser([MarshalAs(UnmanagedType.LPStr)] String ServerName,
                                                        [MarshalAs(UnmanagedType.LPStr)] String UserName,
                                                        [MarshalAs(UnmanagedType.LPStr)] String Context,
                                                        [MarshalAs(UnmanagedType.LPStr)] String Password,
                                                        ref UInt32 NewHandle);

        /// <summary>
        /// Identifies the session by a GUID string and a server id instead of user name, context
        /// and password. The handle comes back through the same ref pattern.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Int32 DS_BindSessionManager([MarshalAs(UnmanagedType.LPStr)] String ServerName,
                                                         [MarshalAs(UnmanagedType.LPStr)] String SessionGUIDchar,
                                                         UInt32 ServerId,
                                                         ref UInt32 NewHandle);

        /// <summary>
        /// The marshaler sends the password as a temporary ANSI copy and frees it after the call.
        /// The managed string itself stays in memory until it is collected.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Int32 DS_SetNewPassword([MarshalAs(UnmanagedType.LPStr)] String newPsw, 
                                                     UInt32 NewHandle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Int32 DS_SetTimeoutRestoreGuid(UInt32 Timeout,
                                                            UInt32 Handle);

                                                        

        /// <summary>
        /// A third way to get a handle, from a server name and a restore GUID string, again written
        /// through ref NewHandle.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Int32 DS_RestoreSession([MarshalAs(UnmanagedType.LPStr)] String ServerName,
                                                     [MarshalAs(UnmanagedType.LPStr)] String RestoreGUIDchar,
                                                     ref UInt32 NewHandle);

        /// <summary>
        /// The return is declared as IntPtr rather than string. A string return would make the
        /// marshaler copy the text and then free the native buffer with CoTaskMemFree. This
        /// declaration leaves the buffer untouched.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetSessionGUIDHandle(UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetRestoreGUIDHandle(UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Int32 DS_SetSessionVariable([MarshalAs(UnmanagedType.LPStr)] String SessionGUIDptr,
                                                         [MarshalAs(UnmanagedType.LPStr)] String VariableName,
                                                         [MarshalAs(UnmanagedType.LPStr)] String VariableValue,
                                                         UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetSessionVariable([MarshalAs(UnmanagedType.LPStr)] String SessionGUIDptr,
                                                          [MarshalAs(UnmanagedType.LPStr)] String VariableName,
                                                          UInt32 Handle);

        /// <summary>
        /// The IntPtr[] marshals as a C array of pointers, with ArrayCount as its length. Each
        /// element is an address the caller has set up, not data the marshaler copies.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetActiveSessions([MarshalAs(UnmanagedType.LPArray)] IntPtr[] ArrayVariables,
                                                         UInt32 ArrayCount,
                                                         UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetSessionVariables([MarshalAs(UnmanagedType.LPStr)] String SessionGUIDptr,
                                                            ref UInt32 Count,
                                                            UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Int32 DS_Unbind(UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Byte DS_SetAutoRebind(Byte Active, UInt32 Handle);

        /// <summary>
        /// The delegate becomes a native function pointer that stays valid only while the delegate
        /// object is alive. The marshaler keeps it reachable just for this call, so managed code
        /// must hold a reference for as long as callbacks can arrive. The filter goes by reference,
        /// and RegisterHandle receives the registration's handle.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Int32 DS_RegisterClientStdEvent(StdEventCallBackFunc ClientCallBackFn,
                                                             ref DSC_EVENT_FILTER EventFilter,
                                                             ref UInt32 RegisterHandle,
                                                             UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Int32 DS_UnregisterClientEvent(UInt32 RegisterHandle, UInt32 Handle);

        /// <summary>
        /// The delegate lifetime rule from DS_RegisterClientStdEvent applies here too. The bool
        /// return marshals as a 4-byte Win32 BOOL by default, so any nonzero value reads as true.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool DS_SetStdCallBackFindServerFct(StdFindAndLostServerFct Fct, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool DS_SetStdCallBackLostServerFct(StdFindAndLostServerFct Fct, UInt32 Handle);

        /// <summary>
        /// ItemEnum is a UInt32, so a VXD_BASE_ITEM_ENUM member must be cast. For example,
        /// (UInt32)VXD_BASE_ITEM_ENUM.VXD_SYSTEM_CONFIG gives 4.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetBaseItemId(UInt32 ItemEnum, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetGroupListItemDescEx(UInt32 Id, ref UInt32 Count, UInt32 Handle);

        /// <summary>
        /// The filter is an IntPtr, so no struct is marshaled automatically. The caller writes the
        /// filter into native memory first, for example with Marshal.StructureToPtr, and releases
        /// that memory afterwards.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetGroupListItemDescByEx(UInt32 Id, IntPtr Filter, ref UInt32 Count, UInt32 Handle);

        /// <summary>
        /// Takes a raw pointer and needs an unsafe context. An IntPtr result converts to the
        /// required pointer with ToPointer().
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static unsafe extern Int32 DS_FreeMemory(void* Memory);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetItemName(UInt32 Id, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetItemDescriptionEx(UInt32 Id, UInt32 Handle);

        /// <summary>
        /// Two values come back through ref: Count holds the number of entries and Result holds a
        /// separate UInt32. The returned IntPtr alone does not carry both.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetUserInformationFieldList(UInt32 Id, ref UInt32 Count, ref UInt32 Result, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetAliasRefDescriptionEx(UInt32 Id, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetAliasRefId(UInt32 Id, UInt32 Handle);

        /// <summary>
        /// ptr is an untyped native address. The kind and type constants above are uint, so they
        /// pass to ProjectKind and ProjectType without a cast.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_CreateItem(UInt32 Id, IntPtr ptr, UInt32 ItemType, [MarshalAs(UnmanagedType.LPStr)] String ItemName, UInt32 ProjectKind, UInt32 ProjectType, UInt32 Handle);

        /// <summary>
        /// Takes the same arguments as DS_CreateItem, plus NewId before the handle.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_ReCreateItem(UInt32 Id, IntPtr ptr, UInt32 ItemType, [MarshalAs(UnmanagedType.LPStr)] String ItemName, UInt32 ProjectKind, UInt32 ProjectType, UInt32 NewId, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_DeleteItem(UInt32 Id, UInt32 IdToDelete, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_StartItemModification(UInt32 Id, UInt32 Handle);

        /// <summary>
        /// cancel is a single Byte, not a bool, so the native side receives exactly one byte.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_StopItemModification(UInt32 Id, Byte cancel, UInt32 Handle);

        /// <summary>
        /// These three user-field setters are declared void, so they return no result code through
        /// this declaration.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern void DS_SetUserInformationFieldString(UInt32 Id, [MarshalAs(UnmanagedType.LPStr)] String FieldName, [MarshalAs(UnmanagedType.LPStr)] String FieldValue, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern void DS_SetUserInformationFieldULong(UInt32 Id, [MarshalAs(UnmanagedType.LPStr)] String FieldName, UInt32 Value, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern void DS_SetUserInformationFieldBool(UInt32 Id, [MarshalAs(UnmanagedType.LPStr)] String FieldName, Byte Value, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetItemState(UInt32 Id, Int32 State, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Int32 DS_GetItemState(UInt32 Id, UInt32 Handle);
        
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_ActivateItemRecursive(UInt32 Id, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetItemPageState(UInt32 Id, UInt32 State, UInt32 anyKind, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_CreateAliasItem(UInt32 Id, IntPtr NewItemDescription, UInt32 IdRef, [MarshalAs(UnmanagedType.LPStr)] String ItemName, UInt32 Handle);

        /// <summary>
        /// filterOption is an IntPtr, so either advanced filter layout can be supplied. One option
        /// is a DSC_ADVANCED_FILTER_STRUCT copied out with Marshal.StructureToPtr, the other the
        /// blittable _2 form by address. The two sizes differ, so only the layout the native side
        /// reads will match.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetGroupListItemDescByAdvancedEx(UInt32 Id, IntPtr filterOption, ref UInt32 Count, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetRootNode(UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetItemPageFieldList(UInt32 Id, UInt32 ulKind, ref UInt32 Count, UInt32 Handle);

        /// <summary>
        /// Both free functions take a pointer together with a count. The count returned alongside a
        /// list must therefore be kept next to its pointer so it can be passed here.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern void DS_FreeItemPageFieldList(IntPtr FiledList, UInt32 Count);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern void DS_FreeArray(IntPtr FiledList, UInt32 Count);

        /// <summary>
        /// These are typed setters for a field addressed by item id, kind and name. The C#
        /// parameter type fixes the native width: Byte is 1 byte, Int32 and UInt32 are 4, and float
        /// is a 4-byte IEEE single.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetBoolItemPageField(UInt32 Id, UInt32 ulKind, [MarshalAs(UnmanagedType.LPStr)] String FieldName, Byte Value, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetLongItemPageField(UInt32 Id, UInt32 ulKind, [MarshalAs(UnmanagedType.LPStr)] String FieldName, Int32 Value, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetULongItemPageField(UInt32 Id, UInt32 ulKind, [MarshalAs(UnmanagedType.LPStr)] String FieldName, UInt32 Value, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetFloatItemPageField(UInt32 Id, UInt32 ulKind, [MarshalAs(UnmanagedType.LPStr)] String FieldName, float Value, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetStringItemPageField(UInt32 Id, UInt32 ulKind, [MarshalAs(UnmanagedType.LPStr)] String FieldName, [MarshalAs(UnmanagedType.LPStr)] String Value, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetItemPageKindList(UInt32 Id, ref UInt32 Count, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetItemPageType(UInt32 Id, UInt32 ulKind, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetUserId(UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetUserRight(UInt32 Id, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetItemType(UInt32 Id, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetItemPageState(UInt32 Id, UInt32 ulKind, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_BroadcastEvent(IntPtr BroadcastEvent, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_BroadcastEventField(IntPtr BroadcastEventField, UInt32 Handle);

        /// <summary>
        /// Default goes in as an ANSI string. The outcome comes back twice: as the returned text
        /// pointer and as a UInt32 written into Result.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetStringItemPageField(UInt32 Id, UInt32 ulKind, String FieldName, String Default, ref UInt32 Result, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_GetLongItemPageField(UInt32 Id, UInt32 ulKind, String FieldName, UInt32 Default, ref Int32 Result, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_DeleteItemPageField(UInt32 Id, UInt32 ulKind, String FieldName, UInt32 Handle);

        /// <summary>
        /// The Boolean Default and the Boolean return each marshal as 4-byte Win32 BOOLs by
        /// default. This differs from the single-Byte value that DS_SetBoolItemPageField sends.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern Boolean DS_GetBoolItemPageField(UInt32 Id, UInt32 ulKind, String FieldName, Boolean Default, ref Int32 Result, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_CreateItemPage(UInt32 Id, UInt32 ulKind, UInt32 ulType, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_ReloadService(UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_CreateProjectDatabase(UInt32 projectId, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_ReloadRole(UInt32 usmRoleId, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_RefreshUserGroupRoles(UInt32 USMGroupId, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_MoveItem(UInt32 Id, UInt32 NewParentId, UInt32 Handle);

        /// <summary>
        /// The result is taken as a raw UInt32 pointer rather than by ref. The call must run in an
        /// unsafe context with the address of a variable that cannot move, such as a local: UInt32
        /// v; DS_GetULongItemPageField(id, kind, name, 0, &amp;v, handle).
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static unsafe extern UInt32 DS_GetULongItemPageField(UInt32 Id, UInt32 _kind, String _fieldName, UInt32 _default, UInt32 *_result, UInt32 Handle);

        /// <summary>
        /// The three version queries take no handle and return IntPtr text pointers. Given the Ansi
        /// charset, they are read with Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetDllVersion();

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetCorbaVersion();

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr DS_GetServerVersion();

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool DS_CheckServerActive(UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_ForceCreateProjectDatabase(UInt32 projectId, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_SetCallBackEventMode(DSC_CALL_BACK_EVENT_MODE Mode, UInt32 Handle);

        [DllImport(DIRSRVC_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern UInt32 DS_ReleaseCallBackEvent(DSC_CALL_BACK_EVENT Event, UInt32 Handle);

        #endregion
        /// <summary>
        /// Maps both server VXD_ER_ codes and client DSC_ER_ codes to fixed English text in one
        /// switch. Any code without a case falls through to the formatted fallback, for example 0,
        /// 28, 1014 or 1015. Each case that returns a sentence uses exactly the phrase GetErrorId
        /// searches for, so those codes round-trip through the pair.
        /// </summary>
        public static string GetErrorDescription(uint ErrorCode)
        {
            switch (ErrorCode)
            {
                case VXD_ER_INVALID_SESSION:
                    return "Invalid Session.";
                case VXD_ER_ACCESS_DENIED:
                    return "Access Denied.";
                case VXD_ER_ACCESS_UNKNOWN_ERROR:
                    return "Access Unknown Error.";
                case VXD_ER_MODIF_DENIED:
                    return "Modification Denied.";
                case VXD_ER_MODIF_UNKNOWN_ERROR:
                    return "Modification Unknown Error.";
                case VXD_ER_UNKNOWN_LOGIN_ERROR:
                    return "Unknown Login Error.";
                case VXD_ER_IDENTIFICATION_NOT_FOUND:
                    return "Identification Not Found.";
                case VXD_ER_DUPLICATE_ALIAS:
                    return "Duplicate Alias.";
                case VXD_ER_ALIAS_AND_ITEM_SAME_PLACE:
                    return "Alias and Item cannot be at the same place.";
                case VXD_ER_INCLUSIVE_CONTEXT:
                    return "Inclusive Context.";
                case VXD_ER_SCHEDULE_OUT_OF_TIME:
                    return "Schedule Out of Time.";
                case VXD_ER_CONTEXT_NAME_ALREADY_EXIST:
                    return "Context name already exists.";
                case VXD_ER_DUAL_MODIF_DENIED:
                    return "Dual modification denied.";
                case VXD_ER_ITEM_NAME_ALREADY_EXIST:
                    return "Item Name already exists.";
                case VXD_ER_ALREADY_REGISTER:
                    return "Already registered.";
                case VXD_ER_UNKNOWN_REGISTER_ERROR:
                    return "Unknown registration error.";
                case VXD_ER_ITEM_INCOMPATIBLE_TYPE:
                    return "Item incompatible type.";
                case VXD_ER_NOT_YET_SUPPORTED:
                    return "Not yet supported.";
                case VXD_ER_ITEM_ITEGRITY_ERROR:
                    return "Item integrity error.";
                case VXD_ER_ALREADY_LOGIN:
                    return "Already logged in.";
                case VXD_ER_USER_CONTEXT_PSW_NOT_FOUND:
                    return "Invalid username, password or context.";
                case VXD_ER_ILLEGAL_NAME:
                    return "Illegal name.";
                case VXD_ER_KIND_NOT_FOUND:
                    return "Kind not found.";
                case VXD_ER_DATABASE_ERROR:
                    return "Database Error";
                case VXD_ER_USER_STOPED:
                    return "User is not active.";
                case VXD_ER_USER_LOCKED:
                    return "User is locked.";
                case VXD_ER_ITEM_ALREADY_HAVE_SCHEDULE:
                    return "Item already have a schedule.";
                case VXD_ER_PWD_EXPIRED:
                    return "User password expired.";
                case DSC_ER_SERVER_NOT_FOUND:
                    return "Server not found.";
                case DSC_ER_ITEM_NOT_FOUND:
                    return "Item not found.";
                case DSC_ER_PARENT_ITEM_NOT_FOUND:
                    return "Parent item not found.";
                case DSC_ER_CLIENT_NOT_FOUND:
                    return "Client not found";
                case DSC_ER_UNKNOWN_ITEM_TYPE:
                    return "Unknown type.";
                case DSC_ER_RFU_2:
                    return "";
                case DSC_ER_RFU_3:
                    return "";
                case DSC_ER_FIELD_NAME_NOT_FOUND:
                    return "Field name not found.";
                case DSC_ER_RFU_4:
                    return "";
                case DSC_ER_PAGE_KIND_ALREADY_EXIST:
                    return "Page kind already exists.";
                case DSC_ER_FIELD_NAME_DELETE:
                    return "Field name deleted.";
                case DSC_ER_NOT_LOG_TO_SERVER:
                    return "Not logged in to server.";
                case DSC_ER_MULTI_USER_INCOMPATIBLE:
                    return "Multi-user incompatible.";
                case DSC_ER_SERVER_VERSION_ERROR:
                    return "Server version error.";
            }
            // The fallback embeds the decimal code, as in "Unknown Error (28).". GetErrorId finds
            // none of its phrases in that text and returns DSC_ER_RFU_2, not 28.
            return string.Format("Unknown Error ({0}).", ErrorCode);
        }

        /// <summary>
        /// Reverses GetErrorDescription by checking, in a fixed order, whether each known message
        /// occurs anywhere in error, using an ordinal search that is case-sensitive and
        /// culture-independent. It returns the code of the first hit, so a message inside longer
        /// text such as "Bind failed: Access Denied." still gives VXD_ER_ACCESS_DENIED. A null
        /// error throws NullReferenceException on the first IndexOf.
        /// </summary>
        public static uint GetErrorId(string error)
        {
            // Order matters only where one phrase could occur inside another. "Item not found."
            // does not match inside "Parent item not found." because the ordinal search is
            // case-sensitive, so each description maps back to its own code.
            if (error.IndexOf("Invalid Session.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_INVALID_SESSION;
            if (error.IndexOf("Access Denied.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_ACCESS_DENIED;
            if (error.IndexOf("Access Unknown Error.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_ACCESS_UNKNOWN_ERROR;
            if (error.IndexOf("Modification Denied.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_MODIF_DENIED;
            if (error.IndexOf("Modification Unknown Error.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_MODIF_UNKNOWN_ERROR;
            if (error.IndexOf("Unknown Login Error.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_UNKNOWN_LOGIN_ERROR;
            if (error.IndexOf("Identification Not Found.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_IDENTIFICATION_NOT_FOUND;
            if (error.IndexOf("Duplicate Alias.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_DUPLICATE_ALIAS;
            if (error.IndexOf("Alias and Item cannot be at the same place.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_ALIAS_AND_ITEM_SAME_PLACE;
            if (error.IndexOf("Inclusive Context.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_INCLUSIVE_CONTEXT;
            if (error.IndexOf("Schedule Out of Time.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_SCHEDULE_OUT_OF_TIME;
            if (error.IndexOf("Context name already exists.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_CONTEXT_NAME_ALREADY_EXIST;
            if (error.IndexOf("Dual modification denied.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_DUAL_MODIF_DENIED;
            if (error.IndexOf("Item Name already exists.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_ITEM_NAME_ALREADY_EXIST;
            if (error.IndexOf("Already registered.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_ALREADY_REGISTER;
            if (error.IndexOf("Unknown registration error.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_UNKNOWN_REGISTER_ERROR;
            if (error.IndexOf("Item incompatible type.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_ITEM_INCOMPATIBLE_TYPE;
            if (error.IndexOf("Not yet supported.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_NOT_YET_SUPPORTED;
            if (error.IndexOf("Item integrity error.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_ITEM_ITEGRITY_ERROR;
            if (error.IndexOf("Already logged in.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_ALREADY_LOGIN;
            if (error.IndexOf("Invalid username, password or context.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_USER_CONTEXT_PSW_NOT_FOUND;
            if (error.IndexOf("Illegal name.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_ILLEGAL_NAME;
            if (error.IndexOf("Kind not found.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_KIND_NOT_FOUND;
            // "Database Error" has no trailing period, matching the text GetErrorDescription
            // returns for VXD_ER_DATABASE_ERROR. Editing either string alone breaks the round trip
            // for that code.
            if (error.IndexOf("Database Error", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_DATABASE_ERROR;
            if (error.IndexOf("User is not active.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_USER_STOPED;
            if (error.IndexOf("User is locked.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_USER_LOCKED;
            if (error.IndexOf("Item already have a schedule.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_ITEM_ALREADY_HAVE_SCHEDULE;
            if (error.IndexOf("User password expired.", 0, StringComparison.Ordinal) > -1)
                return VXD_ER_PWD_EXPIRED;
            if (error.IndexOf("Server not found.", 0, StringComparison.Ordinal) > -1)
                return DSC_ER_SERVER_NOT_FOUND;
            if (error.IndexOf("Item not found.", 0, StringComparison.Ordinal) > -1)
                return DSC_ER_ITEM_NOT_FOUND;
            if (error.IndexOf("Parent item not found.", 0, StringComparison.Ordinal) > -1)
                return DSC_ER_PARENT_ITEM_NOT_FOUND;
            // "Client not found" also has no period, the same as its text in GetErrorDescription.
            if (error.IndexOf("Client not found", 0, StringComparison.Ordinal) > -1)
                return DSC_ER_CLIENT_NOT_FOUND;
            if (error.IndexOf("Unknown type.", 0, StringComparison.Ordinal) > -1)
                return DSC_ER_UNKNOWN_ITEM_TYPE;
            if (error.IndexOf("Field name not found.", 0, StringComparison.Ordinal) > -1)
                return DSC_ER_FIELD_NAME_NOT_FOUND;
            if (error.IndexOf("Page kind already exists.", 0, StringComparison.Ordinal) > -1)
                return DSC_ER_PAGE_KIND_ALREADY_EXIST;
            if (error.IndexOf("Field name deleted.", 0, StringComparison.Ordinal) > -1)
                return DSC_ER_FIELD_NAME_DELETE;
            if (error.IndexOf("Not logged in to server.", 0, StringComparison.Ordinal) > -1)
                return DSC_ER_NOT_LOG_TO_SERVER;
            if (error.IndexOf("Multi-user incompatible.", 0, StringComparison.Ordinal) > -1)
                return DSC_ER_MULTI_USER_INCOMPATIBLE;
            if (error.IndexOf("Server version error.", 0, StringComparison.Ordinal) > -1)
                return DSC_ER_SERVER_VERSION_ERROR;
            
            // When no phrase matched, the method returns 1005, the value of DSC_ER_RFU_2. The same
            // value results for empty input and for the fallback text of unknown codes.
            return DSC_ER_RFU_2;
        }
    }
}
