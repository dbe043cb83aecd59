/*
 * Wraps one SQL Server connection used to run report queries, and fills query templates by
 * replacing placeholder keywords with values. The connection is opened at construction when given
 * a full connection string, or on the first ExecuteQuery when built from server, database and
 * credentials. ExecuteQuery reopens the connection when it is closed or broken. Readers returned
 * by ExecuteQuery stay open and must be handed back through releaseReader, or through
 * releaseReaderAndCloseConnection, which also closes the connection for the next query to reopen.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Torrira.Reporting.InboundCalls
{
  public class ProntoReportDBManager
  {
    private SqlConnection m_connection;
    private string m_connectionString = "";

    /// <summary>
    /// Template for listing a table's indexes; retrieveNumberofIndex replaces ##TABLE_NAME## with
    /// the quoted table name.
    /// </summary>
    private string s_indexCount = "exec sp_helpindex ##TABLE_NAME##";
    private string s_tableName = "##TABLE_NAME##";
    static string separator = ";";
    public ProntoReportDBManager(string connectString)
    {
      m_connectionString = connectString;
      m_connection = new SqlConnection();
      openConnection();
    }

    public ProntoReportDBManager(string dbServer, string dbName, string userName, string password)
    {
      m_connectionString = buildConnectString(dbServer, dbName, userName, password);
      m_connection = new SqlConnection();
    }

    /// <summary>
    /// Returns true or throws: any failure is rethrown as ReportTelephonyMngException with the
    /// method name appended to the message, so false is never returned.
    /// </summary>
    private bool openConnection()
    {
      bool ret = false;

      String connectionString = m_connectionString;
      try
      {
        m_connection.ConnectionString = connectionString;
        m_connection.Open();
        ret = true;
      }
      catch (Exception exp)
      {
        throw new ReportTelephonyMngException(exp.Message + " - CProntoReportDBManager::openConnection");
      }
      return ret;
    }

    /// <summary>
    /// Joins the parts as key=value pairs separated by semicolons, inserting the values unchanged.
    /// </summary>
    private string buildConnectString(string dbServer, string dbName, string userName, string password)
    {
      return "Data Source=" + dbServer + separator + "Initial Catalog=" + dbName + separator + "User ID=" + userName + separator +"Password=" + password;
 
    }

    public SqlDataReader ExecuteQuery(string query)
    {
      if (m_connection.State == System.Data.ConnectionState.Broken)
      {
        m_connection.Close();
      }
      if (m_connection.State == System.Data.ConnectionState.Closed)
      {
        openConnection();
      }
      // The prepended setting lets the batch read rows locked by other transactions instead of
      // waiting on them, at the cost of possibly reading uncommitted data.
      query = "\r\n " +
                "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED; \r\n" + query;
      SqlCommand command = new SqlCommand(query, m_connection);
      SqlDataReader reader = null;
      int saveTimeOut = command.CommandTimeout;
      // Extends the timeout tenfold; with the ADO.NET default of 30 seconds this gives 300.
      command.CommandTimeout = saveTimeOut * 10;
      try
      {
        
        reader = command.ExecuteReader();
      }
      catch (Exception exp)
      {
        throw exp;
      }
      return reader;
    }

    public void releaseReaderAndCloseConnection(SqlDataReader reader)
    {
      if (!reader.IsClosed)
      {
        reader.Close();
      }
      // Closing the connection here means the next ExecuteQuery reopens it.
      reader.Dispose();
      m_connection.Close();
    }

    public void releaseReader(SqlDataReader reader)
    {
      if (!reader.IsClosed)
      {
        reader.Close();
      }
    }

    public string replaceVar(string str1, string keyword, string value)
    {
      string str2;
      if (str1.Contains(keyword))
      {
        str2 = str1.Replace(keyword, value);
      }
      else
      {
        str2 = str1;
      }

      return str2;
    }

    /// <summary>
    /// Replaces every occurrence of keyword with the values joined by a comma and space, or returns
    /// the input unchanged when keyword is absent. For example, {5, 10, 15} gives 5, 10, 15, and an
    /// empty list replaces the keyword with an empty string.
    /// </summary>
    public string replaceList(string str1, string keyword, List<uint> values)
    {
      string str2;
      if (str1.Contains(keyword))
      {
        string valueList = "";
        int count = values.Count;

        foreach (uint i in values)
        {
          valueList += ((int)i).ToString();
          --count;
          if (count > 0)
          {
            valueList += ", ";
          }
        }
        str2 = str1.Replace(keyword, valueList);
      }
      else
      {
        str2 = str1;
      }
      return str2;
    }

    /// <summary>
    /// Each value is wrapped in single quotes, with inner quotes doubled and null turned into an
    /// empty literal, so a and it's become 'a', 'it''s'.
    /// </summary>
    public string replaceList(string str1, string keyword, List<string> values)
    {
      string str2;
      if (str1.Contains(keyword))
      {
        string valueList = "";
        int count = values.Count;

        foreach (string i in values)
        {
          valueList += "'";
          valueList += (i ?? "").Replace("'", "''");
          valueList += "'";
          --count;
          if (count > 0)
          {
            valueList += ", ";
          }
        }
        str2 = str1.Replace(keyword, valueList);
      }
      else
      {
        str2 = str1;
      }

      return str2;
    }

    public string replaceDateTimeZoneId(string str1, string keyword, int _TimezoneId)
    {
      string str2;
      if (str1.Contains(keyword))
      {
        string timezoneId = _TimezoneId.ToString();
        str2 = str1.Replace(keyword, timezoneId);
      }
      else
      {
        str2 = str1;
      }

      return str2;
    }
    /// <summary>
    /// sp_helpindex returns one row per index, so the row count is the index count; no rows gives 0
    /// and any exception gives -1. The name is passed as an N-prefixed literal with its quotes
    /// doubled.
    /// </summary>
    public int retrieveNumberofIndex(string tableName)
    {
      int ret = 0;
      string query = this.replaceVar(s_indexCount, this.s_tableName, "N'" + (tableName ?? "").Replace("'", "''") + "'");
      try
      {
        SqlDataReader reader = this.ExecuteQuery(query);
        if (reader.HasRows)
        {
          while (reader.Read())
          {
            ret++;
          }
        }
        else
        {
          ret = 0;
        }
        this.releaseReaderAndCloseConnection(reader);
      }
      catch (Exception)
      {
        ret = -1;
      }
      return ret;
    }

  }
}
