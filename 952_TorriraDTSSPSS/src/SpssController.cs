/*
 * Sends the steps of writing an SPSS data file to the V10 or V16 wrapper chosen at construction
 * and returns each native result cast to ReturnCode. OpenWrite or OpenAppend stores the file
 * handle that every later file call passes, so one of them must run first. Two dictionaries carry
 * string widths. SetVarName and SetOeVarName record a length per name, GetVarHandle links the
 * returned handle to that name, and SetValueChar reads the length back to cut values to fit. Under
 * V16, labels and character values go to the thin wrapper as UTF-8 bytes, and other calls go
 * through the safe wrapper.
 */
using Torrira.DTS.SPSS;
using Torrira.DTS.SPSS.V10;
using Torrira.DTS.SPSS.V16;
using System;
using System.Collections.Generic;
using System.Text;

namespace Torrira.DTS.SPSS
{
    public class SpssController
    {
        #region Members
        /// <summary>
        /// Fixed at construction; a value other than SpssV10 or SpssV16 makes most methods skip the
        /// native call and return code 0, with ConvertDate the one exception.
        /// </summary>
        SPSS_VERSION spssVersion;
        /// <summary>
        /// Native file handle, -1 until OpenWrite or OpenAppend fills it through their out
        /// argument; every other file call passes it unchanged.
        /// </summary>
        int spssFilehandle = -1;
        /// <summary>
        /// Maps a handle from GetVarHandle to its variable name; only names already in
        /// varNameTolenght are added, and a handle keeps the first name stored for it.
        /// </summary>
        Dictionary<double, string> varHandleToName = new System.Collections.Generic.Dictionary<double, string>();
        /// <summary>
        /// Length recorded per variable name by SetVarName or SetOeVarName, even when the native
        /// call fails; a repeated name keeps its first length, and under V16 SetVarName stores the
        /// scaled value rather than the requested one.
        /// </summary>
        Dictionary<string, int> varNameTolenght = new System.Collections.Generic.Dictionary<string, int>();

        #endregion Members

        #region Constructors

