/*
 * Describes the configuration of a Pronto server and a companion TCPA connector: service, registry
 * and install constants, value tables for single settings, and the full INI layout returned by
 * IniFilesStructure. IniFilesStructure reads the other static properties while it builds each
 * section, so every read of it allocates a new tree of arrays. The telephony provider entry is the
 * one dynamic part. Its combo box struct carries getListOfProvider as its read callback, and that
 * callback asks the native telephony layer for the installed providers each time it runs. The
 * members declared here are all static or constant, so no instance state is kept.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DrameVio
{
    /// <summary>
    /// Holds configuration metadata only, as static properties and constants; nothing here needs an
    /// instance to be created first.
    /// </summary>
    public class RegProntoServer : TorriraRegistryBase
    {
        private const char SEPARATOR = '|';

        /// <summary>
        /// The Pronto CORBA app name, service name and registry key name all hold the same text,
        /// "ProntoServer", but each is its own constant, so changing one leaves the others as they
        /// are.
        /// </summary>
        public const string CORBA_PRONTO_APP_NAME = "ProntoServer";

        public const string PRONTO_SERVICE_NAME = "ProntoServer";

        public const string PRONTO_SERVICE_LONG_NAME = "Torrira Pronto Server";

        public const string PRONTO_REGISTRY_KEY_NAME = "ProntoServer";

        public const string PRONTO_APPLICATION_NAME = "Pronto Server Config";

        /// <summary>
        /// Registry path written with escaped backslashes, so at run time it contains single
        /// separators between SOFTWARE, TORRIRA and ProntoServer.
        /// </summary>
        public const string PRONTO_KEY_SRV_ROOT = "SOFTWARE\\TORRIRA\\ProntoServer";

        public const string PRONTO_APPLICATION_PATH = "C:\\Program Files (x86)\\Torrira\\Command Center\\ProntoServer";

        public const string PRONTO_EXECUTABLE_NAME = "ProntoServer.exe";

        /// <summary>
        /// The TCPA constants mirror the Pronto block one for one: app name, service name, long
        /// name, registry key, config title, key root, folder and executable.
        /// </summary>
        public const string CORBA_TCPA_APP_NAME = "TorriraTCPAConnect";

        public const string TCPA_SERVICE_NAME = "TorriraTCPAConnect";

        public const string TCPA_SERVICE_LONG_NAME = "Torrira TCPA Connect";

        public const string TCPA_REGISTRY_KEY_NAME = "TorriraTCPAConnect";

        public const string TCPA_APPLICATION_NAME = "Torrira TCPA Connect Config";

        public const string TCPA_KEY_SRV_ROOT = "SOFTWARE\\TORRIRA\\TorriraTCPAConnect";

        /// <summary>
        /// Same folder text as PRONTO_APPLICATION_PATH, so the two programs are told apart only by
        /// PRONTO_EXECUTABLE_NAME and TCPA_EXECUTABLE_NAME.
        /// </summary>
        public const string TCPA_APPLICATION_PATH = "C:\\Program Files (x86)\\Torrira\\Command Center\\ProntoServer";

        public const string TCPA_EXECUTABLE_NAME = "TorriraTCPAConnect.exe";

        private const string APP_ENTRY_SERVER_NO = "ServerNo";

        /// <summary>
        /// The default server number is held twice, as an int here and as the string "1" below; the
        /// two must be kept equal by hand.
        /// </summary>
        private const int APP_DEFAULT_SERVER_NO = 1;

        private const string APP_DEFAULT_SERVER_NO_STR = "1";

        /// <summary>
        /// Key name reused as the entry key of the NamingServiceAddress setting in the System
        /// section of IniFilesStructure.
        /// </summary>
        private const string APP_ENTRY_NAME_SERVICE = "NamingServiceAddress";

        private const string APP_DEFAULT_NAME_SERVICE = "BSA=127.0.0.1:3660";

        /// <summary>
        /// Value descriptor for OutboundActivationDelay in the Lines section. Each read builds a
        /// new one-element array, so a caller that changes the returned array affects no other
        /// caller.
        /// </summary>
        public static TorriraConfigDef.BYTE_STRUCT[] OutbdActivationDly
        {
            get
            {
                List<TorriraConfigDef.BYTE_STRUCT> t = new List<TorriraConfigDef.BYTE_STRUCT>
                {
                    new TorriraConfigDef.BYTE_STRUCT("10", 1, 10, 0)
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// Read callback for the provider combo box. It fills listOfMessage with one "name | second
        /// string" line per provider and sets valuePos to the position of the provider whose name
        /// matches currentValue, or -1. It returns the provider count. Entries are appended, so
        /// anything already in the list stays in front of them.
        /// </summary>
        private static int getListOfProvider(ref List<string> listOfMessage, ref string currentValue, out int valuePos)
        {
            int entryLength = 0;
            int providerCount = 0;
            // Set before any native call, so every early exit leaves valuePos at -1.
            valuePos = -1;
            // The first call passes a null buffer only to learn the byte length it needs. A count
            // of zero or less skips all the rest and is returned as is, with the list untouched.
            if ((providerCount = CallaBex.Global.TELImport.TL_GetListOfProvider(null, out entryLength)) > 0)
            {
                // The buffer is made two bytes longer than the reported length. Being zero-filled,
                // the spare tail only adds empty strings after the split.
                entryLength += 2;
                byte[] buffer = new byte[entryLength];
                // The second call fills the buffer. Its count replaces the first and bounds the
                // loop below, and the length it writes back is not read.
                if ((providerCount = CallaBex.Global.TELImport.TL_GetListOfProvider(buffer, out entryLength)) > 0)
                {
                    // ASCII decoding keeps one char per byte, with bytes above 127 turning into
                    // '?', and every NUL byte becomes a split point. For example, bytes
                    // "A\0x\0B\0y\0" followed by the two spare zero bytes give the entries A, x,
                    // B, y and then empty strings.
                    string[] entries = new System.Text.ASCIIEncoding().GetString(buffer).Split('\0');
                    int i = 0;
                    int index = 0;
                    // Each provider takes two consecutive strings, so index grows by 2 per
                    // provider while i counts providers. With a count of 2, the example yields the
                    // lines "A | x" and "B | y".
                    for (; i < providerCount; i++)
                    {
                        int nextIndex = index + 1;
                        // Only the first string of each pair is the name compared below. The
                        // displayed line joins both strings with " | ".
                        string name = entries[index];
                        string entry = entries[index];
                        entry = entry + " | " + entries[nextIndex];
                        listOfMessage.Add(entry);
                        // The match is trimmed and case-insensitive, so a currentValue of " b "
                        // selects position 1 in the example. currentValue must not be null. With
                        // duplicate names the last match wins, and with no match valuePos stays
                        // -1.
                        if (name.Trim().ToLower() == currentValue.Trim().ToLower())
                        {
                            valuePos = i;
                        }
                        index += 2;
                    }
                }
            }
            // Returns the first call's result when that was zero or less; otherwise it returns the
            // second call's count.
            return providerCount;
        }

        /// <summary>
        /// Turns the three strings into ASCII byte arrays, with non-ASCII characters becoming '?',
        /// and passes the native call's result back unchanged. GetBytes adds no trailing zero byte
        /// to the arrays.
        /// </summary>
        private static int CreateProvider(string providerName, string providerType, string providerPath)
        {
            System.Text.ASCIIEncoding nameEncoding = new System.Text.ASCIIEncoding();
            System.Text.ASCIIEncoding typeEncoding = new System.Text.ASCIIEncoding();
            System.Text.ASCIIEncoding pathEncoding = new System.Text.ASCIIEncoding();
            byte[] byte_providerName = nameEncoding.GetBytes(providerName);
            byte[] byte_providerType = typeEncoding.GetBytes(providerType);
            byte[] byte_providerPath = pathEncoding.GetBytes(providerPath);
            return CallaBex.Global.TELImport.TL_CreateNewProvider(byte_providerName, byte_providerType, byte_providerPath);
        }

        private static int SetProvider(string providerName)
        {
            // Same conversion as CreateProvider for a single name: ASCII bytes with no terminator
            // are passed on, and the native result is returned as is.
            return CallaBex.Global.TELImport.TL_SetTelephonyProvider(new System.Text.ASCIIEncoding().GetBytes(providerName));
        }

        /// <summary>
        /// Write callback paired with getListOfProvider in ProviderList. It receives the selected
        /// text and an output string by reference.
        /// </summary>
        private static int writeSelectedProvider(string _inMsg, ref string formatText)
        {
            // The output string is cleared before the input is checked, so the caller's string
            // ends up empty on every path.
            formatText = string.Empty;
            if (string.IsNullOrEmpty(_inMsg))
            {
                return 0;
            }
            return formatText.Length;
        }

        /// <summary>
        /// Value descriptor for the HangUpDelay entry of the Lines section. It passes the same
        /// literal arguments as NoRingBfNoAns and MaxWaitBfDrop.
        /// </summary>
        public static TorriraConfigDef.BYTE_STRUCT[] HangUpDelay
        {
            get
            {
                List<TorriraConfigDef.BYTE_STRUCT> t = new List<TorriraConfigDef.BYTE_STRUCT>
                {
                    new TorriraConfigDef.BYTE_STRUCT("99999", 1, 32767, 0)
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// One-element descriptor array, built fresh on every read like the other BYTE_STRUCT
        /// properties here.
        /// </summary>
        public static TorriraConfigDef.BYTE_STRUCT[] AlarmBroadcastFreq
        {
            get
            {
                List<TorriraConfigDef.BYTE_STRUCT> t = new List<TorriraConfigDef.BYTE_STRUCT>
                {
                    new TorriraConfigDef.BYTE_STRUCT("2", 1, 60, 0)
                };
                return t.ToArray();
            }
        }

        public static TorriraConfigDef.BYTE_STRUCT[] NoRingBfNoAns
        {
            get
            {
                List<TorriraConfigDef.BYTE_STRUCT> t = new List<TorriraConfigDef.BYTE_STRUCT>
                {
                    new TorriraConfigDef.BYTE_STRUCT("99999", 1, 32767, 0)
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// Descriptor for the MaxWaitingTimeBeforeDrop entry. The entry's own default "0" is given
        /// separately in IniFilesStructure.
        /// </summary>
        public static TorriraConfigDef.BYTE_STRUCT[] MaxWaitBfDrop
        {
            get
            {
                List<TorriraConfigDef.BYTE_STRUCT> t = new List<TorriraConfigDef.BYTE_STRUCT>
                {
                    new TorriraConfigDef.BYTE_STRUCT("99999", 1, 32767, 0)
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// Descriptor for RemoteAgentLoginTimeout. Unlike the others here, its second argument is
        /// 30 rather than 1.
        /// </summary>
        public static TorriraConfigDef.BYTE_STRUCT[] RemoteAgentLoginTimeout
        {
            get
            {
                List<TorriraConfigDef.BYTE_STRUCT> t = new List<TorriraConfigDef.BYTE_STRUCT>
                {
                    new TorriraConfigDef.BYTE_STRUCT("999", 30, 300, 0)
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// Descriptor for CheckValidationCodeTimeout, whose entry default in IniFilesStructure is
        /// "15".
        /// </summary>
        public static TorriraConfigDef.BYTE_STRUCT[] CheckValidationCodeTimeout
        {
            get
            {
                List<TorriraConfigDef.BYTE_STRUCT> t = new List<TorriraConfigDef.BYTE_STRUCT>
                {
                    new TorriraConfigDef.BYTE_STRUCT("999", 1, 30, 0)
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// Fixed choice list of six provider names, wrapped in a single COMBOBOX_STRUCT with the
        /// flag false. A new array is built on each read.
        /// </summary>
        public static TorriraConfigDef.COMBOBOX_STRUCT[] ProviderName
        {
            get
            {
                List<TorriraConfigDef.COMBOBOX_STRUCT> list = new List<TorriraConfigDef.COMBOBOX_STRUCT>();
                list.Add(new TorriraConfigDef.COMBOBOX_STRUCT(new string[6] { "Dialogic", "DlgGC", "NMS", "CorbaTel", "Simulation", "Tapi" }, false));
                return list.ToArray();
            }
        }

        /// <summary>
        /// Dynamic combo box descriptor: instead of fixed items, it carries the read and write
        /// callbacks that fill and store the provider choice.
        /// </summary>
        public static TorriraConfigDef.COMBOBOXDYNAMIC_STRUCT[] ProviderList
        {
            get
            {
                List<TorriraConfigDef.COMBOBOXDYNAMIC_STRUCT> list = new List<TorriraConfigDef.COMBOBOXDYNAMIC_STRUCT>();
                // The struct starts from default, so both delegate fields are null.
                // Delegate.Combine with a null first argument returns the second one, so each
                // field ends up holding exactly one method.
                TorriraConfigDef.COMBOBOXDYNAMIC_STRUCT item = default(TorriraConfigDef.COMBOBOXDYNAMIC_STRUCT);
                // The method group converts only because getListOfProvider's ref, ref, out
                // parameters and int result match FCTRead.
                item.fctRead = (TorriraConfigDef.FCTRead)Delegate.Combine(item.fctRead, new TorriraConfigDef.FCTRead(getListOfProvider));
                item.fctWrite = (TorriraConfigDef.FCTWrite)Delegate.Combine(item.fctWrite, new TorriraConfigDef.FCTWrite(writeSelectedProvider));
                list.Add(item);
                return list.ToArray();
            }
        }

        /// <summary>
        /// Display labels are paired with stored values by position. The last value is 99 rather
        /// than 3, so the values are not indices: "State&amp;Mode" maps to 1 and "All" maps to 99.
        /// </summary>
        public static TorriraConfigDef.COMBOBOXVALUES_STRUCT[] AgentLevel
        {
            get
            {
                List<TorriraConfigDef.COMBOBOXVALUES_STRUCT> t = new List<TorriraConfigDef.COMBOBOXVALUES_STRUCT>
                {
                    new TorriraConfigDef.COMBOBOXVALUES_STRUCT(new string[4] { "None", "State&Mode", "State&Mode/Stack", "All" }, new int[4] { 0, 1, 2, 99 })
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// Same label-to-value pattern as AgentLevel, with four levels ending at 99.
        /// </summary>
        private static TorriraConfigDef.COMBOBOXVALUES_STRUCT[] LineLevel
        {
            get
            {
                List<TorriraConfigDef.COMBOBOXVALUES_STRUCT> t = new List<TorriraConfigDef.COMBOBOXVALUES_STRUCT>
                {
                    new TorriraConfigDef.COMBOBOXVALUES_STRUCT(new string[4] { "None", "Function", "Function/Com", "All" }, new int[4] { 0, 1, 2, 99 })
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// Three levels only, so "All" sits at index 2 but stores 99.
        /// </summary>
        private static TorriraConfigDef.COMBOBOXVALUES_STRUCT[] NetComLevel
        {
            get
            {
                List<TorriraConfigDef.COMBOBOXVALUES_STRUCT> t = new List<TorriraConfigDef.COMBOBOXVALUES_STRUCT>
                {
                    new TorriraConfigDef.COMBOBOXVALUES_STRUCT(new string[3] { "None", "Message", "All" }, new int[3] { 0, 1, 99 })
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// Five levels; the first four store 0 to 3 and "All" stores 99.
        /// </summary>
        private static TorriraConfigDef.COMBOBOXVALUES_STRUCT[] ErrorLevel
        {
            get
            {
                List<TorriraConfigDef.COMBOBOXVALUES_STRUCT> t = new List<TorriraConfigDef.COMBOBOXVALUES_STRUCT>
                {
                    new TorriraConfigDef.COMBOBOXVALUES_STRUCT(new string[5] { "None", "Critical", "Critical/Error", "Critical/Error/Info", "All" }, new int[5] { 0, 1, 2, 3, 99 })
                };
                return t.ToArray();
            }
        }

        private static TorriraConfigDef.COMBOBOXVALUES_STRUCT[] ProjectLevel
        {
            get
            {
                List<TorriraConfigDef.COMBOBOXVALUES_STRUCT> t = new List<TorriraConfigDef.COMBOBOXVALUES_STRUCT>
                {
                    new TorriraConfigDef.COMBOBOXVALUES_STRUCT(new string[3] { "None", "Basic", "All" }, new int[3] { 0, 1, 99 })
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// Five IVR levels with the same numbering as ErrorLevel: 0, 1, 2, 3, then 99 for "All".
        /// </summary>
        private static TorriraConfigDef.COMBOBOXVALUES_STRUCT[] IVRLevel
        {
            get
            {
                List<TorriraConfigDef.COMBOBOXVALUES_STRUCT> t = new List<TorriraConfigDef.COMBOBOXVALUES_STRUCT>
                {
                    new TorriraConfigDef.COMBOBOXVALUES_STRUCT(new string[5] { "None", "Basic", "Basic/Function", "Basic/Function/Vox", "All" }, new int[5] { 0, 1, 2, 3, 99 })
                };
                return t.ToArray();
            }
        }

        private static TorriraConfigDef.COMBOBOXVALUES_STRUCT[] ACDLevel
        {
            get
            {
                List<TorriraConfigDef.COMBOBOXVALUES_STRUCT> t = new List<TorriraConfigDef.COMBOBOXVALUES_STRUCT>
                {
                    new TorriraConfigDef.COMBOBOXVALUES_STRUCT(new string[3] { "None", "Basic", "All" }, new int[3] { 0, 1, 99 })
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// Shared by the AdvancedLevel and MonitoringLevel entries in the Logs section, so changing
        /// this table changes both.
        /// </summary>
        private static TorriraConfigDef.COMBOBOXVALUES_STRUCT[] AdvancedLevel
        {
            get
            {
                List<TorriraConfigDef.COMBOBOXVALUES_STRUCT> t = new List<TorriraConfigDef.COMBOBOXVALUES_STRUCT>
                {
                    new TorriraConfigDef.COMBOBOXVALUES_STRUCT(new string[3] { "None", "Basic", "All" }, new int[3] { 0, 1, 99 })
                };
                return t.ToArray();
            }
        }

        /// <summary>
        /// Builds the whole INI layout: a list of sections, each holding an array of entries. An
        /// entry is given its key, its value type, a descriptor from this class or IntPtr.Zero when
        /// it has none, a default string, a label and the flag false. Because it reads the
        /// descriptor properties as it goes, each call yields new arrays throughout.
        /// </summary>
        public static TorriraConfigDef.INIFilesStruct[] IniFilesStructure
        {
            get
            {
                List<TorriraConfigDef.INIFilesStruct> list = new List<TorriraConfigDef.INIFilesStruct>();
                // System section. Its entries are added in display order, and that order is kept
                // by ToArray.
                List<TorriraConfigDef.INIFilesSectionStruct> systemEntries = new List<TorriraConfigDef.INIFilesSectionStruct>();
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("ProntoNo", TorriraConfigDef.TYPE_DEF.TYPE_BYTE, ServerId, "1", "Pronto server number", false));
                // The key comes from APP_ENTRY_NAME_SERVICE, so renaming that constant also
                // renames this INI key.
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_NAME_SERVICE, TorriraConfigDef.TYPE_DEF.TYPE_NAMING_SERVICE_ADDRESS, IntPtr.Zero, ".", "Naming service address", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("ClientContext", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "", "Client context for SaaS mode telephony", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct(APP_ENTRY_COMPUTER_NAME, TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "", "Computer network name", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("LogShareName", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "Log", "Log network share name", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("ScriptShareName", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "Script", "Script network share name", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("VoxShareName", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "Vox", "Vox network share name", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("TplShareName", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "Tpl", "Tpl network share name", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("VmShareName", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "VoiceMail", "VoiceMail network share name", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("OptionShareName", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "Option", "Option network share name", false));
                // Boolean entries share the BooleanValue descriptor and take "1" or "0" as their
                // default text.
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("AgentDestructionOnSessionCrash", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, RegProntoServer.BooleanValue, "1", "Destroy agent session on crash", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("NetBiosSupport", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, BooleanValue, "0", "NetBios support", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("FileManagerUrl", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "", "Url of the FileManager Web service", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("OraCPA", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, BooleanValue, "0", "The user does not need to talk", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("OraAnsweringMachinePass", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, RegProntoServer.BooleanValue, "0", "If CPA is used, if Answering Machine, the Pronto should hang up", false));
                // Stored as a plain string with default "60", so no range descriptor is attached
                // to it.
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("RemoteInboundAgentConnectTimeout", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "60", "Timeout before returning an error in RemoteInbound (in seconds)", false));
                systemEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("UseAsyncNumberServerClient", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, BooleanValue, "0", "Pronto will use the Asynchronous CORBA technique", false));
                list.Add(new TorriraConfigDef.INIFilesStruct("System", systemEntries.ToArray()));
                // Logs section. Every level entry defaults to "99", the value that each level
                // table pairs with "All".
                List<TorriraConfigDef.INIFilesSectionStruct> logEntries = new List<TorriraConfigDef.INIFilesSectionStruct>();
                logEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("AgentLevel", TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOXVALUES, AgentLevel, "99", "Agent level", false));
                logEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("LineLevel", TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOXVALUES, LineLevel, "99", "Line level", false));
                logEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("NetComLevel", TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOXVALUES, NetComLevel, "99", "NetCom level", false));
                logEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("ErrorLevel", TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOXVALUES, ErrorLevel, "99", "Error level", false));
                logEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("ProjectLevel", TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOXVALUES, ProjectLevel, "99", "Project level", false));
                logEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("IVRLevel", TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOXVALUES, IVRLevel, "99", "IVR level", false));
                logEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("ACDLevel", TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOXVALUES, ACDLevel, "99", "ACD level", false));
                logEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("AdvancedLevel", TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOXVALUES, AdvancedLevel, "99", "Advanced level", false));
                // Reuses the AdvancedLevel table, so the monitoring level offers None, Basic and
                // All.
                logEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("MonitoringLevel", TorriraConfigDef.TYPE_DEF.TYPE_COMBOBOXVALUES, AdvancedLevel, "99", "Monitoring level", false));
                // NbDay is typed as a byte entry with the NbDayLog descriptor and a default of 90
                // days.
                logEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("NbDay", TorriraConfigDef.TYPE_DEF.TYPE_BYTE, NbDayLog, "90", "Number of days", false));
                list.Add(new TorriraConfigDef.INIFilesStruct("Logs", logEntries.ToArray()));
                // Broadcast section with two boolean switches, both off by default.
                List<TorriraConfigDef.INIFilesSectionStruct> broadcastEntries = new List<TorriraConfigDef.INIFilesSectionStruct>();
                broadcastEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("NoSampleProjectMessage", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, BooleanValue, "0", "Broadcast message: No more sample available to the agents", false));
                broadcastEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("NoSampleProjectSwitch", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, BooleanValue, "0", "Broadcast action: Switch aagnets from project when No more sample is available to the agents", false));
                list.Add(new TorriraConfigDef.INIFilesStruct("Broadcast", broadcastEntries.ToArray()));
                // Reports section: where to find the SQL server and database, plus the report and
                // billing switches and the billing file name.
                List<TorriraConfigDef.INIFilesSectionStruct> reportEntries = new List<TorriraConfigDef.INIFilesSectionStruct>();
                reportEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("SqlServerId", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "6", "Sql ServerId (DirectoryServer)", false));
                reportEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("SqlDatabaseName", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "TorriraSystem", "Sql Database name", false));
                reportEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Active", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, BooleanValue, "1", "Report state (active/inactive)", false));
                reportEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Billing", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, BooleanValue, "0", "Billing state (active/inactive)", false));
                reportEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("BillingName", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "BillingProject.log", "Billing project filename", false));
                list.Add(new TorriraConfigDef.INIFilesStruct("Reports", reportEntries.ToArray()));
                // Repeats the SqlServerId and SqlDatabaseName keys of Reports with the same
                // defaults. They stay separate settings because they sit in a different section,
                // so editing one default does not change the other.
                List<TorriraConfigDef.INIFilesSectionStruct> doNotCallEntries = new List<TorriraConfigDef.INIFilesSectionStruct>();
                doNotCallEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("SqlServerId", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "6", "Sql ServerId (DirectoryServer)", false));
                doNotCallEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("SqlDatabaseName", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "TorriraSystem", "Sql Database name", false));
                doNotCallEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("SqlTableName", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "DoNotCallList", "Sql Table name", false));
                doNotCallEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("SqlFieldName", TorriraConfigDef.TYPE_DEF.TYPE_STRING, IntPtr.Zero, "Phone", "Sql Field name", false));
                list.Add(new TorriraConfigDef.INIFilesStruct("DoNotCallList", doNotCallEntries.ToArray()));
                List<TorriraConfigDef.INIFilesSectionStruct> providerEntries = new List<TorriraConfigDef.INIFilesSectionStruct>();
                // This is the only entry whose options come from a callback. ProviderList supplies
                // getListOfProvider, so the choices reflect the providers the telephony layer
                // reports when it runs, and the default is empty.
                providerEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("ProviderName", TorriraConfigDef.TYPE_DEF.TYPE_COMBODYNAMIC, ProviderList, "", "Provider name", false));
                list.Add(new TorriraConfigDef.INIFilesStruct("TelephonyProvider", providerEntries.ToArray()));
                // Lines section. Ten line groups, Group0 to Group9, are labelled 1 to 10, and only
                // Group0 has a default, "1-999".
                List<TorriraConfigDef.INIFilesSectionStruct> lineEntries = new List<TorriraConfigDef.INIFilesSectionStruct>();
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Group0", TorriraConfigDef.TYPE_DEF.TYPE_LINE, IntPtr.Zero, "1-999", "Line group 1", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Group1", TorriraConfigDef.TYPE_DEF.TYPE_LINE, IntPtr.Zero, "", "Line group 2", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Group2", TorriraConfigDef.TYPE_DEF.TYPE_LINE, IntPtr.Zero, "", "Line group 3", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Group3", TorriraConfigDef.TYPE_DEF.TYPE_LINE, IntPtr.Zero, "", "Line group 4", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Group4", TorriraConfigDef.TYPE_DEF.TYPE_LINE, IntPtr.Zero, "", "Line group 5", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Group5", TorriraConfigDef.TYPE_DEF.TYPE_LINE, IntPtr.Zero, "", "Line group 6", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Group6", TorriraConfigDef.TYPE_DEF.TYPE_LINE, IntPtr.Zero, "", "Line group 7", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Group7", TorriraConfigDef.TYPE_DEF.TYPE_LINE, IntPtr.Zero, "", "Line group 8", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Group8", TorriraConfigDef.TYPE_DEF.TYPE_LINE, IntPtr.Zero, "", "Line group 9", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("Group9", TorriraConfigDef.TYPE_DEF.TYPE_LINE, IntPtr.Zero, "", "Line group 10", false));
                // The default "2" is paired with the HangUpDelay descriptor built above.
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("HangUpDelay", TorriraConfigDef.TYPE_DEF.TYPE_BYTE, HangUpDelay, "2", "Hang up delay", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("MaxWaitingTimeBeforeDrop", TorriraConfigDef.TYPE_DEF.TYPE_BYTE, MaxWaitBfDrop, "0", "Maximum time before drop", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("AudioInboundBeep", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, RegProntoServer.BooleanValue, "1", "Audio beep for inbound call", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("AudioOutboundBeep", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, BooleanValue, "1", "Audio beep for outbound call", false));
                // Uses OutbdActivationDly as its descriptor, with the default "1".
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("OutboundActivationDelay", TorriraConfigDef.TYPE_DEF.TYPE_BYTE, OutbdActivationDly, "1", "Minimum outbound line activation delay", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("OutboundActivationNbLinesBetweenDelay", TorriraConfigDef.TYPE_DEF.TYPE_LINEACTIVATION, IntPtr.Zero, "", "Not supported", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("IntelligentGroupSelection", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, RegProntoServer.BooleanValue, "0", "Intelligent group selection", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("DisconnectSupervision", TorriraConfigDef.TYPE_DEF.TYPE_BOOLEAN, RegProntoServer.BooleanValue, "1", "Disconnect supervision", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("RemoteAgentLoginTimeout", TorriraConfigDef.TYPE_DEF.TYPE_BYTE, RemoteAgentLoginTimeout, "30", "Remote agent login timeout", false));
                lineEntries.Add(new TorriraConfigDef.INIFilesSectionStruct("CheckValidationCodeTimeout", TorriraConfigDef.TYPE_DEF.TYPE_BYTE, CheckValidationCodeTimeout, "15", "DTMF validation code ", false));
                list.Add(new TorriraConfigDef.INIFilesStruct("Lines", lineEntries.ToArray()));
                // Sections come out in the order they were added: System, Logs, Broadcast,
                // Reports, DoNotCallList, TelephonyProvider, Lines.
                return list.ToArray();
            }
        }
    }
}
