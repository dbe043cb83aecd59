/*
 * Gives the identifiers and settings layout for the number server. The static IniFilesStructure
 * property builds System, Logs and Sql sections in order. Each section comes from a working list
 * of entry descriptors that is copied into an array before a new list is started. Entry for entry,
 * the layout follows the A4S number server's in the same order, apart from the time zone label.
 * The differences are that System has no callback host entry and Sql has no connection string
 * entry.
 */
namespace DrameVio
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Static-only type. No entry in this layout passes true as the last argument.
    /// </summary>
    public class RegServNoSrv : TorriraRegistryBase
    {
        /// <summary>
        /// The application name, service name and registry key name hold the same text,
        /// ServNoServer.
        /// </summary>
        public const string CORBA_NUMBERSEVER_APP_NAME = "ServNoServer";
        public const string NUMBERSEVER_SERVICE_NAME = "ServNoServer";
        public const string NUMBERSEVER_SERVICE_LONG_NAME = "Torrira Number Server";
        public const string NUMBERSEVER_REGISTRY_KEY_NAME = "ServNoServer";
        public const string NUMBERSEVER_APPLICATION_NAME = "Torrira Number Server Config";
        /// <summary>
        /// The subkey path is built at compile time by appending CORBA_NUMBERSEVER_APP_NAME.
        /// </summary>
        public const string NUMBERSEVER_KEY_SRV_ROOT = @"SOFTWARE\TORRIRA\" + CORBA_NUMBERSEVER_APP_NAME;
        /// <summary>
        /// The install folder is written out in full rather than built from a constant, so renaming
        /// the application name does not update it.
        /// </summary>
        public const string NUMBERSEVER_APPLICATION_PATH = @"C:\Program Files (x86)\Torrira\Command Center\ServNoServer";
        public const string NUMBERSERVER_EXECUTABLE_NAME = "ServNoServer.exe";

        /// <summary>
        /// Rebuilt on every read, so the returned arrays are new each time.
        /// </summary>
        public static TorriraConfigDef.INIFilesStruct[] IniFilesStructure
        {
            get
            {
                // Outer list of sections, converted to an array at the return.
                List<TorriraConfigDef.INIFilesStruct> list = new List<TorriraConfigDef.INIFilesStruct>();
                // Working list for the current section's entries, replaced after each section
                // closes.
                List<TorriraConfigDef.INIFilesSectionStruct> iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();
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


                // Server id keyed ServerId: byte-typed, default "1", paired with the inherited
                // ServerId.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("ServerId",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                              ServerId,
                                                              "1",
                                                              "Server number",
                                                              false
                                                              )
                );

                // The call-result mapping is kept as one default string under its own value type.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("CallResults",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_SERVNO_CALL_RESULT,
                                                              IntPtr.Zero,
                                                              "DEFAULT=P8 7=P2 8=P1 9=P7 10=P4 11=P3 12=P7 15=P9 17=P7 18=P6 19=P5 20=P4 21=P6 22=P7 23=P7 24=P7 25=P7 26=P7 36=P3 37=P3 38=P3 39=P1 40=P1 41=P1 42=P3 43=P1 44=P1 45=P3 59=P1",
                                                              "Call result conversion configuration",
                                                              false
                                                              )
               );
                // Float-typed multipliers stored as text. Long, normal and small default to 2.0,
                // 1.5 and 1.0.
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

                // Timeout in minutes with default "5", paired with TimeOutPhoneNumber.
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("TimeOutPhoneNumber",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                             TorriraRegistryBase.TimeOutPhoneNumber,
                                                             "5",
                                                             "Phone number time out in minutes",
                                                             false
                                                             )
               );

                // Interval in seconds with default "20", paired with HeartBeat.
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("HeartBeat",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                             TorriraRegistryBase.HeartBeat,
                                                             "20",
                                                             "Statistics update in second for unused projects",
                                                             false
                                                             )
               );
                // Closes System with nine entries.
                list.Add(new TorriraConfigDef.INIFilesStruct("System", iniFilesSectionStructurelist.ToArray()));

                // New list for Logs. It starts with the combo-based trace level, default "0".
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

                // Stat trace level, byte-typed, paired with StatTrace.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("ServerStatTraceLevel",
                                                  TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                  TorriraRegistryBase.StatTrace,
                                                  "0",
                                                  "Stat trace level",
                                                  false
                                                  )
                );


                // Retention setting: byte-typed, default "90".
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


                // Sql section, holding the shared files directory and the local time zone.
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

                // The time zone is stored as string-typed text with default "13".
                iniFilesSectionStructurelist.Add(
                   new TorriraConfigDef.INIFilesSectionStruct("LocalTimeZone",
                                                             TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                             IntPtr.Zero,
                                                             "13",
                                                             "Time zone of the Servno Server service",
                                                             false
                                                             )
               );


                // Sql closes with two entries.
                list.Add(new TorriraConfigDef.INIFilesStruct("Sql", iniFilesSectionStructurelist.ToArray()));


                // Returns three sections: System with 9 entries, Logs with 3 and Sql with 2.
                return list.ToArray();
            }
        } // IniFilesStructure



    } // RegServNoSrv

}
