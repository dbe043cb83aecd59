/*
 * Static helpers shared by the data classes. They cover known SQL Server error numbers, type
 * checks, ASCII conversions and, above all, building adapter commands from a DataTable's column
 * schema. The insert, update and delete builders create one parameter per column, named "@" plus
 * the column name and mapped back to that column, so an SqlDataAdapter can fill the parameters
 * from each changed row. InitIvrDataAdapter uses these three builders for the History_IVR cache.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Torrira
{
	/// <summary>
	/// Summary description for Tools.
	/// </summary>
	public class Tools
	{
		#region SQL Server errors Ids

		public const int		SQLERROR_KEYVIOLATION				= 2627;
		public const int		SQLERROR_LOGINEXISTS				= 15025;
		public const int		SQLERROR_ROLEEXISTS					= 15363;
		public const int		SQLERROR_OBJECTALREADYEXISTS		= 2714;
		public const int		SQLERROR_OBJECTALDOESTNOTEXISTS		= 15001;
		public const int		SQLERROR_DBOBJECTDOESTNOTEXISTS		= 3701;
		public const int		SQLERROR_PRIMARYKEYEXISTS			= 1779;
		public const int		SQLERROR_INVALIDOBJECTNAME			= 208;	

		#endregion

		#region Type / Object conversion

		/// <summary>
		/// A null object returns false instead of throwing.
		/// </summary>
		public static bool IsOfType(Type type, object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return type.IsInstanceOfType(obj) || obj.GetType().IsSubclassOf(type);
		}

		#endregion

		#region Byte[] / String conversions

		/// <summary>
		/// Characters outside ASCII are encoded as '?' by ASCIIEncoding's default replacement.
		/// </summary>
		public static byte[] StringToByteArray(string s)
		{
			System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
			return enc.GetBytes(s);
		}

		/// <summary>
		/// Any decoding exception, including a null array, gives an empty string.
		/// </summary>
		public static string ByteArrayToString(byte[] b)
		{
			try
			{
				System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
				return enc.GetString(b);
			}
			catch
			{
				return "";
			}
		}

		#endregion

		#region Hex string validator

		/// <summary>
		/// Accepts a string only if every character passes Char.IsNumber; an empty string returns
		/// true.
		/// </summary>
		public static bool IsHexString(string str)
		{
			foreach(char c in str)
			{
				if (!Char.IsNumber(c))
				{
					return false;
				}
			}
			return true;
		}

		#endregion

		#region SQL Command related

		public static SqlParameter CreateCommandParameter(DataColumn column)
		{
			int size;
			if (column.MaxLength > 0)
			{
				size = column.MaxLength;
			}
			else
			{
				size = 0;
			}
			SqlDbType sqlType;
			if (column.DataType == typeof(string))
			{
				if (size == 0)
				{
					sqlType = SqlDbType.NText;
				}
				else
				{
					sqlType = SqlDbType.NVarChar;
				}
			}
			// This chain decides the final type: SqlString maps to NText, int to Int, DateTime to
			// DateTime, bool to Bit, and any other type, strings included, to NVarChar.
			if (column.DataType == typeof(System.Data.SqlTypes.SqlString))
			{
				sqlType = SqlDbType.NText;
			}
			else if (column.DataType == typeof(int))
			{
				sqlType = SqlDbType.Int;
			}
			else if (column.DataType == typeof(DateTime))
			{
				sqlType = SqlDbType.DateTime;
			}
			else if (column.DataType == typeof(bool))
			{
				sqlType = SqlDbType.Bit;
			}
			else
			{
				sqlType = SqlDbType.NVarChar;
			}
			SqlParameter p = new SqlParameter("@" + column.ColumnName, sqlType, size, column.ColumnName);
			return p;
		}

		public static string GetPrimaryKeyWhereStatement(DataTable t, SqlCommand cmd)
		{
			string result = "";
			foreach (DataColumn column in t.PrimaryKey)
			{
				string paramName = "@" + column.ColumnName;
				if (result != "")
				{
					result += " and ";
				}
				if (cmd != null)
				{
					cmd.Parameters.Add(CreateCommandParameter(column));
				}
				result += column.ColumnName + "=" + paramName;
			}
			if (result != "")
			{
				result = " where " + result;
			}
			return result;
		}

		public static string GetPrimaryKeyWhereStatement(DataTable t)
		{
			return GetPrimaryKeyWhereStatement(t, null);
		}

		public static SqlCommand BuildInsertCommand(string tablename, DataTable t, string idfieldname, bool idAsOutParameter, SqlConnection conn)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			string SetFieldNames = "";
			string SetParamNames = "";
			string paramName;
			// First parse all datacolumns for inserting basic values
			foreach (DataColumn column in t.Columns)
			{
				if (!idAsOutParameter || column.ColumnName.ToLower() != idfieldname.ToLower())
				{
					paramName = "@" + column.ColumnName;
					cmd.Parameters.Add(CreateCommandParameter(column));
					if (SetFieldNames != "")
					{
						SetFieldNames += ",";
					}
					SetFieldNames += column.ColumnName;
					if (SetParamNames != "")
					{
						SetParamNames += ",";
					}
					SetParamNames += paramName;
				}
			}
			// Now set real commandtext
			cmd.CommandText = "insert into " + tablename + " (" + SetFieldNames + ") Values(" + SetParamNames + ")";
			// Add id out parameter is required
			if (idAsOutParameter)
			{
				// Mapping the output parameter to the id column lets the adapter copy the new
				// identity into the inserted row after Update.
				SqlParameter param = cmd.Parameters.Add("@" + idfieldname, SqlDbType.Int, 0, idfieldname);
				param.Direction = ParameterDirection.Output;
				cmd.CommandText += ";set @Id = @@Identity";
			}
			return cmd;
		}

		public static SqlCommand BuildUpdateCommand(string tablename, DataTable t, string idfieldname, SqlConnection conn)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			string SetStatement = "";
			// First parse all datacolumns for creating update coomand statement and parameters
			foreach (DataColumn column in t.Columns)
			{
				string paramName = "@" + column.ColumnName;
				// Every column gets a parameter, including the id, while only non-id columns go
				// into the set list.
				cmd.Parameters.Add(CreateCommandParameter(column));
				if (column.ColumnName.ToLower() != idfieldname.ToLower())
				{
					if (SetStatement != "")
					{
						SetStatement += ",";
					}
					SetStatement += column.ColumnName + "=" + paramName;
				}
			}
			// The overload without a command is used here because the key parameters were already
			// added in the column loop.
			cmd.CommandText = "update " + tablename + " set " + SetStatement + " " + GetPrimaryKeyWhereStatement(t);
			return cmd;
		}

		public static SqlCommand BuildDeleteCommand(string tablename, DataTable t, SqlConnection conn)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			// A delete only needs the key columns, so these are the only parameters added.
			string whereStatement = GetPrimaryKeyWhereStatement(t, cmd);
			cmd.CommandText = "delete from " + tablename + whereStatement;
			return cmd;
		}

		#endregion
	}
}
