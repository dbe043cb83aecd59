using System;
using System.Data;
using System.Data.SqlClient;

namespace Evsano.Framework.CommandExecutor
{
    public interface ISqlCommandExecutor
    {
        int ExecuteNonQuery(SqlCommand command, bool reExecute = true);

        SqlDataReader ExecuteReader(SqlCommand command, bool reExecute = true);

        object ExecuteScalar(SqlCommand command, bool reExecute = true);

        T Execute<T>(SqlCommand command, Func<T> ExecutingFunction, bool reExecute);
    }

    /// <summary>
    /// Says how many tries a command gets and which SQL errors are worth another try.
    /// </summary>
    public interface IReExecuteOptions
    {
        int MaxExecutionTry { get; }

        bool ReExecute(SqlException ex);
    }

    /// <summary>
    /// Runs commands in one transaction on the given connection; a deadlocked command is run
    /// again (as SqlCommandExecutor does) while the transaction is still alive.
    /// </summary>
    public class SqlTransactionalExecutor : IDisposable
    {
        private readonly SqlCommandExecutor executor;

        public SqlConnection Connection { get; private set; }

        public SqlTransaction Transaction { get; private set; }

        public SqlTransactionalExecutor(SqlConnection connection, IsolationLevel isolationLevel, int sleepTimeBetweenRetries)
        {
            Connection = connection;
            if (connection.State != ConnectionState.Open)
                connection.Open();
            Transaction = connection.BeginTransaction(isolationLevel);
            executor = new SqlCommandExecutor(sleepTimeBetweenRetries);
        }

        private SqlCommand Enlist(SqlCommand command)
        {
            command.Connection = Connection;
            command.Transaction = Transaction;
            return command;
        }

        public int ExecuteNonQuery(SqlCommand command)
        {
            return executor.ExecuteNonQuery(Enlist(command), true);
        }

        public SqlDataReader ExecuteReader(SqlCommand command)
        {
            return executor.ExecuteReader(Enlist(command), true);
        }

        public object ExecuteScalar(SqlCommand command)
        {
            return executor.ExecuteScalar(Enlist(command), true);
        }

        public void Commit()
        {
            Transaction.Commit();
        }

        public void Rollback()
        {
            Transaction.Rollback();
        }

        public void Dispose()
        {
            Transaction.Dispose();
        }
    }
}
