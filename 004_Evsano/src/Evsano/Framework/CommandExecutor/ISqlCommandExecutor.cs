/*
 * Declares contracts for running SQL commands and for retry policy, and implements a runner that
 * keeps one local transaction open on a caller's connection. Single commands run at once through
 * the wrapped SqlCommandExecutor. Queued commands wait until ExecuteTransaction runs them as one
 * batch. Each command is enlisted just before it runs, because a retried batch replaces the
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Torrira.Diagnostic;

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
        /// <summary>
        /// ExecuteTransaction compares this with the retries already made, so 3 allows four runs in
        /// all.
        /// </summary>
        int MaxExecutionTry { get; }

        bool ReExecute(SqlException ex);
    }

    /// <summary>
    /// Runs commands in one transaction on the given connection; a deadlocked command is run
    /// again (as SqlCommandExecutor does) while the transaction is still alive. Queued commands
    /// run together in ExecuteTransaction, which commits them, or runs the whole batch again in
    /// a new transaction when the options retry the error.
    /// </summary>
    public class SqlTransactionalExecutor : IDisposable
    {
        private readonly SqlCommandExecutor executor;

        private readonly IsolationLevel isolationLevel;

        private readonly int sleepTimeBetweenRetries;

        /// <summary>
        /// Cleared only after a commit; a retried batch runs the same list again, and after a final
        /// failure it stays filled.
        /// </summary>
        private readonly List<SqlCommand> queuedCommands = new List<SqlCommand>();

        public SqlConnection Connection { get; private set; }

        public SqlTransaction Transaction { get; private set; }

        public SqlTransactionalExecutor(SqlConnection connection, IsolationLevel isolationLevel, int sleepTimeBetweenRetries)
        {
            Connection = connection;
            if (connection.State != ConnectionState.Open)
                connection.Open();
            // The transaction starts at construction; the connection stays the caller's, and
            // Dispose leaves it open.
            Transaction = connection.BeginTransaction(isolationLevel);
            executor = new SqlCommandExecutor(sleepTimeBetweenRetries);
            this.isolationLevel = isolationLevel;
            this.sleepTimeBetweenRetries = sleepTimeBetweenRetries;
        }

        public void QueueQuery(SqlCommand command)
        {
            queuedCommands.Add(command);
        }

        public void ExecuteTransaction()
        {
            ExecuteTransaction(DefaultReExecuteOptions.Instance);
        }

        public void ExecuteTransaction(IReExecuteOptions reExecuteOptions)
        {
            // With MaxExecutionTry 3, failures at executedCount 0, 1 and 2 are retried and the
            // fourth is rethrown.
            for (int executedCount = 0; ; executedCount++)
            {
                try
                {
                    foreach (SqlCommand command in queuedCommands)
                    {
                        Enlist(command).ExecuteNonQuery();
                    }
                    Transaction.Commit();
                    queuedCommands.Clear();
                    return;
                }
                catch (SqlException ex)
                {
                    // A deadlock victim's transaction is already rolled back by the server.
                    if (Transaction.Connection != null)
                        Transaction.Rollback();
                    if (executedCount >= reExecuteOptions.MaxExecutionTry || !reExecuteOptions.ReExecute(ex))
                        throw;
                    Logger.Trace("Transaction failed (error {0}). Attempt to rexecute {1}/{2}.", ex.Number, executedCount, reExecuteOptions.MaxExecutionTry);
                    // The wait is in milliseconds; the old transaction is then replaced by a fresh
                    // one on the same connection and isolation level.
                    Thread.Sleep(sleepTimeBetweenRetries);
                    Transaction.Dispose();
                    Transaction = Connection.BeginTransaction(isolationLevel);
                }
            }
        }

        private SqlCommand Enlist(SqlCommand command)
        {
            // SqlClient refuses to run a command on a connection with a pending local transaction
            // unless the command carries that transaction.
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
            // No new transaction follows Commit or Rollback, so commands sent afterwards have no
            // live transaction to join.
            Transaction.Commit();
        }

        public void Rollback()
        {
            Transaction.Rollback();
        }

        public void Dispose()
        {
            // Disposing a transaction that was neither committed nor rolled back rolls it back.
            Transaction.Dispose();
        }
    }
}
