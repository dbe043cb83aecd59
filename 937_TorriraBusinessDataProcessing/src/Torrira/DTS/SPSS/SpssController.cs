using System;
using System.Collections.Generic;
using System.Text;
namespace Torrira.DTS.SPSS
{
    /// <summary>
    /// This is a wrapper to call the Spss Native code
    /// </summary>
    public class SpssController
    {
        /// <summary>
        /// The numeric values of this enum are part of its contract, so callers that store or cast
        /// the int keep working only if existing members keep their values.
        /// </summary>
        public enum SPSS_VERSION : int { SpssV10 = 0, SpssV16 = 1, SpssV19 = 2, SpssV19x64 = 3 };
        private readonly SPSS_VERSION spssVersion;
        /// <summary>
        /// Stays -1 until OpenWrite or OpenAppend sets it through the native open call. Every other
        /// call passes it as the file handle, so a file must be opened first.
        /// </summary>
        private int spssFilehandle = -1;
        /// <summary>
        /// Maps a native variable handle to its name. It is filled only by GetVarHandle, and only
        /// for names already registered through SetVarName or SetOeVarName.
        /// </summary>
        private readonly Dictionary<double, string> varHandleToName = new Dictionary<double, string>();
        /// <summary>
        /// Holds the length each variable was declared with, after scaling by codeLength and
        /// clamping. SetValueChar truncates and encodes values to this length.
        /// </summary>
        private readonly Dictionary<string, int> varNameTolenght = new Dictionary<string, int>();
        /// <summary>
        /// encoding used to open the spss file
        /// </summary>
        private int codeLength;
        /// <summary>
        /// Stays null for SpssV10, because that branch never assigns it. Code that reads
        /// encoder.WebName runs only for the other versions.
        /// </summary>
        Encoding encoder;
        /// <summary>
        /// instantiate a spss controller
        /// </summary>
        /// <param name="_spssVersion">the target spss version</param>
        public SpssController(SPSS_VERSION _spssVersion, bool limitEncodingSupport, string outputEncoding = "")
        {
            // Picks how many bytes one character may take (codeLength) and the interface encoding.
            // SetInterfaceEncoding runs here, so it always happens before OpenWrite or OpenAppend
            // on this instance.
            spssVersion = _spssVersion;
            switch (_spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    // SpssV10 works with single-byte strings, so declared lengths are used
                    // unscaled and no interface encoding is set.
                    codeLength = 1;
                    break;
                default:
                    // Names other than the three listed, including the empty default, fall through
                    // to UTF-8.
                    switch (outputEncoding)
                    {
                        case "Windows-1252":
                            encoder = Encoding.GetEncoding("Windows-1252");
                            break;
                        case "ASCII":
                            // Encoding.Default is the system ANSI code page on .NET Framework, so
                            // "ASCII" output follows the machine's code page.
                            encoder = Encoding.Default;
                            break;
                        case "utf-8":
                        case "Unicode":
                            encoder = Encoding.GetEncoding("utf-8");
                            break;
                        default:
                            encoder = Encoding.GetEncoding("utf-8");
                            break;
                    }

                    // Only UTF-8 output scales string widths. Single-byte code pages keep one byte
                    // per character.
                    if (encoder.WebName != "utf-8")
                    {
                        //Set agains the SPSS utf-8 code. Must be one to one sizd.
                        codeLength = 1;
                        //SPSS file writing is not in unicode. A conversion will be done by SPSS to match the editor codepage.
                        SetInterfaceEncoding(0);//Finally spss handle the conversion
                    }
                    else
                    {
                        //utf-8 variable can handle maximum 6 byte lenght characters
                        if (limitEncodingSupport)
                        {
                            // encoding limited to 2 bytes. so 60 characters will go as 120 bytes total
                            codeLength = 2;
                            // With limitEncodingSupport, widths are doubled. A 60-character
                            // variable is declared as 120 bytes.
                            SetInterfaceEncoding(1);//Finally spss handle the conversion
                        }
                        else
                        {
                            //Encoding is not limited, u can have delta 60 characters will go as 360 bytes total
                            codeLength = 6;
                            // Without the limit, widths grow sixfold. 60 characters become 360
                            // bytes, and are then clamped to 32766 in SetVarName.
                            SetInterfaceEncoding(1);//Finally spss handle the conversion
                        }
                    }
                    break;
            }



        }
        /// <summary>
        /// opens a spss file for writing
        /// </summary>
        /// <param name="_destFileName">file to be created</param>
        /// <returns></returns>
        public ReturnCode OpenWrite(string _destFileName)
        {
            // Each version's branch sets compression right after opening, before any header calls.
            // The returned code is the one from the compression call.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssOpenWrite(_destFileName, out spssFilehandle);
                    // after opening file set compression on
                    rc = (ReturnCode)V10.SpssThinWrapper.spssSetCompression(spssFilehandle, 1); // set 1 for on. 0 for off
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssSafeWrapper.spssOpenWrite(_destFileName, out spssFilehandle);
                    // after opening file set compression on
                    rc = (ReturnCode)V16.SpssThinWrapper.spssSetCompression(spssFilehandle, 1); // set 1 for on. 0 for off
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssSafeWrapper.spssOpenWrite(_destFileName, out spssFilehandle);
                    // after opening file set compression on
                    rc = (ReturnCode)V19.SpssThinWrapper.spssSetCompression(spssFilehandle, 1); // set 1 for on. 0 for off
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssSafeWrapper.spssOpenWrite(_destFileName, out spssFilehandle);
                    // after opening file set compression on
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssSetCompression(spssFilehandle, 1); // set 1 for on. 0 for off
                    break;
            }
            return rc;
        }

