/*
 * Holds the shared definitions for telephony call results and for the configuration editor. TELDef
 * pairs numeric result codes with display text. The Torrira control classes add two public fields
 * to standard WinForms widgets. TorriraConfigDef describes configuration fields: an INIFilesStruct
 * holds a section name and an array of INIFilesSectionStruct entries. Each entry carries a
 * TYPE_DEF and, depending on which constructor built it, at most one parameter array: combobox
 * lists, label/value pairs, byte ranges, directory titles or read/write callbacks. Constructors
 * copy the arrays they receive and store empty ones as null, so readers must null-check every
 * parameter array before use.
 */
namespace DrameVio;

using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Only the lookup table needs an instance; the enum and the constants are static and can be used
/// through the type name without constructing a TELDef.
/// </summary>
public class TELDef {
    /// <summary>
    /// The constructor fills this with 38 entries, codes 07 to 45 plus 59. Codes -1 to 6, 60, 61,
    /// 64 and 255 have no entry, so the indexer throws KeyNotFoundException for them and
    /// TryGetValue returns false. Because the field is public, any holder can add to it or replace
    /// it after construction.
    /// </summary>
    public Dictionary<TELDef.TL_RESULTS, string> ResultDicio;
    // error defines
    public enum TL_RESULTS : int {
        /// <summary>
        /// This is the only negative member. Its text, TL_MSG_SWITCH_NOT_SUPPORTED, is not loaded
        /// into ResultDicio.
        /// </summary>
        TL_SWITCH_NOT_SUPPORTED      = -1 ,
        /// <summary>
        /// Zero is also default(TL_RESULTS), so a result field that was never assigned reads as
        /// TL_SUCCESS.
        /// </summary>
        TL_SUCCESS                   = 0 ,
        TL_FAILURE                   = 1 ,
        TL_NO_DRIVER                = 2 ,
        TL_TIME_OUT                 = 3 ,
        TL_DISCONNECT               = 4 ,
        TL_STOPPED                  = 5 ,
        TL_FILE_ERROR               = 6 ,
        TL_BUSY                     = 7 ,
        TL_NO_ANSWER                = 8 ,
        TL_NO_RING                  = 9 ,
        TL_ANSWERED                 = 10 ,
        TL_OPER_INTER               = 11 ,
        TL_CANCELLED                = 12 ,
        TL_NO_RESSOURCE             = 13 ,
        TL_FNC_NOT_SUPP             = 14 ,
        TL_DO_NOT_CALL              = 15 ,
        TL_AGENT_CONNECT            = 16 ,
        TL_NO_DIALTONE              = 17 ,
        TL_FAX_TONE                 = 18 ,
        TL_ANS_MACHINE              = 19 ,
        TL_ANS_PERSON               = 20 ,
        TL_MODEM_TONE               = 21 ,
        TL_USER_TONE1               = 22 ,
        TL_USER_TONE2               = 23 ,
        TL_USER_TONE3               = 24 ,
        TL_USER_TONE4               = 25 ,
        TL_USER_TONE5               = 26 ,
        TL_NO_BOARD                 = 29 ,          // Configuration Error
        TL_LINE_DOWN                = 30 ,          // Line is down (ISDN Layer 1 error)
        TL_INVALID_PHONE_NO         = 31 ,          // Invalid Phone number
        TL_ERR_INIT_DRIVER          = 32 ,          // Can't initalise driver (task not started, etc...)
        TL_DRIVER_NO_SUPPORT        = 33 ,          // Not supported by driver
        TL_DEVICE_NO_SUPPORT        = 34 ,          // Not supported by device
        TL_IO_ACTIVITY              = 35 ,          // device IO conflict reception
        /// <summary>
        /// The numeric suffixes of the three TL_OPER_INTER_ names give the ISDN cause in decimal:
        /// 34 = 0x22, 41 = 0x29 and 44 = 0x2C. The enum value itself (36, 37, 38) is a separate
        /// result code.
        /// </summary>
        TL_OPER_INTER_34            = 36 ,          // ISDN cause value 0x22 No circuit/channel available
        TL_OPER_INTER_41            = 37 ,          // ISDN cause value 0x29 Temporary failure
        TL_OPER_INTER_44            = 38 ,          // ISDN cause value 0x2C Requested Circuit/channel not available
        TL_HANGUP                   = 39 ,          // ISDN cause value 0x10 Normal call clearing ISDN cause Value
        TL_PHONE_OFF                = 40 ,          // ISDN cause value 0x14 No user responding ISDN cause Value
        TL_REJECT                   = 41 ,          // ISDN cause value 0x15 CallRejected ISDN cause Value
        TL_NOTDISTURB               = 42 ,          // ISDN cause value 0x1A User Busy ISDN cause Value
        TL_NETERR                   = 43 ,          // ISDN cause value 0x1B, 0X1D, 0X2A, 0X2F, 0X4F, 0X58, 0X66, 0X6F, 0X7F ISDN cause Value
        TL_NOSERVICE                = 44 ,          // ISDN cause value 0x3F
        TL_NOROUTE                  = 45 ,          // ISDN cause value 0x03 NoRouteToDestination ISDN cause Value
        /// <summary>
        /// The decimal 25 in the name is the same cause as the hex 0x19 in TL_MSG_ISDN_CAUSE_25.
        /// </summary>
        TL_ISDN_CAUSE_25            = 59 ,
        TL_LINE_RESET               = 61 ,
        TL_ERR_INTERNAL_ERROR       = 60 ,
        /// <summary>
        /// This is the largest member and lies above TL_MAX_RESULT. It has no TL_MSG_ constant and
        /// no ResultDicio entry.
        /// </summary>
        TL_STOP_ANSWER              = 255,
        TL_ERR_UNKNOWN              = 64
    };

