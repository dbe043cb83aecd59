// Stand-in for the SPSS I/O library (not served by any registry): the V19x64 wrappers that
// SpssController calls. They hand on to SpssFiles, which keeps the open files in memory.
using System.Text;

namespace Torrira.DTS.SPSS.V19x64
{
    /// <summary>
    /// Byte-array text is turned into strings with SpssFiles.InterfaceEncoding, which
    /// spssSetInterfaceEncoding sets to UTF-8 for code 1 and to the system default otherwise. Null
    /// values become empty strings before they reach SpssFiles.SetValue.
    /// </summary>
    public enum FormatTypeCode
    {
        SPSS_FMT_A = 1,
        SPSS_FMT_F = 5,
        SPSS_FMT_DATE = 20,
    }

    public enum MissingValueFormatCode
    {
        SPSS_NO_MISSVAL = 0,
        SPSS_ONE_MISSVAL = 1,
        SPSS_TWO_MISSVAL = 2,
        SPSS_THREE_MISSVAL = 3,
    }

    public static class SpssSafeWrapper
    {
        public static ReturnCode spssOpenWrite(string fileName, out int handle) { return SpssFiles.Open(fileName, false, out handle); }
        public static ReturnCode spssOpenAppend(string fileName, out int handle) { return SpssFiles.Open(fileName, true, out handle); }
        public static ReturnCode spssSetIdString(int handle, string id) { return SpssFiles.Dictionary(handle, f => { f.IdString = id; return ReturnCode.SPSS_OK; }); }
        public static ReturnCode spssSetTextInfo(int handle, string text) { return SpssFiles.Dictionary(handle, f => { f.TextInfo = text; return ReturnCode.SPSS_OK; }); }
        public static ReturnCode spssSetVarName(int handle, string varName, int varType) { return SpssFiles.AddVariable(handle, varName, varType); }
        /// <summary>
        /// Decimals and width are dropped, and print and write formats share one field, unlike the
        /// SPSS library, which keeps both formats with their widths.
        /// </summary>
        public static ReturnCode spssSetVarWriteFormat(int handle, string varName, FormatTypeCode format, int decimals, int width) { return SpssFiles.OnVariable(handle, varName, v => v.FormatType = (int)format); }
        public static ReturnCode spssSetVarPrintFormat(int handle, string varName, FormatTypeCode format, int decimals, int width) { return SpssFiles.OnVariable(handle, varName, v => v.FormatType = (int)format); }
        public static ReturnCode spssSetVarLabel(int handle, string varName, string varLabel) { return SpssFiles.OnVariable(handle, varName, v => v.Label = varLabel); }
        /// <summary>
        /// The missing values are ignored here; the SPSS library records them for the variable.
        /// </summary>
        public static ReturnCode spssSetVarNMissingValues(int handle, string varName, MissingValueFormatCode format, double missingVal1, double missingVal2, double missingVal3) { return SpssFiles.OnVariable(handle, varName, v => { }); }
        public static ReturnCode spssSetVarNValueLabel(int handle, string varName, double value, string label) { return SpssFiles.OnVariable(handle, varName, v => v.ValueLabels[value.ToString(System.Globalization.CultureInfo.InvariantCulture)] = label); }
        public static ReturnCode spssSetVarCValueLabel(int handle, string varName, string value, string label) { return SpssFiles.OnVariable(handle, varName, v => v.ValueLabels[value] = label); }
        public static ReturnCode spssGetVarHandle(int handle, string varName, out double varHandle) { return SpssFiles.GetVarHandle(handle, varName, out varHandle); }
        public static ReturnCode spssSetValueChar(int handle, double varHandle, string value) { return SpssFiles.SetValue(handle, varHandle, value ?? string.Empty); }
        public static ReturnCode spssGetValueChar(int handle, double varHandle, out string value) { return SpssFiles.GetValueChar(handle, varHandle, out value); }
    }

    public static class SpssThinWrapper
    {
        /// <summary>
        /// The compression switch is ignored; only the handle and the commit state are checked.
        /// </summary>
        public static ReturnCode spssSetCompression(int handle, int compSwitch) { return SpssFiles.Dictionary(handle, f => ReturnCode.SPSS_OK); }
        public static ReturnCode spssSetInterfaceEncoding(int encoding) { SpssFiles.InterfaceEncoding = encoding == 1 ? Encoding.UTF8 : Encoding.Default; return ReturnCode.SPSS_OK; }
        public static ReturnCode spssConvertDate(int day, int month, int year, out double spssDate) { return SpssFiles.ConvertDate(day, month, year, out spssDate); }
        public static ReturnCode spssCommitHeader(int handle) { return SpssFiles.CommitHeader(handle); }
        public static ReturnCode spssCommitCaseRecord(int handle) { return SpssFiles.CommitCase(handle); }
        public static ReturnCode spssCloseWrite(int handle) { return SpssFiles.Close(handle); }
        public static ReturnCode spssSetValueNumeric(int handle, double varHandle, double value) { return SpssFiles.SetValue(handle, varHandle, value); }
        public static ReturnCode spssSetValueChar(int handle, double varHandle, byte[] value) { return SpssFiles.SetValue(handle, varHandle, SpssFiles.Text(value) ?? string.Empty); }
        public static ReturnCode spssSetVarLabel(int handle, ref string varName, byte[] varLabel) { string label = SpssFiles.Text(varLabel); return SpssFiles.OnVariable(handle, varName, v => v.Label = label); }
        public static ReturnCode spssSetVarNValueLabel(int handle, ref string varName, double value, byte[] label) { string text = SpssFiles.Text(label); return SpssFiles.OnVariable(handle, varName, v => v.ValueLabels[value.ToString(System.Globalization.CultureInfo.InvariantCulture)] = text); }
        public static ReturnCode spssSetVarCValueLabel(int handle, ref string varName, byte[] value, byte[] label) { string key = SpssFiles.Text(value), text = SpssFiles.Text(label); return SpssFiles.OnVariable(handle, varName, v => v.ValueLabels[key] = text); }
    }
}
