// Stand-in for the SPSS I/O library (not served by any registry): the state of the files that the
// wrappers open. It checks the calls as the library does (handles, variable names and types, the
// order dictionary / header / cases) and keeps what is written in memory; it writes no .sav data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Torrira.DTS.SPSS
{
    /// <summary>
    /// Each open file is kept as an SpssFile in a static table, keyed by an int handle that Open
    /// hands out from 1 upward, and every version's wrappers route their calls through it.
    /// Dictionary calls go through Dictionary, which refuses them once CommitHeader has set
    /// HeaderCommitted. Value and case calls go through Data, which refuses them before that point.
    /// So callers must define variables, commit the header, and only then set values and commit
    /// cases. Variable handles are positions counted from 1 in the order the variables were added.
    /// </summary>
    public enum ReturnCode
    {
        SPSS_OK = 0,
        SUCCESS = 0,
        SPSS_FILE_OERROR = 1,
        SPSS_INVALID_HANDLE = 4,
        SPSS_INVALID_FILE = 5,
        SPSS_DUP_VAR = 8,
        SPSS_VAR_NOTFOUND = 10,
        SPSS_INVALID_VARTYPE = 11,
        SPSS_INVALID_VARNAME = 12,
        SPSS_DICT_COMMIT = 17,
        SPSS_DICT_NOTCOMMIT = 18,
        SPSS_INVALID_DATE = 36,
    }

    public enum MissingValueFormatCode
    {
        SPSS_NO_MISSVAL = 0,
        SPSS_ONE_MISSVAL = 1,
        SPSS_TWO_MISSVAL = 2,
        SPSS_THREE_MISSVAL = 3,
    }

    /// <summary>Open files by handle, shared by every version's wrappers.</summary>
    public static class SpssFiles
    {
        public class Variable
        {
            public string Name;
            public int Type;          // 0 numeric, else the string length
            public double Handle;
            public string Label;
            public int FormatType;
            public readonly Dictionary<string, string> ValueLabels = new Dictionary<string, string>();
        }

        public class SpssFile
        {
            public string Path;
            public bool HeaderCommitted;
            public string IdString;
            public string TextInfo;
            public readonly List<Variable> Variables = new List<Variable>();
            public readonly Dictionary<double, object> CurrentCase = new Dictionary<double, object>();
            public readonly List<Dictionary<double, object>> Cases = new List<Dictionary<double, object>>();
        }

        private static readonly Dictionary<int, SpssFile> files = new Dictionary<int, SpssFile>();
        private static int nextHandle = 1;
        public static Encoding InterfaceEncoding = Encoding.Default;

        public static ReturnCode Open(string _path, bool _append, out int _handle)
        {
            _handle = -1;
            try
            {
                using (new FileStream(_path, _append ? FileMode.OpenOrCreate : FileMode.Create, FileAccess.Write)) { }
            }
            catch (Exception)
            {
                return ReturnCode.SPSS_FILE_OERROR;
            }
            lock (files)
            {
                _handle = nextHandle++;
                files.Add(_handle, new SpssFile { Path = _path, HeaderCommitted = _append });
            }
            return ReturnCode.SPSS_OK;
        }

        public static SpssFile Get(int _handle)
        {
            lock (files)
            {
                SpssFile file;
                return files.TryGetValue(_handle, out file) ? file : null;
            }
        }

        /// <summary>
        /// Close only drops the table entry, so the cases held for the file are lost; the SPSS
        /// library's close writes them out to the file.
        /// </summary>
        public static ReturnCode Close(int _handle)
        {
            lock (files)
                return files.Remove(_handle) ? ReturnCode.SPSS_OK : ReturnCode.SPSS_INVALID_HANDLE;
        }

        /// <summary>Runs a dictionary change: only on an open file whose header is not yet committed.</summary>
        public static ReturnCode Dictionary(int _handle, Func<SpssFile, ReturnCode> _change)
        {
            SpssFile file = Get(_handle);
            if (file == null)
                return ReturnCode.SPSS_INVALID_HANDLE;
            if (file.HeaderCommitted)
                return ReturnCode.SPSS_DICT_COMMIT;
            return _change(file);
        }

        /// <summary>Runs a change to the current case: only once the header is committed.</summary>
        public static ReturnCode Data(int _handle, Func<SpssFile, ReturnCode> _change)
        {
            SpssFile file = Get(_handle);
            if (file == null)
                return ReturnCode.SPSS_INVALID_HANDLE;
            if (!file.HeaderCommitted)
                return ReturnCode.SPSS_DICT_NOTCOMMIT;
            return _change(file);
        }

        public static Variable Find(SpssFile _file, string _name)
        {
            return _file.Variables.Find(v => string.Equals(v.Name, _name, StringComparison.OrdinalIgnoreCase));
        }

        public static Variable Find(SpssFile _file, double _handle)
        {
            return _file.Variables.Find(v => v.Handle == _handle);
        }

        public static ReturnCode AddVariable(int _handle, string _name, int _type)
        {
            return Dictionary(_handle, f =>
            {
                // Only the length and the first character are checked here; the SPSS library also
                // rejects reserved words such as ALL or BY.
                if (string.IsNullOrEmpty(_name) || _name.Length > 64 || !char.IsLetter(_name[0]) && _name[0] != '@' && _name[0] != '$')
                    return ReturnCode.SPSS_INVALID_VARNAME;
                if (_type < 0 || _type > 32767)
                    return ReturnCode.SPSS_INVALID_VARTYPE;
                if (Find(f, _name) != null)
                    return ReturnCode.SPSS_DUP_VAR;
                f.Variables.Add(new Variable { Name = _name, Type = _type, Handle = f.Variables.Count + 1 });
                return ReturnCode.SPSS_OK;
            });
        }

        public static ReturnCode OnVariable(int _handle, string _name, Action<Variable> _change)
        {
            return Dictionary(_handle, f =>
            {
                Variable v = Find(f, _name);
                if (v == null)
                    return ReturnCode.SPSS_VAR_NOTFOUND;
                _change(v);
                return ReturnCode.SPSS_OK;
            });
        }

        public static ReturnCode GetVarHandle(int _handle, string _name, out double _varHandle)
        {
            double found = 0;
            ReturnCode rc = Get(_handle) == null ? ReturnCode.SPSS_INVALID_HANDLE : ReturnCode.SPSS_OK;
            if (rc == ReturnCode.SPSS_OK)
            {
                Variable v = Find(Get(_handle), _name);
                if (v == null)
                    rc = ReturnCode.SPSS_VAR_NOTFOUND;
                else
                    found = v.Handle;
            }
            _varHandle = found;
            return rc;
        }

        /// <summary>A string value goes to a string variable, a number to a numeric one.</summary>
        public static ReturnCode SetValue(int _handle, double _varHandle, object _value)
        {
            return Data(_handle, f =>
            {
                Variable v = Find(f, _varHandle);
                if (v == null)
                    return ReturnCode.SPSS_VAR_NOTFOUND;
                if ((v.Type == 0) != (_value is double))
                    return ReturnCode.SPSS_INVALID_VARTYPE;
                string s = _value as string;
                f.CurrentCase[_varHandle] = s != null && s.Length > v.Type ? s.Substring(0, v.Type) : _value;
                return ReturnCode.SPSS_OK;
            });
        }

        public static ReturnCode GetValueChar(int _handle, double _varHandle, out string _value)
        {
            string found = null;
            ReturnCode rc = Data(_handle, f =>
            {
                Variable v = Find(f, _varHandle);
                if (v == null)
                    return ReturnCode.SPSS_VAR_NOTFOUND;
                if (v.Type == 0)
                    return ReturnCode.SPSS_INVALID_VARTYPE;
                object value;
                found = f.CurrentCase.TryGetValue(_varHandle, out value) ? (string)value : string.Empty;
                return ReturnCode.SPSS_OK;
            });
            _value = found;
            return rc;
        }

        public static ReturnCode CommitCase(int _handle)
        {
            return Data(_handle, f =>
            {
                f.Cases.Add(new Dictionary<double, object>(f.CurrentCase));
                f.CurrentCase.Clear();
                return ReturnCode.SPSS_OK;
            });
        }

        public static ReturnCode CommitHeader(int _handle)
        {
            return Dictionary(_handle, f =>
            {
                f.HeaderCommitted = true;
                return ReturnCode.SPSS_OK;
            });
        }

        /// <summary>SPSS dates count the seconds since 14 October 1582.</summary>
        public static ReturnCode ConvertDate(int _day, int _month, int _year, out double _spssDate)
        {
            _spssDate = 0;
            if (_year < 1582 || _month < 1 || _month > 12 || _day < 1 || _day > DateTime.DaysInMonth(_year, _month))
                return ReturnCode.SPSS_INVALID_DATE;
            DateTime date = new DateTime(_year, _month, _day);
            if (date < new DateTime(1582, 10, 14))
                return ReturnCode.SPSS_INVALID_DATE;
            _spssDate = (date - new DateTime(1582, 10, 14)).TotalSeconds;
            return ReturnCode.SPSS_OK;
        }

        public static string Text(byte[] _bytes)
        {
            return _bytes == null ? null : InterfaceEncoding.GetString(_bytes);
        }
    }
}