    /// <summary>
    /// This equals TL_ERR_UNKNOWN (64). A range check of 0..TL_MAX_RESULT admits TL_ERR_UNKNOWN but
    /// excludes TL_STOP_ANSWER (255) and TL_SWITCH_NOT_SUPPORTED (-1).
    /// </summary>
    public const int TL_MAX_RESULT = 64;

    // new result string
    public const string TL_MSG_SUCCESS                  = "Success";
    /// <summary>
    /// Each TL_MSG_X is the text for TL_RESULTS.TL_X where such a member exists. Because these are
    /// const, their values are compiled into every assembly that reads them, so changing a string
    /// needs those assemblies rebuilt to see the new text.
    /// </summary>
    public const string TL_MSG_FAILURE                  = "Failure";
    public const string TL_MSG_NO_DRIVER                = "No Driver";
    public const string TL_MSG_TIME_OUT                 = "Time out";
    public const string TL_MSG_DISCONNECT               = "Disconnect";
    public const string TL_MSG_STOPPED                  = "Stopped";
    public const string TL_MSG_FILE_ERROR               = "File error";
    public const string TL_MSG_BUSY                     = "Busy";
    public const string TL_MSG_NO_ANSWER                = "No Answer";
    public const string TL_MSG_NO_RING                  = "No Ring";
    public const string TL_MSG_ANSWERED                 = "Answered";
    public const string TL_MSG_OPER_INTER               = "Operator Intercept";
    public const string TL_MSG_CANCELLED                = "Cancelled";
    public const string TL_MSG_NO_RESSOURCE             = "No ressource";
    public const string TL_MSG_FNC_NOT_SUPP             = "Not supported";
    public const string TL_MSG_DO_NOT_CALL              = "In DoNotCall List";
    public const string TL_MSG_AGENT_CONNECT            = "An agent is connected";
    public const string TL_MSG_NO_DIALTONE              = "No Dial Tone";
    public const string TL_MSG_FAX_TONE                 = "Fax";
    public const string TL_MSG_ANS_MACHINE              = "Answering Machine";
    public const string TL_MSG_ANS_PERSON               = "Answering Person";
    public const string TL_MSG_MODEM_TONE               = "Modem";
    public const string TL_MSG_USER_TONE1               = "User Tone 1";
    public const string TL_MSG_USER_TONE2               = "User Tone 2";
    public const string TL_MSG_USER_TONE3               = "User Tone 3";
    public const string TL_MSG_USER_TONE4               = "User Tone 4";
    public const string TL_MSG_USER_TONE5               = "User Tone 5";
    public const string TL_MSG_LINE_DOWN                = "Line is down";
    public const string TL_MSG_INVALID_PHONE_NO         = "Invalid phone number";
    public const string TL_MSG_DRIVER_NO_SUPPORT        = "Not supported by driver";
    public const string TL_MSG_DEVICE_NO_SUPPORT        = "Not supported by device";
    public const string TL_MSG_IO_ACTIVITY              = "Device IO conflict reception";
    /// <summary>
    /// These ISDN texts give only the cause number; the meaning of each cause appears in the enum
    /// comments above.
    /// </summary>
    public const string TL_MSG_OPER_INTER_34            = "ISDN cause value 0x22";
    public const string TL_MSG_OPER_INTER_41            = "ISDN cause value 0x29";
    public const string TL_MSG_OPER_INTER_44            = "ISDN cause value 0x2C";
    public const string TL_MSG_HANGUP                   = "ISDN cause value 0x10";
    public const string TL_MSG_PHONE_OFF                = "ISDN cause value 0x14";
    public const string TL_MSG_REJECT                   = "ISDN cause value 0x15";
    public const string TL_MSG_NOTDISTURB               = "ISDN cause value 0x1A";
    /// <summary>
    /// One result code stands for nine different ISDN causes, so the actual cause cannot be
    /// recovered from TL_NETERR or from this text.
    /// </summary>
    public const string TL_MSG_NETERR                   = "ISDN cause value 0x1B, 0X1D, 0X2A, 0X2F, 0X4F, 0X58, 0X66, 0X6F, 0X7F";
    public const string TL_MSG_NOSERVICE                = "ISDN cause value 0x3F";
    public const string TL_MSG_NOROUTE                  = "ISDN cause value 0x03";
    public const string TL_MSG_ISDN_CAUSE_25            = "ISDN cause value 0x19";
    public const string TL_MSG_SWITCH_NOT_SUPPORTED     = " Function not supported";
    public const string TL_MSG_ERR_INIT_DRIVER          = "Can't initialise driver";
    public const string TL_MSG_ERR_INTERNAL_ERROR       = "Internal error";
    public const string TL_MSG_NO_BOARD                 = "No Board in the configuration";
    /// <summary>
    /// No TL_RESULTS member carries this name, so no result code maps to this text.
    /// </summary>
    public const string TL_MSG_SWITCH_NOT_IMPLEMENTED   = "Function not implemented";


