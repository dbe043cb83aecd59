/*
 * Holds the identifiers and settings layout for the IVRMM server. The static IniFilesStructure
 * property builds three sections in order, System, Logs and Script. For each section it fills a
 * working list of entry descriptors, copies that list into an array and then starts a new list.
 * Entries refer to members such as ServerId, APP_ENTRY_COMPUTER_NAME and NbDayLog that are not
 * declared here. Because they are used unqualified inside a static getter, they must be static or
 * constant members of the base class.
 */
namespace DrameVio
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Every member is const or static, so the class is used through its type name and never
    /// instantiated.
    /// </summary>
    public class RegServIVRMM : TorriraRegistryBase
    {
        public const string CORBA_IVRMM_APP_NAME = "IvrmmServerServer";
        public const string IVRMM_SERVICE_NAME = "IvrmmServer";
        public const string IVRMM_SERVICE_LONG_NAME = "Torrira IVR-MM Server";
        public const string IVRMM_REGISTRY_KEY_NAME = "IvrmmServer";
        public const string IVRMM_APPLICATION_NAME = "IvrMM Server Config";
        /// <summary>
        /// Joined at compile time from a fixed prefix and IVRMM_SERVICE_NAME, so the subkey ends in
        /// IvrmmServer. This path follows the service name rather than the registry key name,
        /// although both hold the same text here.
        /// </summary>
        public const string IVRMM_KEY_SRV_ROOT = @"SOFTWARE\TORRIRA\" + IVRMM_SERVICE_NAME;
        /// <summary>
        /// The install folder likewise ends in the service name, IvrmmServer.
        /// </summary>
        public const string IVRMM_APPLICATION_PATH = @"C:\Program Files (x86)\Torrira\Command Center\" + IVRMM_SERVICE_NAME;
        public const string IVRMM_EXECUTABLE_NAME = "TorriraDirectoryServer.exe";
        /// <summary>
        /// Key name for the server number entry. The layout passes the literal "1" as its default,
        /// so changing APP_DEFAULT_SERVER_NO_STR alone does not change the reported default.
        /// </summary>
        private const string APP_ENTRY_SERVER_NO = "ServerNo";
        private const int APP_DEFAULT_SERVER_NO = 1;
        private const string APP_DEFAULT_SERVER_NO_STR = "1";
        private const string APP_ENTRY_NAME_SERVICE = "NamingServiceAddress";
        private const string APP_DEFAULT_NAME_SERVICE = "BSA=127.0.0.1:3660";

        /// <summary>
        /// Each read allocates new lists and arrays, so a caller may change the returned array
        /// without affecting later reads.
        /// </summary>
        public static TorriraConfigDef.INIFilesStruct[] IniFilesStructure
        {
            get
            {
                List<TorriraConfigDef.INIFilesStruct> list = new List<TorriraConfigDef.INIFilesStruct>();
                List<TorriraConfigDef.INIFilesSectionStruct> iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();

                // Server number keyed ServerNo, byte-typed, and paired with the inherited
                // ServerId.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_SERVER_NO,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                              ServerId,
                                                              "1",
                                                              "Server number",
                                                              false
                                                              )
                );

                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_NAME_SERVICE,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_NAMING_SERVICE_ADDRESS,
                                                              IntPtr.Zero,
                                                              ".",
                                                              "Naming service address",
                                                              false
                                                              )
                );

                // The computer name key comes from the base class, and its default is empty.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_COMPUTER_NAME,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              "",
                                                              "Computer network name",
                                                              false
                                                              )
                );
                iniFilesSectionStructurelist.Add(
                new TorriraConfigDef.INIFilesSectionStruct("DataShareDirectory",
                                                          TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                          IntPtr.Zero,
                                                          "Data",
                                                          "Data directory",
                                                          false
                                                          )
                );
                // The time zone is kept as string-typed text with default "13", not as a numeric
                // type.
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("LocalTimeZone",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                             IntPtr.Zero,
                                                             "13",
                                                             "Time zone of the Servno Server service",
                                                             false
                                                             )
               );

                // Closes System with five entries.
                list.Add(new TorriraConfigDef.INIFilesStruct("System", iniFilesSectionStructurelist.ToArray()));

                // Fresh list for Logs. The trace level that follows is chosen from combo values
                // paired with ServerTraceLevel, with default "0".
                iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();
                // add elements in the list

                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("ServerTraceLevel",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOXVALUES,
                                                              TorriraRegistryBase.ServerTraceLevel,
                                                              "0",
                                                              "Trace level",
                                                              false
                                                              )
                );

                // Retention setting: byte-typed, default "90", paired with NbDayLog.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("NbDay",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                              TorriraRegistryBase.NbDayLog,
                                                              "90",
                                                              "Number of days",
                                                              false
                                                              )
                );

                // Logs closes with two entries, the trace level and the retention setting.
                list.Add(new TorriraConfigDef.INIFilesStruct("Logs", iniFilesSectionStructurelist.ToArray()));

                // Starts the Script section, which holds a single entry.
                iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();

                // Length in seconds, byte-typed, with default "120".
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("maxOpenEndRecordLength",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                              TorriraRegistryBase.NbDayLog,
                                                              "120",
                                                              "Maximum length, in seconds, of Open End recording",
                                                              false
                                                              )
                );

                list.Add(new TorriraConfigDef.INIFilesStruct("Script", iniFilesSectionStructurelist.ToArray()));




                // Returns three sections: System with 5 entries, Logs with 2 and Script with 1.
                return list.ToArray();
            }
        } // IniFilesStructure

    } // RegServIVRMM

}
