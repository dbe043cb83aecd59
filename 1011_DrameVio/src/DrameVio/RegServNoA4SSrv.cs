/*
 * Supplies the identifiers and configuration layout for the A4S number server. Its static
 * IniFilesStructure property assembles System, Logs and Sql sections in that order. Each section
 * comes from a working list of entry descriptors that is copied into an array and then replaced.
 * System is the largest section, with ten entries: callback host, naming service, client context,
 * server id, call-result mapping, three read-ahead multipliers and two timers. Across the whole
 * layout, the connection string entry is the only one that passes true as its final flag.
 */
namespace DrameVio
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Static-only type deriving from the base class. ServerId, used unqualified inside the static
    /// getter, must therefore be a static or constant member inherited from that base.
    /// </summary>
    public class RegServNoA4SSrv : TorriraRegistryBase
    {
        /// <summary>
        /// The application name, service name and registry key name share the same text. The subkey
        /// path and install folder below are both built from the application name.
        /// </summary>
        public const string CORBA_NUMBERSEVER_APP_NAME = "ServNoA4SServer";
        public const string NUMBERSEVER_SERVICE_NAME = "ServNoA4SServer";
        public const string NUMBERSEVER_SERVICE_LONG_NAME = "Torrira A4S Number Server";
        public const string NUMBERSEVER_REGISTRY_KEY_NAME = "ServNoA4SServer";
        public const string NUMBERSEVER_APPLICATION_NAME = "Torrira A4S Number Server Config";
        /// <summary>
        /// Compile-time concatenation, so the subkey path ends in ServNoA4SServer.
        /// </summary>
        public const string NUMBERSEVER_KEY_SRV_ROOT = @"SOFTWARE\TORRIRA\" + CORBA_NUMBERSEVER_APP_NAME;
        /// <summary>
        /// The install folder ends in the same application name.
        /// </summary>
        public const string NUMBERSEVER_APPLICATION_PATH = @"C:\Program Files (x86)\Torrira\Command Center\" + CORBA_NUMBERSEVER_APP_NAME;
        /// <summary>
        /// The executable name is a separate literal that differs in word order from the service
        /// name, so it cannot be derived from the other constants.
        /// </summary>
        public const string NUMBERSERVER_EXECUTABLE_NAME = "ServA4SNoServer.exe";

        /// <summary>
        /// Builds a new layout on every read. Section order and entry order follow the Add calls.
        /// </summary>
        public static TorriraConfigDef.INIFilesStruct[] IniFilesStructure
        {
            get
            {
                // Outer list of sections, turned into an array only at the return.
                List<TorriraConfigDef.INIFilesStruct> list = new List<TorriraConfigDef.INIFilesStruct>();
                // Working list for the current section. It is reassigned after each section closes
                // so that entries do not carry over.
                List<TorriraConfigDef.INIFilesSectionStruct> iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();

                // First System entry: a host setting stored as a plain string with "." as its
                // default.
                iniFilesSectionStructurelist.Add(
                 new TorriraConfigDef.INIFilesSectionStruct("CallbackRuleEngineHostname",
                                                           TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                           IntPtr.Zero,
                                                           ".",
                                                           "Callback Emgine Url",
                                                           false
                                                           )
             );

                // add elements in the list
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("NamingServiceAddress",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_NAMING_SERVICE_ADDRESS,
                                                              IntPtr.Zero,
                                                              ".",
                                                              "Naming service address",
                                                              false
                                                              )
                );
                // Client context with an empty default.
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("ClientContext",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                             IntPtr.Zero,
                                                             "",
                                                             "Client context for SaaS mode telephony",
                                                             false
                                                             )
               );
                // Keyed ServerId here, whereas the IVRMM and bridge layouts use ServerNo. It is
                // byte-typed with default "1".
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("ServerId",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                              ServerId,
                                                              "1",
                                                              "Server number",
                                                              false
                                                              )
                );
                // The default mapping is kept verbatim as one string under its own value type. It
                // is identical to the default in the plain number server's layout, so a change to
                // one should be checked against the other.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("CallResults",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_SERVNO_CALL_RESULT,
                                                              IntPtr.Zero,
                                                              "DEFAULT=P8 7=P2 8=P1 9=P7 10=P4 11=P3 12=P7 15=P9 17=P7 18=P6 19=P5 20=P4 21=P6 22=P7 23=P7 24=P7 25=P7 26=P7 36=P3 37=P3 38=P3 39=P1 40=P1 41=P1 42=P3 43=P1 44=P1 45=P3 59=P1",
                                                              "Call result conversion configuration",
                                                              false
                                                              )
               );
                // The three read-ahead multipliers are float-typed and stored as text. They step
                // down from 2.0 (long) to 1.5 (normal) to 1.0 (small).
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("LongReadAhead",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_FLOAT,
                                                             IntPtr.Zero,
                                                             "2.0",
                                                             "Large Buffer size multiplier",
                                                             false
                                                             )
               );
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("NormalReadAhead",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_FLOAT,
                                                             IntPtr.Zero,
                                                             "1.5",
                                                             "Normal Buffer size multiplier",
                                                             false
                                                             )
               );
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("SmallReadAhead",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_FLOAT,
                                                             IntPtr.Zero,
                                                             "1.0",
                                                             "Small Buffer size multiplier",
                                                             false
                                                             )
               );
                // Timeout in minutes: byte-typed, default "5", paired with TimeOutPhoneNumber.
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("TimeOutPhoneNumber",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                             TorriraRegistryBase.TimeOutPhoneNumber,
                                                             "5",
                                                             "Phone number time out in minutes",
                                                             false
                                                             )
               );
                // Interval in seconds: byte-typed, default "20", paired with HeartBeat.
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("HeartBeat",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                             TorriraRegistryBase.HeartBeat,
                                                             "20",
                                                             "Statistics update in second for unused projects",
                                                             false
                                                             )
               );
                // Closes System with ten entries.
                list.Add(new TorriraConfigDef.INIFilesStruct("System", iniFilesSectionStructurelist.ToArray()));

                // Logs section. The trace level is chosen from combo values paired with
                // ServerTraceLevel, with default "0".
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
                // The stat trace level is a plain byte paired with StatTrace, unlike the
                // combo-based trace level above.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("ServerStatTraceLevel",
                                                  TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                  TorriraRegistryBase.StatTrace,
                                                  "0",
                                                  "Stat trace level",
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
                // Logs closes with three entries.
                list.Add(new TorriraConfigDef.INIFilesStruct("Logs", iniFilesSectionStructurelist.ToArray()));

                // Starts the Sql section. Besides the connection string, it also holds the shared
                // files directory and the time zone.
                iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();
                // add elements in the list

                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("SharedFilesDirectory",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_DIRECTORYPATH,
                                                              TorriraRegistryBase.SharedFileDir,
                                                              "Que",
                                                              "Questionnaire Files Directory root",
                                                              false
                                                              )
                );
                // The time zone is string-typed with default "13".
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("LocalTimeZone",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                             IntPtr.Zero,
                                                             "13",
                                                             "Time zone of the Servno A4S Server service",
                                                             false
                                                             )
               );
                // Connection string with an empty default. It is typed as a plain string, not with
                // the password type used for the directory server's password entry.
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("EvsanoConnectionString",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                             IntPtr.Zero,
                                                             "",
                                                             "SQL Server connection string of the Servno A4S Server service",
                                                             true
                                                             )
               );
                // Sql closes with three entries.
                list.Add(new TorriraConfigDef.INIFilesStruct("Sql", iniFilesSectionStructurelist.ToArray()));

                // Returns three sections: System with 10 entries, Logs with 3 and Sql with 3.
                return list.ToArray();
            }
        } // IniFilesStructure
    } // RegServNoA4SSrv
}