    /// <summary>
    /// Each instance builds its own dictionary. Dictionary.Add throws ArgumentException on a
    /// repeated key, so adding a line whose code is already present makes construction fail.
    /// </summary>
    public TELDef() {
        ResultDicio = new Dictionary<TELDef.TL_RESULTS, string>();

        // The trailing comments give each code's decimal value so the rows can be checked against
        // the enum.
        ResultDicio.Add(TELDef.TL_RESULTS.TL_BUSY                        , TL_MSG_BUSY);                  // 07
        ResultDicio.Add(TELDef.TL_RESULTS.TL_NO_ANSWER                   , TL_MSG_NO_ANSWER);             // 08
        ResultDicio.Add(TELDef.TL_RESULTS.TL_NO_RING                     , TL_MSG_NO_RING);               // 09
        ResultDicio.Add(TELDef.TL_RESULTS.TL_ANSWERED                    , TL_MSG_ANSWERED);              // 10
        ResultDicio.Add(TELDef.TL_RESULTS.TL_OPER_INTER                  , TL_MSG_OPER_INTER);            // 11
        ResultDicio.Add(TELDef.TL_RESULTS.TL_CANCELLED                   , TL_MSG_CANCELLED);             // 12
        ResultDicio.Add(TELDef.TL_RESULTS.TL_NO_RESSOURCE                , TL_MSG_NO_RESSOURCE);          // 13
        ResultDicio.Add(TELDef.TL_RESULTS.TL_FNC_NOT_SUPP                , TL_MSG_FNC_NOT_SUPP);          // 14
        ResultDicio.Add(TELDef.TL_RESULTS.TL_DO_NOT_CALL                 , TL_MSG_DO_NOT_CALL);           // 15
        ResultDicio.Add(TELDef.TL_RESULTS.TL_AGENT_CONNECT               , TL_MSG_AGENT_CONNECT);         // 16
        ResultDicio.Add(TELDef.TL_RESULTS.TL_NO_DIALTONE                 , TL_MSG_NO_DIALTONE);           // 17
        ResultDicio.Add(TELDef.TL_RESULTS.TL_FAX_TONE                    , TL_MSG_FAX_TONE);              // 18
        ResultDicio.Add(TELDef.TL_RESULTS.TL_ANS_MACHINE                 , TL_MSG_ANS_MACHINE);           // 19
        ResultDicio.Add(TELDef.TL_RESULTS.TL_ANS_PERSON                  , TL_MSG_ANS_PERSON);            // 20
        ResultDicio.Add(TELDef.TL_RESULTS.TL_MODEM_TONE                  , TL_MSG_MODEM_TONE);            // 21
        ResultDicio.Add(TELDef.TL_RESULTS.TL_USER_TONE1                  , TL_MSG_USER_TONE1);            // 22
        ResultDicio.Add(TELDef.TL_RESULTS.TL_USER_TONE2                  , TL_MSG_USER_TONE2);            // 23
        ResultDicio.Add(TELDef.TL_RESULTS.TL_USER_TONE3                  , TL_MSG_USER_TONE3);            // 24
        ResultDicio.Add(TELDef.TL_RESULTS.TL_USER_TONE4                  , TL_MSG_USER_TONE4);            // 25
        ResultDicio.Add(TELDef.TL_RESULTS.TL_USER_TONE5                  , TL_MSG_USER_TONE5);            // 26
        ResultDicio.Add(TELDef.TL_RESULTS.TL_NO_BOARD                    , TL_MSG_NO_BOARD);              // 29 : Configuration Error
        ResultDicio.Add(TELDef.TL_RESULTS.TL_LINE_DOWN                   , TL_MSG_LINE_DOWN);             // 30 : Line is down (ISDN Layer 1 error)
        ResultDicio.Add(TELDef.TL_RESULTS.TL_INVALID_PHONE_NO            , TL_MSG_INVALID_PHONE_NO);      // 31 : Invalid Phone number
        ResultDicio.Add(TELDef.TL_RESULTS.TL_ERR_INIT_DRIVER             , TL_MSG_ERR_INIT_DRIVER);       // 32 : Can't initalise driver (task not started, etc...)
        ResultDicio.Add(TELDef.TL_RESULTS.TL_DRIVER_NO_SUPPORT           , TL_MSG_DRIVER_NO_SUPPORT);     // 33 : Not supported by driver
        ResultDicio.Add(TELDef.TL_RESULTS.TL_DEVICE_NO_SUPPORT           , TL_MSG_DEVICE_NO_SUPPORT);     // 34 : Not supported by device
        ResultDicio.Add(TELDef.TL_RESULTS.TL_IO_ACTIVITY                 , TL_MSG_IO_ACTIVITY);           // 35 : device IO conflict reception
        ResultDicio.Add(TELDef.TL_RESULTS.TL_OPER_INTER_34               , TL_MSG_OPER_INTER_34);         // 36 : ISDN cause value 0x22 No circuit/channel available
        ResultDicio.Add(TELDef.TL_RESULTS.TL_OPER_INTER_41               , TL_MSG_OPER_INTER_41);         // 37 : ISDN cause value 0x29 Temporary failure
        ResultDicio.Add(TELDef.TL_RESULTS.TL_OPER_INTER_44               , TL_MSG_OPER_INTER_44);         // 38 : ISDN cause value 0x2C Requested Circuit/channel not available
        ResultDicio.Add(TELDef.TL_RESULTS.TL_HANGUP                      , TL_MSG_HANGUP);                // 39 : ISDN cause value 0x10 Normal call clearing ISDN cause Value
        ResultDicio.Add(TELDef.TL_RESULTS.TL_PHONE_OFF                   , TL_MSG_PHONE_OFF);             // 40 : ISDN cause value 0x14 No user responding ISDN cause Value
        ResultDicio.Add(TELDef.TL_RESULTS.TL_REJECT                      , TL_MSG_REJECT);                // 41 : ISDN cause value 0x15 CallRejected ISDN cause Value
        ResultDicio.Add(TELDef.TL_RESULTS.TL_NOTDISTURB                  , TL_MSG_NOTDISTURB);            // 42 : ISDN cause value 0x1A User Busy ISDN cause Value
        ResultDicio.Add(TELDef.TL_RESULTS.TL_NETERR                      , TL_MSG_NETERR);                // 43 : ISDN cause value 0x1B, 0X1D, 0X2A, 0X2F, 0X4F, 0X58, 0X66, 0X6F, 0X7F ISDN cause Value
        ResultDicio.Add(TELDef.TL_RESULTS.TL_NOSERVICE                   , TL_MSG_NOSERVICE);             // 44 : ISDN cause value 0x3F
        ResultDicio.Add(TELDef.TL_RESULTS.TL_NOROUTE                     , TL_MSG_NOROUTE);               // 45 : ISDN cause value 0x03 NoRouteToDestination ISDN cause Value
        ResultDicio.Add(TELDef.TL_RESULTS.TL_ISDN_CAUSE_25               , TL_MSG_ISDN_CAUSE_25);         // 59
    }


}

