using System;
using System.Data;
using System.Data.OracleClient;

namespace Torrira.Common.DataAccessLayer
{
    public class VxDataSetAccessor
    {
        #region Get DataSet Value Methods
        #region GetFieldValue
        public static object GetFieldValue(DataSet _dataset, int _tableIndex, int _rowIndex, String _fieldName, Object _defaultValue)
        {
            return VxDataSetAccessor.GetFieldValue(_dataset.Tables[_tableIndex].Rows[_rowIndex], _fieldName, _defaultValue);
        }
        #endregion

        #region get string value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static String GetFieldStringValue(DataSet _dataset, int _tableIndex, int _rowIndex, String _fieldName, String _defaultValue)
        {
            try
            {
                // The cast throws InvalidCastException when the column holds DBNull or a
                // non-string, which the catch turns into the default. TrimEnd with an empty array
                // trims trailing white space only, e.g. "abc  " becomes "abc"; leading spaces are
                // kept.
                return ((String)VxDataSetAccessor.GetFieldValue(_dataset, _tableIndex, _rowIndex, _fieldName, _defaultValue)).TrimEnd(new Char[] { });
            }
            catch
            {
                return _defaultValue;
            }
        }

        #endregion

        #region get int value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static int GetFieldIntValue(DataSet _dataset, int _tableIndex, int _rowIndex, String _fieldName, int _defaultValue)
        {
            try
            {
                // Unboxing needs the exact stored type: a column of long or decimal holding 5
                // fails this cast and returns the default, not 5.
                return (int)VxDataSetAccessor.GetFieldValue(_dataset, _tableIndex, _rowIndex, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }

        #endregion

        #region Get Byte Method
        public static byte GetFieldByteValue(DataSet _dataset, int _tableIndex, int _rowIndex, String _fieldName, byte _defaultValue)
        {
            try
            {
                // The default is boxed as byte, so a missing column unboxes cleanly; a column of
                // int holding 3 fails and gives the default.
                return (byte)VxDataSetAccessor.GetFieldValue(_dataset, _tableIndex, _rowIndex, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }
        #endregion

        #region get bool value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static Boolean GetFieldBoolValue(DataSet _dataset, int _tableIndex, int _rowIndex, String _fieldName, Boolean _defaultValue)
        {
            try
            {
                return (Boolean)VxDataSetAccessor.GetFieldValue(_dataset, _tableIndex, _rowIndex, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }

        #endregion

        #region get double value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static double GetFieldDoubleValue(DataSet _dataset, int _tableIndex, int _rowIndex, String _fieldName, double _defaultValue)
        {
            try
            {
                // Unboxing works only for a column stored as double; a float or decimal column
                // returns the default.
                return (double)VxDataSetAccessor.GetFieldValue(_dataset, _tableIndex, _rowIndex, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }

        #endregion

        #region get date value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static DateTime GetFieldDateTimeValue(DataSet _dataset, int _tableIndex, int _rowIndex, String _fieldName, DateTime _defaultValue)
        {
            try
            {
                return (DateTime)VxDataSetAccessor.GetFieldValue(_dataset, _tableIndex, _rowIndex, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }

        #endregion
        #endregion

        #region DataRow Methods
        #region Get Value Object
        public static object GetFieldValue(DataRow _row, String _fieldName, Object _defaultValue)
        {
            try
            {
                // Columns[name] returns null for an unknown name instead of throwing, so a missing
                // column yields the default here. A null row or a deleted row still throws, and
                // the catch below covers that.
                if (_row.Table.Columns[_fieldName] == null) return _defaultValue;
                // A present column with a database null returns DBNull.Value, not the default; the
                // typed wrappers rely on their cast failing on DBNull to fall back.
                return _row[_fieldName];
            }
            catch (Exception)
            {
                return _defaultValue;
            }
        }
        #endregion
        #region get string value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static String GetFieldStringValue(DataRow _row, String _fieldName, String _defaultValue)
        {
            try
            {
                return ((String)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue)).TrimEnd(new Char[] { });
            }
            catch
            {
                return _defaultValue;
            }
        }
        public static String GetFieldStringValue(DataRow _row, String _fieldName, String _defaultValue, Boolean _forceStringConvertion)
        {
            try
            {
                if (_forceStringConvertion == true)
                {
                    // ToString on DBNull gives an empty string, so a database null comes back as
                    // "" here rather than the default.
                    return VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue).ToString().TrimEnd(new Char[] { });
                }
                else
                {
                    return ((String)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue)).TrimEnd(new Char[] { });
                }
            }
            catch
            {
                return _defaultValue;
            }
        }

        #endregion

        #region get int value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static int GetFieldIntValue(DataRow _row, String _fieldName, int _defaultValue)
        {
            try
            {
                return (int)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }
        public static int GetFieldIntValue(DataRow _row, String _fieldName, int _defaultValue, Boolean _forceStringConvertion)
        {
            try
            {
                if (_forceStringConvertion == true)
                {
                    // Parse uses the current culture; empty text from a DBNull, or a value out of
                    // int range, throws and gives the default.
                    return int.Parse(VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue).ToString());

                }
                else
                {
                    return (int)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
                }
            }
            catch
            {
                return _defaultValue;
            }
        }

        #endregion

        #region get uint value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static uint GetFieldUIntValue(DataRow _row, String _fieldName, uint _defaultValue)
        {
            try
            {
                // A column stored as int fails this unboxing even for a positive value; only a
                // uint column unboxes.
                return (uint)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }
        public static uint GetFieldUIntValue(DataRow _row, String _fieldName, uint _defaultValue, Boolean _forceStringConvertion)
        {
            try
            {
                if (_forceStringConvertion == true)
                {
                    // A negative text such as "-1" throws in uint.Parse, so the default is
                    // returned.
                    return uint.Parse(VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue).ToString());

                }
                else
                {
                    return (uint)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
                }
            }
            catch
            {
                return _defaultValue;
            }
        }

        #endregion

        #region get float value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static float GetFieldFloatValue(DataRow _row, String _fieldName, float _defaultValue)
        {
            try
            {
                return (float)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }
        public static float GetFieldFloatValue(DataRow _row, String _fieldName, float _defaultValue, Boolean _forceStringConvertion)
        {
            try
            {
                if (_forceStringConvertion == true)
                {
                    // Parsing is culture dependent, so "1.5" may parse differently or fail under a
                    // culture that uses a comma separator.
                    return float.Parse(VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue).ToString());

                }
                else
                {
                    return (float)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
                }
            }
            catch
            {
                return _defaultValue;
            }
        }
        #endregion

        #region Get Byte Method
        public static byte GetFieldByteValue(DataRow _row, String _fieldName, byte _defaultValue)
        {
            try
            {
                return (byte)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }
        public static byte GetFieldByteValue(DataRow _row, String _fieldName, byte _defaultValue, Boolean _forceStringConvertion)
        {
            try
            {
                if (_forceStringConvertion == true)
                {
                    // Text outside 0 to 255, e.g. "300", overflows and returns the default.
                    return byte.Parse(VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue).ToString());

                }
                else
                {
                    return (byte)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
                }
            }
            catch
            {
                return _defaultValue;
            }
        }
        #endregion
        #region get bool value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static Boolean GetFieldBoolValue(DataRow _row, String _fieldName, Boolean _defaultValue)
        {
            try
            {
                return (Boolean)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }
        public static Boolean GetFieldBoolValue(DataRow _row, String _fieldName, Boolean _defaultValue, Boolean _forceStringConvertion)
        {
            try
            {
                if (_forceStringConvertion == true)
                {
                    // Only "1" or "true" in any case, ignoring surrounding spaces, count as true;
                    // any other text, including "yes" or an empty string from DBNull, gives false
                    // rather than the default.
                    return
                        VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue).ToString().ToLower().Trim() == "1" ||
                        VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue).ToString().ToLower().Trim() == "true";

                }
                else
                {
                    return (Boolean)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
                }
            }
            catch
            {
                return _defaultValue;
            }
        }
        #endregion

        #region get double value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static double GetFieldDoubleValue(DataRow _row, String _fieldName, double _defaultValue)
        {
            try
            {
                return (double)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }
        public static double GetFieldDoubleValue(DataRow _row, String _fieldName, double _defaultValue, Boolean _forceStringConvertion)
        {
            try
            {
                if (_forceStringConvertion == true)
                {
                    return double.Parse(VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue).ToString());

                }
                else
                {
                    return (double)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
                }
            }
            catch
            {
                return _defaultValue;
            }
        }
        #endregion

        #region get date value
        /// <summary>
        /// Overloaded method that will attempt to retrieve a field value from the dataset. Will use defaultValue if not
        /// found or is of wrong type.
        /// </summary>
        public static DateTime GetFieldDateTimeValue(DataRow _row, String _fieldName, DateTime _defaultValue)
        {
            try
            {
                return (DateTime)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
            }
            catch
            {
                return _defaultValue;
            }
        }
        public static DateTime GetFieldDateTimeValue(DataRow _row, String _fieldName, DateTime _defaultValue, Boolean _forceStringConvertion)
        {
            try
            {
                if (_forceStringConvertion == true)
                {
                    // DateTime.Parse uses the current culture, so a text such as "03/04/2020" can
                    // read as either day or month first.
                    return DateTime.Parse(VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue).ToString());

                }
                else
                {
                    // Only a column stored as DateTime unboxes; text dates need the forced
                    // conversion overload.
                    return (DateTime)VxDataSetAccessor.GetFieldValue(_row, _fieldName, _defaultValue);
                }
            }
            catch
            {
                return _defaultValue;
            }
        }
        #endregion
        #endregion

    }
    public class VxDataTools
    {
        /// <summary>
        /// Default used by the StampRow overloads without a flag, so they always set the Modified
        /// time.
        /// </summary>
        private const bool CST_StampRow_UpdateModifiedDefault = true;
        /// <summary>
        /// Maps null to DBNull.Value so it can be written into a row or a command parameter; every
        /// other value passes through unchanged.
        /// </summary>
        public static object NullToDBNull(object _value)
        {
            if (_value == null)
                return DBNull.Value;
            return _value;
        }

        #region stamp methods: StampInsertedAndModifiedRows
        #region NOTE
        //--------------------------------------------------------------------------------
        // NOTE: 
        //
        // StampInsertedAndModifiedRows will only go through inserted and modified
        // rows of the specified table, and stamp them with project id and user id.
        // It will also add a modified datetime on modified rows.
        //--------------------------------------------------------------------------------
        #endregion

        public static void StampInsertedAndModifiedRows(uint _projectId, int _userId, DataTable _table)
        {
            // The unchecked cast wraps ids above int.MaxValue to negative numbers, e.g. 4294967295
            // becomes -1.
            StampInsertedAndModifiedRows((int)_projectId, _userId, _table);
        }
        public static void StampInsertedAndModifiedRows(uint _projectId, uint _userId, DataTable _table)
        {
            StampInsertedAndModifiedRows((int)_projectId, (int)_userId, _table);
        }
        public static void StampInsertedAndModifiedRows(int _projectId, int _userId, DataTable _table)
        {
            // Unchanged, deleted and detached rows are skipped, so deleted rows are never written
            // to.
            foreach (DataRow drow in _table.Rows)
            {
                if (drow.RowState == DataRowState.Added ||
                    drow.RowState == DataRowState.Modified)
                {
                    // This overload always sets Modified, since the default flag is true.
                    VxDataTools.StampRow(_projectId, _userId, drow);
                }
            }

        }
        #endregion

        #region stamp methods: StampRow
        #region NOTE
        //--------------------------------------------------------------------------------
        // NOTE: 
        //
        // StampRow will stamp the specified row with project id and user id.
        // If nodify is true it will also add a modified datetime.
        //--------------------------------------------------------------------------------
        #endregion
        public static void StampRow(uint _projectId, int _userId, DataRow _row)
        {
            StampRow((int)_projectId, _userId, _row, VxDataTools.CST_StampRow_UpdateModifiedDefault);
        }
        public static void StampRow(uint _projectId, int _userId, DataRow _row, bool _updateModified)
        {
            StampRow((int)_projectId, _userId, _row, _updateModified);
        }
        public static void StampRow(uint _projectId, uint _userId, DataRow _row)
        {
            StampRow((int)_projectId, (int)_userId, _row, VxDataTools.CST_StampRow_UpdateModifiedDefault);
        }
        public static void StampRow(uint _projectId, uint _userId, DataRow _row, bool _updateModified)
        {
            StampRow((int)_projectId, (int)_userId, _row, _updateModified);
        }
        public static void StampRow(int _projectId, int _userId, DataRow _row)
        {
            StampRow(_projectId, _userId, _row, VxDataTools.CST_StampRow_UpdateModifiedDefault);
        }
        public static void StampRow(int _projectId, int _userId, DataRow _row, bool _updateModified)
        {
            // The row must have projectID, modifiedBy and Modified columns; a missing column makes
            // the indexer throw, and nothing here catches it.
            _row["projectID"] = _projectId;
            _row["modifiedBy"] = _userId;
            if (_updateModified == true)
            {
                // Stored in UTC, so readers must not treat Modified as local time.
                _row["Modified"] = DateTime.Now.ToUniversalTime();
            }
        }

        public static void StampRow(int _projectId, int _userId, DataRow _row, bool _updateModified, bool _updateToUniversal)
        {
            _row["projectID"] = _projectId;
            _row["modifiedBy"] = _userId;
            if (_updateModified == true)
            {
                // With the flag false the stamp is local time, which differs from the UTC stamp
                // written by every other overload.
                _row["Modified"] = (_updateToUniversal == true) ? DateTime.Now.ToUniversalTime() : DateTime.Now;
            }
        } 
        #endregion
    }
}