        /// <summary>
        /// For V16 the interface encoding is set to 1 here, before any file can be opened, so it
        /// holds for every later call; V10 makes no such call.
        /// </summary>
        public SpssController(SPSS_VERSION _spssVersion)
        {
            spssVersion = _spssVersion;
            if (_spssVersion == SPSS_VERSION.SpssV16)
            {
                SetInterfaceEncoding(1);
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Opens _destFileName for writing through the chosen wrapper and stores the new handle in
        /// spssFilehandle, replacing any earlier one.
        /// </summary>
        public ReturnCode OpenWrite(string _destFileName)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssOpenWrite(_destFileName, out spssFilehandle);
                    // Compression is switched on right after opening, and its code overwrites the
                    // open code, so the value returned is the compression call's result.
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssThinWrapper.spssSetCompression(spssFilehandle, 1);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssSafeWrapper.spssOpenWrite(_destFileName, out spssFilehandle);
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssThinWrapper.spssSetCompression(spssFilehandle, 1);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// Opens an existing data file to append cases, with the same sequence as OpenWrite.
        /// </summary>
        public ReturnCode OpenAppend(string _destFileName)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssOpenAppend(_destFileName, out spssFilehandle);
                    // As in OpenWrite, the returned code is the one from the compression call.
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssThinWrapper.spssSetCompression(spssFilehandle, 1);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssSafeWrapper.spssOpenAppend(_destFileName, out spssFilehandle);
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssThinWrapper.spssSetCompression(spssFilehandle, 1);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// Acts only under V16; for V10 it returns code 0 without a native call, and it takes no
        /// file handle.
        /// </summary>
        private ReturnCode SetInterfaceEncoding(int _encoding)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)V16.SpssThinWrapper.spssSetInterfaceEncoding(_encoding);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        public ReturnCode SetIdString(string _id)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssSetIdString(spssFilehandle, _id);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssSafeWrapper.spssSetIdString(spssFilehandle, _id);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// Defines a variable and records its length for later cutting in SetValueChar; the record
        /// is made whatever the native call returns.
        /// </summary>
        public ReturnCode SetVarName(string _varName, int _varType)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _varType);
                    break;
                case SPSS_VERSION.SpssV16:
                    // The scaled value is what SetValueChar later uses as both the character cut
                    // and the UTF-8 byte limit: 10 becomes 60, 0 stays 0, and 6000 gives 36000,
                    // which is capped at 32766.
                    _varType = _varType * 6;
                    if (_varType > 32766)
                    {
                        _varType = 32766;
                    }
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _varType);
                    break;
                default:
                    break;
            }
            if (!varNameTolenght.ContainsKey(_varName))
            {
                varNameTolenght.Add(_varName, _varType);
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// Resolves the handle to a name through varHandleToName and then to the recorded length;
        /// -1 when GetVarHandle never cached the handle.
        /// </summary>
        public int GetVarLenght(double _handle)
        {
            if (varHandleToName.ContainsKey(_handle))
            {
                return GetVarLenght(varHandleToName[_handle]);
            }
            return -1;
        }

        /// <summary>
        /// Returns -1 when neither SetVarName nor SetOeVarName has recorded the name.
        /// </summary>
        public int GetVarLenght(string _name)
        {
            if (varNameTolenght.ContainsKey(_name))
            {
                return varNameTolenght[_name];
            }
            return -1;
        }

        /// <summary>
        /// Gives the variable DATE format with width 28 and 0 decimals for both writing and
        /// printing; the code returned is the print-format call's, since it overwrites the
        /// write-format one.
        /// </summary>
        public ReturnCode SetVariableAsDate(string varName)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssSetVarWriteFormat(this.spssFilehandle, varName, Torrira.DTS.SPSS.V10.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssSetVarPrintFormat(this.spssFilehandle, varName, Torrira.DTS.SPSS.V10.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssSafeWrapper.spssSetVarWriteFormat(this.spssFilehandle, varName, Torrira.DTS.SPSS.V16.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssSafeWrapper.spssSetVarPrintFormat(this.spssFilehandle, varName, Torrira.DTS.SPSS.V16.FormatTypeCode.SPSS_FMT_DATE, 0, 28);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// Like SetVarName, but _size passes through unchanged for both versions, so under V16
        /// SetValueChar cuts values to _size characters and at most _size UTF-8 bytes.
        /// </summary>
        public ReturnCode SetOeVarName(string _varName, int _size)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _size);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssSafeWrapper.spssSetVarName(spssFilehandle, _varName, _size);
                    break;
                default:
                    break;
            }
            if (!varNameTolenght.ContainsKey(_varName))
            {
                varNameTolenght.Add(_varName, _size);
            }
            return (ReturnCode)(returnCode);
        }

        public ReturnCode SetVarLabel(string _varName, string _varLabel)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssSetVarLabel(this.spssFilehandle, _varName, _varLabel);
                    break;
                case SPSS_VERSION.SpssV16:
                    // V16 sends the label as UTF-8 bytes from StrToByteArray through the thin
                    // wrapper; V10 passes the string to the safe wrapper.
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssThinWrapper.spssSetVarLabel(this.spssFilehandle, ref _varName, StrToByteArray(_varLabel));
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        public ReturnCode CommitCaseRecord()
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssThinWrapper.spssCommitCaseRecord(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssThinWrapper.spssCommitCaseRecord(spssFilehandle);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        public ReturnCode CommitHeader()
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssThinWrapper.spssCommitHeader(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssThinWrapper.spssCommitHeader(spssFilehandle);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// Takes no file handle, so it works before any file is open; the default branch falls back
        /// to V10 because spssDate is an out parameter and must be assigned on every path.
        /// </summary>
        public ReturnCode ConvertDate(int day, int month, int year, out double spssDate)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssThinWrapper.spssConvertDate(day, month, year, out spssDate);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssThinWrapper.spssConvertDate(day, month, year, out spssDate);
                    break;
                default:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssThinWrapper.spssConvertDate(day, month, year, out spssDate);
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// _varHandle starts at -1 so the out value is set even when no version branch runs. The
        /// handle is cached for SetValueChar only when the name already has a recorded length, so
        /// this call must follow SetVarName or SetOeVarName for character variables.
        /// </summary>
        public ReturnCode GetVarHandle(string _varName, out double _varHandle)
        {
            int returnCode = 0;
            _varHandle = -1;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssGetVarHandle(this.spssFilehandle, _varName, out _varHandle);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssSafeWrapper.spssGetVarHandle(this.spssFilehandle, _varName, out _varHandle);
                    break;
                default:
                    break;
            }
            if (varNameTolenght.ContainsKey(_varName))
            {
                if (!varHandleToName.ContainsKey(_varHandle))
                {
                    varHandleToName.Add(_varHandle, _varName);
                }
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// Cuts the value to the recorded length in characters before the native call. The handle
        /// must have been cached by GetVarHandle; otherwise the length is -1 and Substring(0, -1)
        /// throws ArgumentOutOfRangeException. Under V10 with length 2, "abc" becomes "ab".
        /// </summary>
        public ReturnCode SetValueChar(double varHandle, string _value)
        {
            int returnCode = 0;
            int lenght = GetVarLenght(varHandle);
            if (_value.Length > lenght)
            {
                _value = _value.Substring(0, lenght);
            }
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssSetValueChar(this.spssFilehandle, varHandle, _value);
                    break;
                case SPSS_VERSION.SpssV16:
                    // Under V16 the length also caps the bytes: after SetVarName(name, 2) it is
                    // 12, so a 20-character value is cut to 12 characters, and EncodeToUTF8 then
                    // keeps only whole characters that fit in 12 bytes.
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssThinWrapper.spssSetValueChar(this.spssFilehandle, varHandle, EncodeToUTF8(_value,lenght));
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// Encode the string to UTF8
        /// </summary>
        /// <remarks>
        /// Function alters the string if length > _bufferSizeLimits
        /// </remarks>
        private static byte[] EncodeToUTF8(string _value, int _bufferSizeLimits)
        {
            // Each char is encoded on its own into a buffer sized at 6 bytes per char, so the
            // copies never run past its end.
            byte[] temp = new byte[_value.Length * 6];
            int curPos = 0;
            char[] c = new char[1];
            byte[] bInput;
            for (int i = 0; i < _value.Length; i++)
            {
                c[0] = _value[i];
                byte[] encodedBytes = Encoding.UTF8.GetBytes(c);
                // Stops at the first character whose bytes would pass the limit, so no multi-byte
                // sequence is split and later characters are dropped even if they would fit. With
                // limit 4 and "aé€", a takes 1 byte, é brings the total to 3, and € would make 6,
                // so 3 bytes are returned.
                if (curPos + encodedBytes.Length > _bufferSizeLimits)
                {
                    break;
                }
                else
                {
                    encodedBytes.CopyTo(temp, curPos);
                    curPos += encodedBytes.Length;
                }
            }
            // Trims the result to the bytes actually written; an empty string gives an empty
            // array.
            var bb = new byte[curPos];
            Array.Copy(temp, bb, curPos);
            bInput = bb;
            return bInput;
        }

        /// <summary>
        /// Encodes the whole string as UTF-8 with no length cap and no byte order mark; the V16
        /// label methods use it.
        /// </summary>
        private static byte[] StrToByteArray(string str)
        {
            return new UTF8Encoding().GetBytes(str);
        }

        /// <summary>
        /// Leaves spssFilehandle and both dictionaries unchanged, so their entries remain after the
        /// file is closed.
        /// </summary>
        public ReturnCode CloseWrite()
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssThinWrapper.spssCloseWrite(spssFilehandle);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssThinWrapper.spssCloseWrite(spssFilehandle);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// Takes a handle from GetVarHandle; numeric values need no length lookup.
        /// </summary>
        public ReturnCode SetValueNumeric(double _varHandle, double _value)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssThinWrapper.spssSetValueNumeric(spssFilehandle, _varHandle, _value);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssThinWrapper.spssSetValueNumeric(spssFilehandle, _varHandle, _value);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        public ReturnCode SetTextInfo(string _value)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssSetTextInfo(spssFilehandle, _value);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssSafeWrapper.spssSetTextInfo(spssFilehandle, _value);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// The format code is cast by its numeric value to each version's own enum, so the members
        /// must line up across those enums.
        /// </summary>
        public ReturnCode SetVarNMissingValues(string _varName, MissingValueFormatCode _missingFormat, double _missingVal1, double _missingVal2, double _missingVal3)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssSetVarNMissingValues(spssFilehandle, _varName, (Torrira.DTS.SPSS.V10.MissingValueFormatCode)_missingFormat, _missingVal1, _missingVal2, _missingVal3);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssSafeWrapper.spssSetVarNMissingValues(spssFilehandle, _varName, (Torrira.DTS.SPSS.V16.MissingValueFormatCode)_missingFormat, _missingVal1, _missingVal2, _missingVal3);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        public ReturnCode SetVarNValueLabel(string _varName, double _value, string _label)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssSetVarNValueLabel(spssFilehandle, _varName, _value, _label);
                    break;
                case SPSS_VERSION.SpssV16:
                    // As in SetVarLabel, V16 sends the label as UTF-8 bytes through the thin
                    // wrapper.
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssThinWrapper.spssSetVarNValueLabel(spssFilehandle, ref _varName, _value, StrToByteArray(_label));
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        public ReturnCode SetVarCValueLabel(string _varName, string _value, string _label)
        {
            int returnCode = 0;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssSetVarCValueLabel(spssFilehandle, _varName, _value, _label);
                    break;
                case SPSS_VERSION.SpssV16:
                    // Under V16 both the value and the label go out as UTF-8 bytes, and neither is
                    // cut to the variable's recorded length.
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssThinWrapper.spssSetVarCValueLabel(spssFilehandle, ref _varName, StrToByteArray(_value), StrToByteArray(_label));
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        /// <summary>
        /// _retValue starts empty so it is assigned even when no version branch runs.
        /// </summary>
        public ReturnCode GetValueChar(double _varHandle, out string _retValue)
        {
            int returnCode = 0;
            _retValue = string.Empty;
            switch (spssVersion)
            {
                case SPSS_VERSION.SpssV10:
                    returnCode = (int)Torrira.DTS.SPSS.V10.SpssSafeWrapper.spssGetValueChar(spssFilehandle, _varHandle, out _retValue);
                    break;
                case SPSS_VERSION.SpssV16:
                    returnCode = (int)Torrira.DTS.SPSS.V16.SpssSafeWrapper.spssGetValueChar(spssFilehandle, _varHandle, out _retValue);
                    break;
                default:
                    break;
            }
            return (ReturnCode)(returnCode);
        }

        #endregion Public Methods

        #region Enums

        /// <summary>
        /// Underlying values 0 and 1; any other value cast to this type reaches the default
        /// branches.
        /// </summary>
        public enum SPSS_VERSION : int
        {
            SpssV10 = 0,
            SpssV16 = 1

        }

        #endregion Enums
    }
}