/// <summary>
/// A Button with two extra public fields; the class stores them and adds no behaviour of its own.
/// </summary>
public class TorriraButton : System.Windows.Forms.Button {
    /// <summary>
    /// Both constructors set this to false; nothing in this class acts on it.
    /// </summary>
    public bool hideForScroll;
    /// <summary>
    /// Neither constructor sets this, so it stays null until the owner assigns it.
    /// </summary>
    public string parentRowColId;   // only for broadast filtering
    public TorriraButton() {
        hideForScroll = false;
    }
    /// <summary>
    /// Name is the key WinForms uses in Controls.Find and in the string indexer of a
    /// ControlCollection, so it should be unique within a parent.
    /// </summary>
    public TorriraButton(string _name, string _text) {
        Name = _name;
        Text = _text;
        hideForScroll = false;
    }
}
/// <summary>
/// A ComboBox carrying the same two extra fields as TorriraButton.
/// </summary>
public class TorriraComboBox : System.Windows.Forms.ComboBox {
    public bool hideForScroll;
    public string parentRowColId;   // only for broadast filtering
    public TorriraComboBox() {
        hideForScroll = false;
        // DropDownList lets the user pick only an existing entry; free text cannot be typed in.
        DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    }
    public TorriraComboBox(string _name, string _text) {
        Name = _name;
        Text = _text;
        hideForScroll = false;
        DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    }
    /// <summary>
    /// Appends to Items without checking for duplicates. If Sorted is true, the control places the
    /// entry in sort order instead.
    /// </summary>
    public void AddItem(string sValue) {
        Items.Add(sValue);
    }
}

/// <summary>
/// Groups constants, nested types, delegates and enums that describe configuration fields. The
/// constructor does nothing, so every member is reached through the type name.
/// </summary>
public class TorriraConfigDef {
    public TorriraConfigDef() {
    }

