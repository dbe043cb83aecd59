/*
 * Defines the identifiers, per-setting key names and defaults, and settings layout for the bridge
 * server. Private constants pair each key name with a default, and several defaults are held in
 * both numeric and string form. The static IniFilesStructure property passes defaults as text when
 * it assembles the System, Logs and Monitoring sections. As in the other layouts, each section's
 * entries go into a working list that is copied into an array and then replaced. The returned
 * array holds the sections in the order they were added.
 */
namespace DrameVio
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Every member is const or static, so no instance is needed.
    /// </summary>
    public class RegServTorriraBridge : TorriraRegistryBase
    {
        /// <summary>
        /// The service name differs from the application name by a trailing 1, and the registry key
        /// name differs again. Each is a separate literal.
        /// </summary>
        public const string CORBA_VOXCOBRIDGE_APP_NAME = "TorriraBridgeService";
        public const string VOXCOBRIDGE_SERVICE_NAME = "TorriraBridgeService1";
        public const string VOXCOBRIDGE_SERVICE_LONG_NAME = "Torrira Bridge Server";
        public const string VOXCOBRIDGE_REGISTRY_KEY_NAME = "TorriraBridgeServer";
        public const string VOXCOBRIDGE_APPLICATION_NAME = "Torrira Bridge Server Config";
        /// <summary>
        /// The subkey path ends in the text of the registry key name, written as a literal rather
        /// than by reference.
        /// </summary>
        public const string VOXCOBRIDGE_KEY_SRV_ROOT = @"SOFTWARE\TORRIRA\TorriraBridgeServer";
        /// <summary>
        /// The install folder is built at compile time from VOXCOBRIDGE_REGISTRY_KEY_NAME.
        /// </summary>
        public const string VOXCOBRIDGE_APPLICATION_PATH = @"C:\Program Files (x86)\Torrira\Command Center\" + VOXCOBRIDGE_REGISTRY_KEY_NAME;
        public const string VOXCOBRIDGE_EXECUTABLE_NAME = "TorriraBridgeServer.exe";
        /// <summary>
        /// Key name for the server number. The layout passes the literal "1" rather than
        /// APP_DEFAULT_SERVER_NO_STR, so changing the constant alone does not change the reported
        /// default.
        /// </summary>
        private const string APP_ENTRY_SERVER_NO = "ServerNo";
        private const int APP_DEFAULT_SERVER_NO = 1;
        private const string APP_DEFAULT_SERVER_NO_STR = "1";
        private const string APP_ENTRY_NAME_SERVICE = "NamingServiceAddress";
        private const string APP_DEFAULT_NAME_SERVICE = "BSA=127.0.0.1:3660";
        /// <summary>
        /// The numeric and string forms of the port default must agree, 6000 and "6000". The layout
        /// uses the string form.
        /// </summary>
        private const string APP_ENTRY_SERVER_IP_PORT = "ServerIPPort";
        private const int APP_DEFAULT_ENTRY_SERVER_IP_PORT = 6000;
        private const string APP_DEFAULT_ENTRY_SERVER_IP_PORT_STR = "6000";
        /// <summary>
        /// Time zone default in two forms, 13 and "13". The layout uses the string form.
        /// </summary>
        private const string APP_ENTRY_LOCAL_TIME_ZONE = "LocalTimeZone";
        private const int APP_DEFAULT_LOCAL_TIME_ZONE = 13;
        private const string APP_DEFAULT_LOCAL_TIME_ZONE_STR = "13";
        private const string APP_ENTRY_STANDARD_PROJ_TEMPLATE = "ProjectTemplate";
        private const string APP_DEFAULT_ENTRY_STANDARD_PROJ_TEMPLATE = "Standard";
        /// <summary>
        /// Frequency default in two forms, 5 and "5".
        /// </summary>
        private const string APP_ENTRY_FREQUENCY_TO_LOG_COMMAND = "FrequencyToLogCommand";
        private const int APP_DEFAULT_FREQUENCY_TO_LOG_COMMAND = 5;
        private const string APP_DEFAULT_FREQUENCY_TO_LOG_COMMAND_STR = "5";
        /// <summary>
        /// Command duration default in two forms, 10 and "10". The layout uses the string form.
        /// </summary>
        private const string APP_ENTRY_COMMAND_DURATION = "CommandMaxDuration";
        private const int APP_DEFAULT_COMMAND_DURATION = 10;
        private const string APP_DEFAULT_COMMAND_DURATION_STR = "10";
        /// <summary>
        /// Stored as a bool and turned into text only where the layout is built.
        /// </summary>
        private const string APP_ENTRY_KEEP_MONITORING_HISTORY = "AlwaysKeepHistory";
        private const bool APP_DEFAULT_KEEP_MONITORING_HISTORY = false;
        private const string APP_ENTRY_MONITORING_FILE = "TraceFile";
        private const string APP_DEFAULT_MONITORING_FILE = "Monitoring.log";

        /// <summary>
        /// Each read builds new lists and arrays.
        /// </summary>
        public static TorriraConfigDef.INIFilesStruct[] IniFilesStructure
        {
            get
            {
                List<TorriraConfigDef.INIFilesStruct> list = new List<TorriraConfigDef.INIFilesStruct>();
                // Working list for the current section. Its first entry uses
                // APP_DEFAULT_NAME_SERVICE as the default, whereas the directory server's naming
                // entry uses ".".
                List<TorriraConfigDef.INIFilesSectionStruct> iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();
                // add elements in the list
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_NAME_SERVICE,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_NAMING_SERVICE_ADDRESS,
                                                              IntPtr.Zero,
                                                              APP_DEFAULT_NAME_SERVICE,
                                                              "Naming service address",
                                                              false
                                                              )
                );

                // Server number keyed ServerNo, byte-typed, paired with the inherited ServerId.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_SERVER_NO,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                              ServerId,
                                                              "1",
                                                              "Server number",
                                                              false
                                                              )
                );

                // The computer name key is inherited from the base class, and its default is
                // empty.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_COMPUTER_NAME,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              "",
                                                              "Computer network name",
                                                              false
                                                              )
                );

                // Both the company name key and its default come from the base class.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_COMPANY_NAME,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              APP_DEFAULT_COMPANY_NAME,
                                                              "Company name",
                                                              false
                                                              )
                );

                // The port is string-typed with default "6000", paired with ServerIPPort.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_SERVER_IP_PORT,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              TorriraRegistryBase.ServerIPPort,
                                                              APP_DEFAULT_ENTRY_SERVER_IP_PORT_STR,
                                                              "Sever IP Port",
                                                              false
                                                              )
                );

                // The time zone is string-typed with default "13".
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_LOCAL_TIME_ZONE,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              APP_DEFAULT_LOCAL_TIME_ZONE_STR,
                                                              "Local time zone",
                                                              false
                                                              )
                );

                // CPU affinity has an empty default.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("CpuAffinity",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              "",
                                                              "CPU affinity",
                                                              false
                                                              )
                );

                // Default is the text "true". The companion member is BoolStringValue, not the
                // BooleanValue that the TYPE_BOOLEAN entries elsewhere use with "0".
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("MiniDumpOnCrash",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOX,
                                                              TorriraRegistryBase.BoolStringValue,
                                                              "true",
                                                              "Generate mini-dump file on crash",
                                                              false
                                                              )
                );

                // The two TCP entries are string-typed, with defaults "15" and "50".
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("TcpEWouldBlockDelay",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              "15",
                                                              "TCP potential blocking delay",
                                                              false
                                                              )
                );

                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("TcpEWouldBlockMaxRetries",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              "50",
                                                              "TCP max retries upon potential blocking",
                                                              false
                                                              )
                );

                // Closes System with ten entries.
                list.Add(new TorriraConfigDef.INIFilesStruct("System", iniFilesSectionStructurelist.ToArray()));

                // New list for Logs.
                iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();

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

                // Logs holds only the retention entry.
                list.Add(new TorriraConfigDef.INIFilesStruct("Logs", iniFilesSectionStructurelist.ToArray()));


                // New list for the Monitoring section.
                iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();

                // The default is the literal "5", although
                // APP_DEFAULT_FREQUENCY_TO_LOG_COMMAND_STR holds the same text, so editing that
                // constant does not change this default.
                iniFilesSectionStructurelist.Add(
                new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_FREQUENCY_TO_LOG_COMMAND,
                                                          TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                          TorriraRegistryBase.MonitoringCommandFreq,
                                                          "5",
                                                          "Frequency (in second) to save the pervious batch of command",
                                                          false
                                                          )
                );
                // Byte-typed, default from APP_DEFAULT_COMMAND_DURATION_STR ("10"), paired with
                // MaxWaitBfRefresh.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_COMMAND_DURATION,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                              TorriraRegistryBase.MaxWaitBfRefresh,
                                                              APP_DEFAULT_COMMAND_DURATION_STR,
                                                              "Maximum time (in second) to send command an receive acknowledge",
                                                              false
                                                              )
                );

                // The conditional turns the constant false into the default text "false". Flipping
                // APP_DEFAULT_KEEP_MONITORING_HISTORY to true would yield "true".
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_KEEP_MONITORING_HISTORY,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOX,
                                                              TorriraRegistryBase.BoolStringValue,
                                                              APP_DEFAULT_KEEP_MONITORING_HISTORY ? "true" : "false",
                                                              "Always keep previous entries in the monitoring file",
                                                              false
                                                              )
                );

                // The monitoring file name defaults to Monitoring.log.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_MONITORING_FILE,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              APP_DEFAULT_MONITORING_FILE,
                                                              "Monitoring file name",
                                                              false
                                                              )
                );


                // Monitoring closes with four entries.
                list.Add(new TorriraConfigDef.INIFilesStruct("Monitoring", iniFilesSectionStructurelist.ToArray()));


                // Returns three sections: System with 10 entries, Logs with 1 and Monitoring with
                // 4.
                return list.ToArray();
            }
        } // IniFilesStructure


    } // RegServTorriraBridge
}