        /// <summary>
        /// openes a write file in append mode
        /// </summary>
        /// <param name="_destFileName">file to be opened</param>
        /// <returns></returns>
        public ReturnCode OpenAppend(string _destFileName)
        {
            // Same sequence as OpenWrite: open, then switch compression on before further calls.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssOpenAppend(_destFileName, out spssFilehandle);
                    // after opening file set compression on
                    rc = (ReturnCode)V10.SpssThinWrapper.spssSetCompression(spssFilehandle, 1); // set 1 for on. 0 for off
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssSafeWrapper.spssOpenAppend(_destFileName, out spssFilehandle);
                    // after opening file set compression on
                    rc = (ReturnCode)V16.SpssThinWrapper.spssSetCompression(spssFilehandle, 1); // set 1 for on. 0 for off
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssSafeWrapper.spssOpenAppend(_destFileName, out spssFilehandle);
                    // after opening file set compression on
                    rc = (ReturnCode)V19.SpssThinWrapper.spssSetCompression(spssFilehandle, 1); // set 1 for on. 0 for off
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssSafeWrapper.spssOpenAppend(_destFileName, out spssFilehandle);
                    // after opening file set compression on
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssSetCompression(spssFilehandle, 1); // set 1 for on. 0 for off
                    break;
            }
            return rc;
        }

        /// <summary>
        /// sets the interface encoding for string operations
        /// </summary>
        /// <param name="_encoding">interface encoding mode passed to spss</param>
        /// <returns></returns>
        private ReturnCode SetInterfaceEncoding(int _encoding)
        {
            // There is no SpssV10 case, so for that version nothing is sent and the default
            // ReturnCode is returned.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssThinWrapper.spssSetInterfaceEncoding(_encoding);
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssThinWrapper.spssSetInterfaceEncoding(_encoding);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssSetInterfaceEncoding(_encoding);
                    break;
            }
            return rc;
        }

        /// <summary>
        /// sets the id string
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public ReturnCode SetIdString(string _id)
        {
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetIdString(spssFilehandle, _id);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssSafeWrapper.spssSetIdString(spssFilehandle, _id);
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssSafeWrapper.spssSetIdString(spssFilehandle, _id);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssSafeWrapper.spssSetIdString(spssFilehandle, _id);
                    break;
            }
            return rc;
        }

        /// <summary>
        /// sets the name of the variable
        /// </summary>
        /// <param name="_varName">name of the variable</param>
        /// <param name="_varType">type of the variable (numlen or string lenght if string)</param>
        /// <returns></returns>
        public ReturnCode SetVarName(string _varName, int _varType, bool continuousVariable = true)
        {
            // _varType is 0 for numeric variables and the character count for strings. Scaling 0
            // leaves it 0, so only string widths grow.
            ReturnCode rc = default(ReturnCode);
            // When continuousVariable is false, or the version is SpssV10, the width goes to the
            // library exactly as given, with no codeLength scaling.
            if (spssVersion != SPSS_VERSION.SpssV10 && continuousVariable)
            {
                _varType = _varType * codeLength; //Utf-8 80 total encoding code must be 
            }
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _varType);
                    break;
                case SPSS_VERSION.SpssV16:
                    // 32766 is the largest width passed for these versions. With codeLength 6, any
                    // request above 5461 characters ends up at 32766.
                    if (_varType > 32766)
                        _varType = 32766;
                    rc = (ReturnCode)V16.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _varType);
                    break;
                case SPSS_VERSION.SpssV19:
                    if (_varType > 32766)
                        _varType = 32766;
                    rc = (ReturnCode)V19.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _varType);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    if (_varType > 32766)
                        _varType = 32766;
                    rc = (ReturnCode)V19x64.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _varType);
                    break;
            }
            // Only the first declaration of a name is recorded. A later call with the same name
            // keeps the earlier length for truncation.
            if (!varNameTolenght.ContainsKey(_varName))
                varNameTolenght.Add(_varName, _varType);
            return rc;
        }
        /// <summary>
        /// Unlike SetVarName, the width is always scaled by codeLength. SpssV10 is also capped at
        /// 255 bytes here.
        /// </summary>
        public ReturnCode SetOeVarName(string _varName, int _varType)
        {
            ReturnCode rc = default(ReturnCode);
            // For example, 100 characters with codeLength 2 become 200, which is under every cap.
            _varType = _varType * codeLength; //Utf-8 80 total encoding code must be 
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    // SpssV10 has codeLength 1, so this cap limits open-ended strings to 255
                    // characters.
                    if (_varType > 255)
                        _varType = 255;
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _varType);
                    break;
                case SPSS_VERSION.SpssV16:
                    if (_varType > 32766)
                        _varType = 32766;
                    rc = (ReturnCode)V16.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _varType);
                    break;
                case SPSS_VERSION.SpssV19:
                    if (_varType > 32766)
                        _varType = 32766;
                    rc = (ReturnCode)V19.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _varType);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    if (_varType > 32766)
                        _varType = 32766;
                    rc = (ReturnCode)V19x64.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _varType);
                    break;
            }
            if (!varNameTolenght.ContainsKey(_varName))
                varNameTolenght.Add(_varName, _varType);
            return rc;
        }

        /// <summary>
        /// Gets the lenght of a variable string type variable
        /// </summary>
        /// <param name="_handle">variable handler</param>
        /// <returns></returns>
        public int GetVarLenght(double _handle)
        {
            // Returns -1 for a handle never obtained through GetVarHandle for a registered name.
            if (varHandleToName.ContainsKey(_handle))
            {
                return GetVarLenght(varHandleToName[_handle]);
            }
            return -1; //no variable found
        }

        /// <summary>
        /// returns the lenght of a string type variable
        /// </summary>
        /// <param name="_name">variable name</param>
        /// <returns></returns>
        public int GetVarLenght(string _name)
        {
            // The value is the stored byte width, not the caller's original character count.
            if (varNameTolenght.ContainsKey(_name))
            {
                return varNameTolenght[_name];
            }
            return -1; //no variable found
        }

        /// <summary>
        /// sets the write and print format of a variable to a date format
        /// </summary>
        /// <param name="varName">name of the variable</param>
        /// <returns></returns>
        public ReturnCode SetVariableAsDate(string varName)
        {
            // Both the write format and the print format get the DATE type with width 28 and 0
            // decimals. The returned code is the one from the print-format call.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetVarWriteFormat(spssFilehandle, varName, V10.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetVarPrintFormat(spssFilehandle, varName, V10.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssSafeWrapper.spssSetVarWriteFormat(spssFilehandle, varName, V16.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    rc = (ReturnCode)V16.SpssSafeWrapper.spssSetVarPrintFormat(spssFilehandle, varName, V16.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssSafeWrapper.spssSetVarWriteFormat(spssFilehandle, varName, V19.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    rc = (ReturnCode)V19.SpssSafeWrapper.spssSetVarPrintFormat(spssFilehandle, varName, V19.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssSafeWrapper.spssSetVarWriteFormat(spssFilehandle, varName, V19x64.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    rc = (ReturnCode)V19x64.SpssSafeWrapper.spssSetVarPrintFormat(spssFilehandle, varName, V19x64.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    break;
            }
            return rc;
        }

        /// <summary>
        /// converts a day, month and year into a spss date value
        /// </summary>
        /// <param name="day">day of the spss/edate</param>
        /// <param name="month">month of the spss/edate</param>
        /// <param name="year">year of the spss/edate</param>
        /// <param name="spssDate">date value to be set. double value can be set with this</param>
        /// <returns></returns>
        public ReturnCode ConvertDate(int day, int month, int year, out double spssDate)
        {
            // The default case routes any unlisted enum value to the 64-bit library.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssThinWrapper.spssConvertDate(day, month, year, out spssDate);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssThinWrapper.spssConvertDate(day, month, year, out spssDate);
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssThinWrapper.spssConvertDate(day, month, year, out spssDate);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssConvertDate(day, month, year, out spssDate);
                    break;
                default:
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssConvertDate(day, month, year, out spssDate);
                    break;
            }
            return rc;
        }
        /// <summary>
        ///  sets the variable label. you can give a variable a detailed label using this
        /// a label like variable title in SPSS env.
        /// </summary>
        /// <param name="_varName">name of the variable, you can set this value using SetVarName</param>
        /// <param name="_varLabel">the label, a string</param>
        /// <returns></returns>
        public ReturnCode SetVarLabel(string _varName, string _varLabel)
        {
            // SpssV16 and SpssV19 always send UTF-8 label bytes. SpssV19x64 sends bytes in the
            // configured output encoding, untruncated for UTF-8.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetVarLabel(spssFilehandle, _varName, _varLabel);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssThinWrapper.spssSetVarLabel(spssFilehandle, ref _varName, StrToByteArray(_varLabel));
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssThinWrapper.spssSetVarLabel(spssFilehandle, ref _varName, StrToByteArray(_varLabel));
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssSetVarLabel(spssFilehandle, ref _varName, EncodeToOutputEncoding(_varLabel));
                    break;
            }
            return rc;
        }

        /// <summary>
        /// after a call to setValue, commit case record to get ready to process next record
        /// </summary>
        /// <returns></returns>
        public ReturnCode CommitCaseRecord()
        {
            // Call after all SetValue calls for one case. The values then form a record and the
            // next case starts fresh.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssThinWrapper.spssCommitCaseRecord(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssThinWrapper.spssCommitCaseRecord(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssThinWrapper.spssCommitCaseRecord(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssCommitCaseRecord(spssFilehandle);
                    break;
            }
            return rc;
        }

        /// <summary>
        /// register all variable and label, value informations before actual write
        /// </summary>
        /// <returns></returns>
        public ReturnCode CommitHeader()
        {
            // Must follow every variable, label, missing-value and format call, and come before
            // the first case value is set.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssThinWrapper.spssCommitHeader(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssThinWrapper.spssCommitHeader(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssThinWrapper.spssCommitHeader(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssCommitHeader(spssFilehandle);
                    break;
            }
            return rc;
        }

        /// <summary>
        /// returns a variable handle, variable handles reference the variable mostly used in set operations
        /// </summary>
        /// <param name="_varName">name of the variable</param>
        /// <param name="_varHandle">reference variable for the handle</param>
        /// <returns></returns>
        public ReturnCode GetVarHandle(string _varName, out double _varHandle)
        {
            // The handle starts as -1 so it has a defined value if a version branch does not
            // assign it.
            _varHandle = -1;
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssGetVarHandle(spssFilehandle, _varName, out _varHandle);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssSafeWrapper.spssGetVarHandle(spssFilehandle, _varName, out _varHandle);
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssSafeWrapper.spssGetVarHandle(spssFilehandle, _varName, out _varHandle);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssSafeWrapper.spssGetVarHandle(spssFilehandle, _varName, out _varHandle);
                    break;
            }
            // A handle is mapped only for names declared through this class. Otherwise
            // SetValueChar finds no length for that handle.
            if (varNameTolenght.ContainsKey(_varName))
            {
                // Handles are double keys. If a handle is seen again, it keeps its first name.
                if (!varHandleToName.ContainsKey(_varHandle))
                    varHandleToName.Add(_varHandle, _varName);
            }
            return rc;
        }

        /// <summary>
        /// sets the value of a string variable
        /// </summary>
        /// <param name="varHandle">variable handler</param>
        /// <param name="value">value to be set</param>
        /// <returns></returns>
        public ReturnCode SetValueChar(double varHandle, string value)
        {
            // Precondition: the handle must come from GetVarHandle for a registered name.
            // Otherwise maxLen is -1 and Substring throws.
            ReturnCode rc = default(ReturnCode);
            //restrict string length
            int maxLen = GetVarLenght(varHandle);
            // This first cut is by character count against a byte width. For example, 300
            // characters against width 120 leave 120 characters, and the encoder then trims by
            // bytes.
            if (value.Length > maxLen)
            {
                value = value.Substring(0, maxLen);
            }
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetValueChar(spssFilehandle, varHandle, value);
                    break;
                case SPSS_VERSION.SpssV16:
                    // maxLen is already a byte width here, so the encoder caps the output at
                    // maxLen bytes, not maxLen times codeLength.
                    rc = (ReturnCode)V16.SpssThinWrapper.spssSetValueChar(spssFilehandle, varHandle, EncodeToUTF8(value, maxLen));
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssThinWrapper.spssSetValueChar(spssFilehandle, varHandle, EncodeToUTF8(value, maxLen));
                    break;
                case SPSS_VERSION.SpssV19x64:
                    // On x64 the configured output encoding is used. It is UTF-8 unless the
                    // constructor chose otherwise.
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssSetValueChar(spssFilehandle, varHandle, EncodeToOutputEncoding(value, maxLen));
                    break;
            }
            return rc;
        }
        public ReturnCode SetValueCharMarketSight(double varHandle, string value)
        {
            // Sends the full UTF-8 bytes of the value, with no truncation and no use of the
            // configured encoder, for every version after SpssV10.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetValueChar(spssFilehandle, varHandle, value);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssThinWrapper.spssSetValueChar(spssFilehandle, varHandle, Encoding.UTF8.GetBytes(value));
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssThinWrapper.spssSetValueChar(spssFilehandle, varHandle, Encoding.UTF8.GetBytes(value));
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssSetValueChar(spssFilehandle, varHandle, Encoding.UTF8.GetBytes(value));
                    break;
            }
            return rc;
        }
        /// <summary>
        /// encodes a string into an spss utf-8 byte array
        /// </summary>
        /// <param name="_value">string to be encoded</param>
        /// <returns>encoded byte array</returns>
        private byte[] EncodeToUTF8(string _value, int _bufferSizeLimits)
        {
            // The scratch buffer is sized at limit times codeLength, but the loop below stops at
            // _bufferSizeLimits bytes. The result therefore never exceeds the unscaled limit.
            int bufferSizeLimits = _bufferSizeLimits * codeLength;
            var retVal = new byte[bufferSizeLimits];
            var currentPos = 0;

            // Encodes one char at a time so the cut falls between whole characters. A character
            // whose bytes would cross the limit is dropped along with the rest.
            char[] charPair = new char[1];
            for (int i = 0; i < _value.Length; i++)
            {
                charPair[0] = _value[i];
                byte[] charRes = Encoding.UTF8.GetBytes(charPair);
                // For example, with a limit of 5 and text "abcé", "abc" uses 3 bytes, "é" needs 2,
                // and 5 bytes are returned. With a limit of 4, "é" is dropped.
                if (currentPos + charRes.Length > _bufferSizeLimits)
                {
                    break;
                }
                charRes.CopyTo(retVal, currentPos);
                currentPos += charRes.Length;
            }
            // Copies only the bytes actually written, so the library never sees trailing zero
            // padding.
            var realBufferLen = currentPos;
            var retValNew = new byte[realBufferLen];
            Array.Copy(retVal, retValNew, currentPos);
            return retValNew;
        }

        /// <summary>
        /// A limit of 0 means "no width given". This is used for labels and value labels.
        /// </summary>
        private byte[] EncodeToOutputEncoding(string _value, int _bufferSizeLimits = 0)
        {
            if (_bufferSizeLimits == 0)
            {
                // Without a width, UTF-8 text is returned whole through StrToByteArray, with no
                // byte limit.
                if (encoder.WebName == "utf-8" || encoder.WebName == "Unicode")
                {
                    return StrToByteArray(_value);
                }
                // For single-byte code pages each char yields one byte, so a limit equal to the
                // character count keeps the whole string.
                _bufferSizeLimits = _value.Length;
            }
            int bufferSizeLimits = _bufferSizeLimits * codeLength;
            var retVal = new byte[bufferSizeLimits];
            var currentPos = 0;

            char[] charPair = new char[1];
            for (int i = 0; i < _value.Length; i++)
            {
                charPair[0] = _value[i];
                byte[] charRes = encoder.GetBytes(charPair);
                // Same whole-character cut as EncodeToUTF8, but the bytes come from the configured
                // encoder.
                if (currentPos + charRes.Length > _bufferSizeLimits)
                {
                    break;
                }
                charRes.CopyTo(retVal, currentPos);
                currentPos += charRes.Length;
            }
            var realBufferLen = currentPos;
            var retValNew = new byte[realBufferLen];
            Array.Copy(retVal, retValNew, currentPos);
            return retValNew;
        }

        /// <summary>
        /// Always UTF-8, whatever encoding the constructor selected.
        /// </summary>
        private static byte[] StrToByteArray(string str)
        {
            return Encoding.UTF8.GetBytes(str);
        }

        /// <summary>
        /// closes spss file
        /// </summary>
        /// <returns></returns>
        public ReturnCode CloseWrite()
        {
            // Closing ends writing through spssFilehandle. The field keeps its value afterwards.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssThinWrapper.spssCloseWrite(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssThinWrapper.spssCloseWrite(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssThinWrapper.spssCloseWrite(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssCloseWrite(spssFilehandle);
                    break;
            }
            return rc;
        }

        /// <summary>
        /// sets a numeric variable value
        /// </summary>
        /// <param name="_varHandle">variable handler</param>
        /// <param name="_value">value to be set</param>
        /// <returns></returns>
        public ReturnCode SetValueNumeric(double _varHandle, double _value)
        {
            // Numeric values pass straight through. Dates should first go through ConvertDate.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssThinWrapper.spssSetValueNumeric(spssFilehandle, _varHandle, _value);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssThinWrapper.spssSetValueNumeric(spssFilehandle, _varHandle, _value);
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssThinWrapper.spssSetValueNumeric(spssFilehandle, _varHandle, _value);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssSetValueNumeric(spssFilehandle, _varHandle, _value);
                    break;
            }
            return rc;
        }

        /// <summary>
        /// sets the dataset text information
        /// </summary>
        /// <param name="_value">text value to be set</param>
        /// <returns></returns>
        public ReturnCode SetTextInfo(string _value)
        {
            // The text is passed as a .NET string through the safe wrapper, without the byte
            // conversion used for labels.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetTextInfo(spssFilehandle, _value);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssSafeWrapper.spssSetTextInfo(spssFilehandle, _value);
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssSafeWrapper.spssSetTextInfo(spssFilehandle, _value);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssSafeWrapper.spssSetTextInfo(spssFilehandle, _value);
                    break;
            }
            return rc;
        }

        /// <summary>
        /// sets the numeric missing values for a variable
        /// </summary>
        /// <param name="_varName">name of the varible, sql column name</param>
        /// <param name="_missingFormat">missing value format</param>
        /// <param name="_missingVal1">the missing value to be assigned</param>
        /// <param name="_missingVal2">2nd missing value to be assigned</param>
        /// <param name="_missingVal3">3rd missing value to be assigned</param>
        /// <returns></returns>
        public ReturnCode SetVarNMissingValues(string _varName
                                                , MissingValueFormatCode _missingFormat
                                                , double _missingVal1
                                                , double _missingVal2
                                                , double _missingVal3
                                                )
        {
            // The format code is cast by value into each version's own enum. The members must line
            // up numerically.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetVarNMissingValues(spssFilehandle, _varName
                                                                        , (V10.MissingValueFormatCode)_missingFormat
                                                                        , _missingVal1
                                                                        , _missingVal2
                                                                        , _missingVal3
                                                                        );
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssSafeWrapper.spssSetVarNMissingValues(spssFilehandle, _varName
                                                                        , (V16.MissingValueFormatCode)_missingFormat
                                                                        , _missingVal1
                                                                        , _missingVal2
                                                                        , _missingVal3
                                                                        );
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssSafeWrapper.spssSetVarNMissingValues(spssFilehandle, _varName
                                                                        , (V19.MissingValueFormatCode)_missingFormat
                                                                        , _missingVal1
                                                                        , _missingVal2
                                                                        , _missingVal3
                                                                        );
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssSafeWrapper.spssSetVarNMissingValues(spssFilehandle, _varName
                                                                        , (V19x64.MissingValueFormatCode)_missingFormat
                                                                        , _missingVal1
                                                                        , _missingVal2
                                                                        , _missingVal3
                                                                        );
                    break;
            }
            return rc;
        }

        /// <summary>
        /// Sets the variable numeric value label
        /// </summary>
        /// <param name="_varName">variable name</param>
        /// <param name="_value">variable value, where label is going to be set</param>
        /// <param name="_label">label, anything you want</param>
        /// <returns></returns>
        public ReturnCode SetVarNValueLabel(string _varName, double _value, string _label)
        {
            // As with variable labels, SpssV16 and SpssV19 send UTF-8 bytes, while x64 uses the
            // output encoding.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetVarNValueLabel(spssFilehandle, _varName, _value, _label);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssThinWrapper.spssSetVarNValueLabel(spssFilehandle, ref _varName, _value, StrToByteArray(_label));
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssThinWrapper.spssSetVarNValueLabel(spssFilehandle, ref _varName, _value, StrToByteArray(_label));
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssSetVarNValueLabel(spssFilehandle, ref _varName, _value, EncodeToOutputEncoding(_label));
                    break;
            }
            return rc;
        }

        /// <summary>
        /// Sets the variable sting value label
        /// </summary>
        /// <param name="_varName">variable name</param>
        /// <param name="_value">variable value, where label is going to be set</param>
        /// <param name="_label">label, anything you want</param>
        /// <returns></returns>
        public ReturnCode SetVarCValueLabel(string _varName, string _value, string _label)
        {
            // Both the value and the label are converted as whole strings. They are not truncated
            // to the variable's declared width.
            ReturnCode rc = default(ReturnCode);
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssSetVarCValueLabel(spssFilehandle, _varName, _value, _label);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssThinWrapper.spssSetVarCValueLabel(spssFilehandle, ref _varName, StrToByteArray(_value), StrToByteArray(_label));
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssThinWrapper.spssSetVarCValueLabel(spssFilehandle, ref _varName, StrToByteArray(_value), StrToByteArray(_label));
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssThinWrapper.spssSetVarCValueLabel(spssFilehandle, ref _varName, EncodeToOutputEncoding(_value), EncodeToOutputEncoding(_label));
                    break;
            }
            return rc;
        }

        /// <summary>
        /// reads a spss value, output is stored in argument
        /// </summary>
        /// <param name="_varHandle">variable handler</param>
        /// <param name="_retValue">out, value to be returned</param>
        /// <returns></returns>
        public ReturnCode GetValueChar(double _varHandle, out string _retValue)
        {
            ReturnCode rc = default(ReturnCode);
            // Starts as an empty string so the out value is defined even if no branch runs.
            _retValue = string.Empty;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    rc = (ReturnCode)V10.SpssSafeWrapper.spssGetValueChar(spssFilehandle, _varHandle, out _retValue);
                    break;
                case SPSS_VERSION.SpssV16:
                    rc = (ReturnCode)V16.SpssSafeWrapper.spssGetValueChar(spssFilehandle, _varHandle, out _retValue);
                    break;
                case SPSS_VERSION.SpssV19:
                    rc = (ReturnCode)V19.SpssSafeWrapper.spssGetValueChar(spssFilehandle, _varHandle, out _retValue);
                    break;
                case SPSS_VERSION.SpssV19x64:
                    rc = (ReturnCode)V19x64.SpssSafeWrapper.spssGetValueChar(spssFilehandle, _varHandle, out _retValue);
                    break;
            }
            return rc;
        }
    }
}