    #region Constant
    /// <summary>
    /// ASCII backspace (8) and carriage return (13) as char constants.
    /// </summary>
    public const char BACKSPACE_CHAR = (char) 8;
    public const char RETURN_CHAR =  (char) 13;
    public const int VX_CFGSECTION_MAXPARM = 64;
    public const int VX_CFGCOMBO_MAXENTRIES = 20;
    public const int VX_CFGCOMBOVAL_MAXENTRIES = 35;

    /// <summary>
    /// Named values that can be passed as the bool crypted argument of the INIFilesSectionStruct
    /// constructors.
    /// </summary>
    public const bool TORRIRA_ENCRYPTED_VALUE        = true;
    public const bool TORRIRA_NOT_ENCRYPTED_VALUE    = false;
    public const string DEFAULT_PASSWORD_PARAMETER = "********";

    #endregion

    #region structure
    /// <summary>
    /// This is a class despite its name, so every holder of a reference shares one instance and
    /// sees edits made through any of them. Each instance describes one configuration field; which
    /// parameter member is meaningful depends on TypeDefinition and on which constructor built it.
    /// </summary>
    public class INIFilesSectionStruct {
        public string FieldName;
        public TYPE_DEF TypeDefinition;
        /// <summary>
        /// Only the first constructor sets this; every other overload leaves it at IntPtr.Zero.
        /// </summary>
        public nint StructTypeParameter;
        /// <summary>
        /// After any constructor, at most one of these five arrays is non-null: the one matching
        /// the overload used. An empty input array leaves it null as well.
        /// </summary>
        public COMBOBOX_STRUCT[] comboboxStructParam;
        public COMBOBOXVALUES_STRUCT[] comboboxValuesParam;
        public BYTE_STRUCT[] byteStructParam;
        public DIRECTORYPATH_STRUCT[] dirStructParam;
        public COMBOBOXDYNAMIC_STRUCT[] dynamicComboboxParam;
        public string DefaultValue;
        public string HintText;
        public bool Crypted;
        /// <summary>
        /// No constructor sets this, so it stays string.Empty unless assigned afterwards.
        /// </summary>
        public string configKey;

        /// <summary>
        /// Resets every field to an empty string, zero or null. Each constructor calls this first,
        /// so fields its overload does not touch hold string.Empty instead of the null a class
        /// field would otherwise start with.
        /// </summary>
        private void initComponents() {
            FieldName = string.Empty;
            TypeDefinition = TYPE_DEF.TYPE_NULL;
            StructTypeParameter = System.IntPtr.Zero;
            DefaultValue = string.Empty;
            HintText = string.Empty;
            Crypted = false;
            configKey = string.Empty;
            comboboxStructParam = null;
            comboboxValuesParam = null;
            byteStructParam = null;
            dirStructParam = null;
            dynamicComboboxParam = null;

        }

        /// <summary>
        /// This overload is for types whose extra data is a native-sized value rather than an
        /// array; all parameter arrays stay null.
        /// </summary>
        public INIFilesSectionStruct(string fieldName, TYPE_DEF typeDefinition, nint structTypeParam, string defValue, string hintText, bool crypted) {
            initComponents();
            FieldName = fieldName;
            TypeDefinition = typeDefinition;
            StructTypeParameter = structTypeParam;
            DefaultValue = defValue;
            HintText = hintText;
            Crypted = crypted;
        }

