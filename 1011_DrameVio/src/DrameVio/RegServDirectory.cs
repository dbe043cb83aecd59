/*
 * Describes the directory server's configuration as data: constants for its service names,
 * registry subkey path and install folder, and a static property that builds its settings layout.
 * The property fills three sections in a fixed order, System, SqlServer and Logs. Each section
 * starts as a working list of entry descriptors, which is copied into an array and then replaced
 * by a new list. Each descriptor carries a key name, a value type, a companion value or
 * IntPtr.Zero, a default text, a label and a true/false flag. Nothing here reads or writes the
 * registry or a file; the layout is rebuilt on every read of the property.
 */
namespace DrameVio
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Derives from the base class, which supplies members such as BooleanValue and NbDayLog. Every
    /// member declared here is const or static, so callers use the type name and never need an
    /// instance.
    /// </summary>
    public class RegServDirectory : TorriraRegistryBase
    {
        /// <summary>
        /// The application name and the service name hold the same text but are separate literals,
        /// so editing one does not change the other.
        /// </summary>
        public const string CORBA_DIRSRV_APP_NAME = "TorriraDirectoryServer";
        public const string DIRSRV_SERVICE_NAME = "TorriraDirectoryServer";
        public const string DIRSRV_SERVICE_LONG_NAME = "Torrira Directory Server";
        public const string DIRSRV_REGISTRY_KEY_NAME = "DirectoryServer";
        public const string DIRSRV_APPLICATION_NAME = "Torrira Directory Server Config";
        /// <summary>
        /// Registry subkey path for this server's settings. Its last segment repeats the text of
        /// DIRSRV_REGISTRY_KEY_NAME as a literal rather than by reference, so renaming the key name
        /// means editing both.
        /// </summary>
        public const string DIRSRV_KEY_SRV_ROOT = @"SOFTWARE\TORRIRA\DirectoryServer";
        /// <summary>
        /// Joined at compile time by appending DIRSRV_REGISTRY_KEY_NAME, so the folder path ends in
        /// \Command Center\DirectoryServer.
        /// </summary>
        public const string DIRSRV_APPLICATION_PATH = @"C:\Program Files (x86)\Torrira\Command Center\" + DIRSRV_REGISTRY_KEY_NAME;
        public const string DIRSRV_EXECUTABLE_NAME = "TorriraDirectoryServer.exe";
        private const string APP_ENTRY_SERVER_NO = "ServerNo";
        private const int APP_DEFAULT_SERVER_NO = 1;
        private const string APP_DEFAULT_SERVER_NO_STR = "1";
        /// <summary>
        /// Used as the key of the first System entry. That entry's default is the literal "." and
        /// not APP_DEFAULT_NAME_SERVICE, so editing this default does not change what the layout
        /// reports.
        /// </summary>
        private const string APP_ENTRY_NAME_SERVICE = "NamingServiceAddress";
        private const string APP_DEFAULT_NAME_SERVICE = "BSA=127.0.0.1:3660";

        /// <summary>
        /// Returns the layout as an array of sections, and each section holds its entries in the
        /// order of the Add calls below. Order is part of the result, so moving an Add call moves
        /// that entry within its section.
        /// </summary>
        public static TorriraConfigDef.INIFilesStruct[] IniFilesStructure
        {
            get
            {
                // Outer list of sections. It becomes an array only at the very end, after all
                // three sections have been added.
                List<TorriraConfigDef.INIFilesStruct> list = new List<TorriraConfigDef.INIFilesStruct>();
                // Working list for the section being built. It is replaced after each section is
                // closed so that entries from one section never carry into the next.
                List<TorriraConfigDef.INIFilesSectionStruct> iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();

                // Naming service address with default ".". Entries that take no companion value
                // pass IntPtr.Zero in the third position; others pass a base-class member such as
                // BooleanValue or NbDayLog there.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_NAME_SERVICE,
                                                              TorriraConfigDef.TYPE_DEF.TYPE_NAMING_SERVICE_ADDRESS,
                                                              IntPtr.Zero,
                                                              ".",
                                                              "Naming service address",
                                                              false
                                                              )
                );



                // Root group name with default text Root. It is typed as an alphanumeric string
                // rather than a free string.
                iniFilesSectionStructurelist.Add(
                new TorriraConfigDef.INIFilesSectionStruct("ServerRootGroupName",
                                                          TorriraConfigDef.TYPE_DEF.TYPE_ALPHANUM_STRING,
                                                          IntPtr.Zero,
                                                          "Root",
                                                          "Root group name",
                                                          false
                                                          )
                );

                // Byte-typed entry paired with the base class's ThreadLoaderMultiplier member,
                // with default "90".
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("ThreadLoaderMultiplier",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                              TorriraRegistryBase.ThreadLoaderMultiplier,
                                                              "90",
                                                              "Number of days",
                                                              false
                                                              )
                );

                // ToArray copies the current entries, so the System section keeps its three
                // entries after the working list is replaced below.
                list.Add(new TorriraConfigDef.INIFilesStruct("System", iniFilesSectionStructurelist.ToArray()));

                // Starts the SqlServer section with an empty list.
                iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();

                // Six database connection entries in this section pass true as the last argument:
                // host, instance, port, user name, password and database name.
                // WindowsAuthentication, the only boolean entry in the section, passes false.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("ServerHostName",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              "",
                                                              "Name or Ip address of the SQL Server",
                                                              true
                                                              )
                );

                // The default is empty; the label says that a blank value selects the default
                // instance.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("NamedInstance",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              "",
                                                              "Optional instance name - Leave blank to use default",
                                                              true
                                                              )
                );

                // The port is typed as a string, not a number, and its default is the text 1433.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("Port",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              "1433",
                                                              "Port number",
                                                              true
                                                              )
                );

                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("UserName",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              "sa",
                                                              "Sql Server logon UserName",
                                                              true
                                                              )
                );

                // The password has its own value type, and its default is a run of asterisks
                // rather than an empty string.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("Password",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING_PASSWORD,
                                                              IntPtr.Zero,
                                                              "********",
                                                              "Sql Server logon Password",
                                                              true
                                                              )
                );

                // Boolean entry with default "0", paired with the base class's BooleanValue
                // member.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("WindowsAuthentication",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN,
                                                              TorriraRegistryBase.BooleanValue,
                                                              "0",
                                                              "Using Windows Authentication",
                                                              false
                                                              )
                );

                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("SystemDatabaseName",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_STRING,
                                                              IntPtr.Zero,
                                                              "TorriraSystem",
                                                              "Torrira System Database Name",
                                                              true
                                                              )
                );

                // Closes the SqlServer section with seven entries.
                list.Add(new TorriraConfigDef.INIFilesStruct("SqlServer", iniFilesSectionStructurelist.ToArray()));

                // New list for the Logs section, so the seven database entries remain only in the
                // array built above.
                iniFilesSectionStructurelist = new List<TorriraConfigDef.INIFilesSectionStruct>();

                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("EchoDBLog",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN,
                                                              TorriraRegistryBase.BooleanValue,
                                                              "0",
                                                              "Database log",
                                                              false
                                                              )
                );

                // Log retention entry: byte-typed, default "90", paired with NbDayLog. The same
                // entry shape appears in every other server layout in this namespace.
                iniFilesSectionStructurelist.Add(
                    new TorriraConfigDef.INIFilesSectionStruct("NbDay",
                                                              TorriraConfigDef.TYPE_DEF.TYPE_BYTE,
                                                              TorriraRegistryBase.NbDayLog,
                                                              "90",
                                                              "Number of days",
                                                              false
                                                              )
                );

                // Logs closes with two entries, the database-log flag and the retention setting.
                list.Add(new TorriraConfigDef.INIFilesStruct("Logs", iniFilesSectionStructurelist.ToArray()));

                // Returns three sections: System with 3 entries, SqlServer with 7 and Logs with 2.
                return list.ToArray();
            }
        } // IniFilesStructure

    } // RegServDirectory

}
