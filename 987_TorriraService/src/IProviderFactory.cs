/*
 * Defines the data-access contract that DefaultProviderFactory fulfils with SqlClient types,
 * covering connections, project context registration, commands, adapters, readers, parameters and
 * direct execution, all exposed through the System.Data interfaces.
 */
using System;
using System.Data;
using DirectoryServer;
using Torrira.Common.Sql;

namespace Torrira.Service
{
	public interface IProviderFactory
	{
		IDbConnection GetConnection( );
		IDbConnection GetConnection (ISqlServer server);
		IDbConnection GetProjectConnection(int projectID);
		IDbConnection GetProjectConnection(int projectID, bool pooling);
		IDbConnection GetSystemDBConnection();
		IDbConnection GetSystemDBConnection(string username, string context, string password);

		/// <summary>
		/// A project's context must be registered before GetProjectConnection is called for that
		/// ID; the delegate overload keeps any existing entry.
		/// </summary>
		void SetProjectContext(int projectID, IVxSQLServer sqlServer);
		void SetProjectContext(int projectId, Func<IVxSQLServer> sqlServer);

		IDbCommand GetCommand(IDbTransaction transaction);
		IDbCommand GetCommand(IDbConnection conn);
		IDbCommand GetSqlCommand(IDbConnection conn, string sqlString);
		/// <summary>
		/// A null transaction makes the implementation use conn instead.
		/// </summary>
		IDbCommand GetStoredProcCommand( string storedProcName, IDbTransaction transaction, IDbConnection conn);
		IDbCommand GetStoredProcCommand( string storedProcName, IDbTransaction transaction);
		IDbCommand GetStoredProcCommand( string storedProcName, IDbConnection conn);
		
		IDbDataAdapter GetAdapter();
		IDbDataAdapter GetAdapter(IDbCommand selectCommand);
		IDataReader GetReader(IDbCommand command);

		/// <summary>
		/// Parameter names are given without the @ prefix; the implementation adds it.
		/// </summary>
		IDataParameter GetParameterSource(string parameterName, DbType dbType);
		IDataParameter GetParameterSource(string parameterName, DbType dbType, string sourceColumn);
		IDataParameter GetParameterValue(string parameterName, DbType dbType, Object value);

		Int32 ExecuteNonQuery(IDbCommand command);
		object ExecuteScalar(IDbCommand command);
	}
}