        /// <summary>
        /// Copies the descriptors into a new array, so later changes to the caller's array do not
        /// reach this field. The COMBOBOX_STRUCT values are copied, but the string arrays inside
        /// them are still shared with the caller. A null structParam throws NullReferenceException
        /// at .Length.
        /// </summary>
        public INIFilesSectionStruct(string fieldName, TYPE_DEF typeDefinition, COMBOBOX_STRUCT[] structParam, string defValue, string hintText, bool crypted) {
            initComponents();
            FieldName = fieldName;
            DefaultValue = defValue;
            HintText = hintText;
            Crypted = crypted;
            TypeDefinition = typeDefinition;

            // Empty input is stored as null, not as a zero-length array. For example, new
            // COMBOBOX_STRUCT[0] leaves comboboxStructParam null, so readers must test for null
            // rather than for Length == 0.
            if ( structParam.Length != 0 ) {
                comboboxStructParam = new COMBOBOX_STRUCT[structParam.Length];
                structParam.CopyTo(comboboxStructParam, 0);
            } else {
                comboboxStructParam = null;
            }
        }
        /// <summary>
        /// Follows the same copy-or-null pattern for label/value pairs. The fields are assigned in
        /// a different order here, but none depends on another.
        /// </summary>
        public INIFilesSectionStruct(string fieldName, TYPE_DEF typeDefinition, COMBOBOXVALUES_STRUCT[] structParam, string defValue, string hintText, bool crypted) {
            initComponents();
            DefaultValue = defValue;
            HintText = hintText;
            Crypted = crypted;
            FieldName = fieldName;
            TypeDefinition = typeDefinition;
            if ( structParam.Length != 0 ) {
                comboboxValuesParam = new COMBOBOXVALUES_STRUCT[structParam.Length];
                structParam.CopyTo(comboboxValuesParam, 0);
            } else {
                comboboxValuesParam = null;
            }
        }
        /// <summary>
        /// Follows the same pattern for byte ranges; the order of the assignments does not matter.
        /// </summary>
        public INIFilesSectionStruct(string fieldName, TYPE_DEF typeDefinition, BYTE_STRUCT[] structParam, string defValue, string hintText, bool crypted) {
            initComponents();
            FieldName = fieldName;
            TypeDefinition = typeDefinition;
            if ( structParam.Length != 0 ) {
                byteStructParam = new BYTE_STRUCT[structParam.Length];
                structParam.CopyTo(byteStructParam, 0);
            } else {
                byteStructParam = null;
            }
            DefaultValue = defValue;
            HintText = hintText;
            Crypted = crypted;
        }
        public INIFilesSectionStruct(string fieldName, TYPE_DEF typeDefinition, DIRECTORYPATH_STRUCT[] structParam, string defValue, string hintText, bool crypted) {
            initComponents();
            FieldName = fieldName;
            TypeDefinition = typeDefinition;
            byteStructParam = null;
            if ( structParam.Length != 0 ) {
                dirStructParam = new DIRECTORYPATH_STRUCT[structParam.Length];
                structParam.CopyTo(dirStructParam, 0);
            } else {
                dirStructParam = null;
            }
            DefaultValue = defValue;
            HintText = hintText;
            Crypted = crypted;
        }
        /// <summary>
        /// Copying this array duplicates the delegate references, so both arrays end up calling the
        /// same read and write methods.
        /// </summary>
        public INIFilesSectionStruct(string fieldName, TYPE_DEF typeDefinition, COMBOBOXDYNAMIC_STRUCT[] structParam, string defValue, string hintText, bool crypted) {
            initComponents();
            DefaultValue = defValue;
            HintText = hintText;
            Crypted = crypted;
            FieldName = fieldName;
            TypeDefinition = typeDefinition;
            if ( structParam.Length != 0 ) {
                dynamicComboboxParam = new COMBOBOXDYNAMIC_STRUCT[structParam.Length];
                structParam.CopyTo(dynamicComboboxParam, 0);
            } else {
                dynamicComboboxParam = null;
            }
        }

    };
    /// <summary>
    /// Groups one section name with its field descriptors. default(INIFilesStruct) has a null
    /// _section and a null DataField, just like a section built from an empty array.
    /// </summary>
    public struct INIFilesStruct {
        public string _section;  // section name  ex: [TorriraMessage]={section name} = value
        private INIFilesSectionStruct[] _dataField;   // section parameter ex: section name, type,maximum lenght.
        /// <summary>
        /// Returns the internal array itself, not a copy, so callers can replace its elements in
        /// place. The value is null both for an empty input and for a default struct.
        /// </summary>
        public INIFilesSectionStruct[] DataField {
            get {
                if ( _dataField == null ) {
                    return null;
                }

                return _dataField;
            }
        }
        /// <summary>
        /// Copies only the array of references; the INIFilesSectionStruct objects are shared with
        /// the caller. A null _fieldArray throws NullReferenceException at .Length.
        /// </summary>
        public INIFilesStruct(string _secName, INIFilesSectionStruct[] _fieldArray) {
            _section = _secName;
            _dataField = null;
            if ( _fieldArray.Length != 0 ) {
                _dataField = new INIFilesSectionStruct[_fieldArray.Length];
                _fieldArray.CopyTo(_dataField, 0);
            } else {
                _dataField = null;
            }
        }

    };
    /// <summary>
    /// Holds a mask, an integer range and a number format for one field. The constructor stores
    /// them as given and does not check that MinValue &lt;= MaxValue.
    /// </summary>
    public struct BYTE_STRUCT {
        public System.String Mask;
        public int MinValue;
        public int MaxValue;
        public int NumberFormat;
        public BYTE_STRUCT(string _mask, int _min, int _max, int _nbrFormat) {
            Mask = _mask;
            MinValue = _min;
            MaxValue = _max;
            NumberFormat = _nbrFormat;
        }

    };
    /// <summary>
    /// Holds the list of choices for a combobox field together with the Fixed flag.
    /// </summary>
    public struct COMBOBOX_STRUCT {
        private const int maxField = 20;    //limit of ios the listbox can handle at once

        public bool Fixed;  // if _fixed is true cannot type anything
        //*** field array *****
        private string[] _fields;  // list of item
        /// <summary>
        /// Returns null when built from an empty list or when the struct is default; otherwise it
        /// returns the internal array itself.
        /// </summary>
        public string[] Fields {
            get {
                if ( _fields == null ) {
                    return null;
                }

                return _fields;
            }
        }
        /// <summary>
        /// A null _list throws NullReferenceException at .Length. When Fixed is set, the list stays
        /// null for an empty input.
        /// </summary>
        public COMBOBOX_STRUCT(string[] _list, bool isFixed) {
            Fixed = isFixed;
            if ( _list.Length != 0 ) {
                _fields = new string[_list.Length];
                _list.CopyTo(_fields, 0);
            } else {
                _fields = null;
            }
        }



    };
    /// <summary>
    /// Pairs display labels with integer values by index: Fields[i] is shown for Values[i].
    /// </summary>
    public struct COMBOBOXVALUES_STRUCT {
        private const int maxField = 35;    //limit of ios the listbox can handle at once

        //*** value array ****
        private readonly int[] _values;  // list of VALUES
        public int[] Values {
            get {
                if ( _values == null ) {
                    return null;
                }

                return _values;
            }
        }

        //*** field array *****
        private readonly string[] _fields;  // list of item
        public string[] Fields {
            get {
                if ( _fields == null ) {
                    return null;
                }

                return _fields;
            }
        }
        public COMBOBOXVALUES_STRUCT(string[] fieldArray, int[] valueArray) {
            _values = null;
            _fields = null;
            // Both arrays are kept only when they are non-empty and of equal length; otherwise
            // both stay null. For example, fields {"Low","High"} with values {0,1} keeps both,
            // while the same fields with values {0} keeps neither, so labels never exist without
            // their values.
            if ( valueArray.Length != 0 && fieldArray.Length == valueArray.Length ) {
                _values = new int[valueArray.Length];
                valueArray.CopyTo(_values, 0);

                _fields = new string[fieldArray.Length];
                fieldArray.CopyTo(_fields, 0);
            } else {
                _values = null;
                _fields = null;
            }
        }


    };
    /// <summary>
    /// Holds a read and a write callback; the struct only stores the delegates and never calls
    /// them.
    /// </summary>
    public struct LISTBOX_STRUCT {
        public FCTRead fctRead;
        public FCTWrite fctWrite;
        public LISTBOX_STRUCT(FCTRead readFunc, FCTWrite writeFunc) {
            fctRead = readFunc;
            fctWrite = writeFunc;
        }
    }
    public struct DIRECTORYPATH_STRUCT {
        public System.String Title;
        public DIRECTORYPATH_STRUCT(string _title) {
            Title = _title;
        }
    }
    /// <summary>
    /// Holds the same delegate pair as LISTBOX_STRUCT, but as a distinct type, so the
    /// INIFilesSectionStruct constructor overload is chosen by the array's element type.
    /// </summary>
    public struct COMBOBOXDYNAMIC_STRUCT {
        public FCTRead fctRead;
        public FCTWrite fctWrite;

        public COMBOBOXDYNAMIC_STRUCT(FCTRead readFunc, FCTWrite writeFunc) {
            fctRead = readFunc;
            fctWrite = writeFunc;
        }
    };
    /// <summary>
    /// this structure will be to describe a value in the configuration source it will be assume that the configuration always come from file
    /// by default , but we have a extra field configKey this can be use change the origin of the configuration ex / look on abstractconfiguration
    /// class on VOXCOCOMMON.DLL
    /// </summary>
    public struct ConfigBlockStruct {
        /// <summary>
        /// TypeDefinition is an int here, so a TYPE_DEF must be cast to store it, and the stored
        /// number depends on the enum's current numbering.
        /// </summary>
        public string FieldName;
        public int TypeDefinition;
        public nint StructTypeParameter;
        public string DefaultValue;
        public string HintText;
        public bool Crypted;
        public string configKey;
    }
    #endregion

    #region delegate
    /// <summary>
    /// The callee may replace the list and the current value through ref, must assign listIndex
    /// before returning, and returns an int.
    /// </summary>
    public delegate int FCTRead(ref System.Collections.Generic.List<string> listOfMessage, ref string currentValue, out int listIndex);
    /// <summary>
    /// The input text is passed by value; the callee may rewrite formatText through ref.
    /// </summary>
    public delegate int FCTWrite(string _inMsg, ref string formatText);
    #endregion
    /// <summary>
    /// List of types available, structure are needed to store some values specific for each type and function
    /// </summary>
    public enum TYPE_DEF {
        /// <summary>
        /// TYPE_NULL is default(TYPE_DEF) and the value initComponents sets. Later members take
        /// consecutive values (TYPE_BYTE = 1, TYPE_STRING = 8, TYPE_STRING_PASSWORD = 32), and the
        /// REGISTRY_ names continue from 33. Inserting or reordering a member shifts every later
        /// value and changes the meaning of any TYPE_DEF stored as a number.
        /// </summary>
        TYPE_NULL = 0,
        TYPE_BYTE,
        TYPE_BOOL,
        TYPE_BYTE_BINARY,
        TYPE_INTEGER,
        TYPE_INTEGER_POS,
        TYPE_FLOAT,
        TYPE_BOOLEAN,
        TYPE_STRING,
        TYPE_DIRECTORYPATH,
        TYPE_FILENAME_SAVE,
        TYPE_FILENAME_OPEN,
        TYPE_FILENAME_FORMAT,
        TYPE_LINE,
        TYPE_LINEACTIVATION,
        TYPE_ISDNCODE,
        TYPE_GTD,
        TYPE_LISTBOX,
        TYPE_COMBOBOX,
        TYPE_COMBODYNAMIC,
        TYPE_COMBOBOXVALUES,   // rename COMBOBOXVALUE=TYPE_COMBOBOXILL
        TYPE_COMBOBOXSTRING,
        TYPE_SMSIP_PORT_NUMBER,
        TYPE_NAMING_SERVICE_ADDRESS,
        TYPE_MS_SQL_SERVER,
        TYPE_SERVNO_CALL_RESULT,
        TYPE_ALPHANUM_STRING,          // Added for the email dialing method
        TYPE_SUBSECTION,
        TYPE_SUBENTRY,
        TYPE_TEXT_RO,
        TYPE_TEXT_NODISPLAY,
        TYPE_TEXTBOX_BUTTON,
        TYPE_STRING_PASSWORD,
        // The registry value types the configuration controls read and write.
        REGISTRY_BOOL, REGISTRY_CLSID, REGISTRY_DB_PERM_CALLRESULTS, REGISTRY_DB_PERM_DBNAME, REGISTRY_DB_PERM_DBPASS, REGISTRY_DB_PERM_DBTYPE, REGISTRY_DB_PERM_DBUNAME, REGISTRY_DB_PERM_NAMING, REGISTRY_DB_PERM_SERVERNAME, REGISTRY_DOUBLE, REGISTRY_DWORD, REGISTRY_FOLDER, REGISTRY_HOURNMIN, REGISTRY_LINES_GROUP, REGISTRY_LONG, REGISTRY_MULTI_SZ_CRYPT, REGISTRY_NONE, REGISTRY_NUM2_CHAR, REGISTRY_NUM2_CHAR_INC_2, REGISTRY_NUM4_CHAR, REGISTRY_QWORD, REGISTRY_SZ, REGISTRY_SZ_CRYPT, REGISTRY_TELEPHONY_ENDPOINT_C, REGISTRY_TELEPHONY_ENDPOINT_S, REGISTRY_TELEPHONY_LINEGROUP, REGISTRY_TELEPHONY_PROVIDER, REGISTRY_TELEPHONY_PROVIDER_S, REGISTRY_TIME, REGISTRY_TIMEZONE, REGISTRY_VXIPORT,
    }
    /// <summary>
    /// List of available filenames extension, use for (TYPE_FILENAME_SAVE, TYPE_FILENAME_OPEN, TYPE_FILENAME_FORMAT)
    /// </summary>
    public struct FILENAME_STRUCT {
        public System.String Title;         // Title on the dialogbox.
        /// <summary>
        /// LPWStr makes Extension and ExtDescription marshal as pointers to null-terminated UTF-16
        /// strings when this struct is passed to native code. Title has no attribute and gets the
        /// default string marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public System.String Extension;     // Extension we want to filter.
        [MarshalAs(UnmanagedType.LPWStr)]
        public System.String ExtDescription;
    }
    /// <summary>
    /// default(FLOAT_STRUCT) gives both bounds 0.
    /// </summary>
    public struct FLOAT_STRUCT {
        public float MinValue;    // Only used with TYPE_FLOAT
        public float MaxValue;    // Only use with TYPE_FLOAT
    }
    /// <summary>
    /// Available PRONTO Register settings
    /// </summary>
    public enum REGISTRY_PRONTO_ENUM {
        /// <summary>
        /// These members count up from 0, ending with REGISTRY_PRONTO_D40PARM_DCB = 10.
        /// </summary>
        REGISTRY_PRONTO_SYSTEM = 0,
        REGISTRY_PRONTO_LOGS,
        REGISTRY_PRONTO_BROADCAST,
        REGISTRY_PRONTO_REPORTS,
        REGISTRY_PRONTO_DNCLIST,
        REGISTRY_PRONTO_TELPROVIDER,
        REGISTRY_PRONTO_LINES,
        REGISTRY_PRONTO_ISDN,
        REGISTRY_PRONTO_D40PARM,
        REGISTRY_PRONTO_D40PARM_CPB,
        REGISTRY_PRONTO_D40PARM_DCB,
        /// <summary>
        /// The member after -1 would implicitly be 0 and share REGISTRY_PRONTO_SYSTEM's value, so
        /// the next names restart explicitly at 11: CONVERSATION_MANAGER = 11 through
        /// VSCRIPT_VXISIM = 18.
        /// </summary>
        REGISTRY_PRONTO_UNSUPPORTED = -1,
        // The sections of the newer server that this one does not write.
        CONVERSATION_MANAGER = 11, MEDIA_SERVICE, PERMANENT_STORAGE, SCHEDULER, RECYCLER, MEDIA_MASTER, VMAIL_AGENT, VSCRIPT_VXISIM,
    }
};
