/*
 * Runs a SqlCommand's non-query, reader or scalar call. When the call fails with the deadlock or
 * test error number and retries are allowed, it logs a trace, sleeps and runs the same call again.
 * Each public method binds the matching SqlCommand method as a delegate, so a retry reruns the
 * same command object. The attempt count is passed as an argument between the private Execute and
 * ReExecute, which call each other recursively.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using Torrira.Diagnostic;

namespace Evsano.Framework.CommandExecutor
{
	public class SqlCommandExecutor : ISqlCommandExecutor
	{
		public const int TimeoutErrorNumber = -2; //from Client Net Provider helper
		public const int DeadlockErrorNumber = 1205;
		public const int TestErrorNumber = 14503; //This error code allows us to test the Execute function

		public const int DefaultSleepTime = 100;
		public const int MaxExecutionTry = 3;

		/// <summary>
		/// Delay in milliseconds before each retry. It is also passed to transactional executors
		/// created by InitializeTransactionalExecution.
		/// </summary>
		private int sleepTimeBetweenRetries = DefaultSleepTime;

		public SqlCommandExecutor()
		{
			
		}

		public SqlCommandExecutor(int sleepTimeBetweenRetries)
		{
			this.sleepTimeBetweenRetries = sleepTimeBetweenRetries;
		}

		public int ExecuteNonQuery(SqlCommand command)
		{
			return ExecuteNonQuery(command, true);
		}

		public int ExecuteNonQuery(SqlCommand command, bool reExecute = true)
		{
			return Execute(command, command.ExecuteNonQuery, reExecute);
		}
		
		public SqlDataReader ExecuteReader(SqlCommand command)
		{
			return ExecuteReader(command, true);
		}

		public SqlDataReader ExecuteReader(SqlCommand command, bool reExecute = true)
		{
			return Execute(command, command.ExecuteReader, reExecute);
		}

		public object ExecuteScalar(SqlCommand command)
		{
			return ExecuteScalar(command, true);
		}

		public object ExecuteScalar(SqlCommand command, bool reExecute = true)
		{
			return Execute(command, command.ExecuteScalar, reExecute);
		}

		public T Execute<T>(SqlCommand command, Func<T> ExecutingFunction, bool reExecute)
		{
			return Execute(command, ExecutingFunction, reExecute, 0);
		}

		private T Execute<T>(SqlCommand command, Func<T> ExecutingFunction, bool reExecute, int executedCount)
		{
			try
			{
				return ExecutingFunction();
			}
			catch (SqlException ex)
			{
				// Counts run from 0 to 3. Failures at counts 0, 1 and 2 are retried, but a failure
				// at count 3 fails the 3 < 3 test and is rethrown, so the call runs at most four
				// times.
				if (reExecute && executedCount < MaxExecutionTry)
				{
					int executionCode = ex.Number;
					if (executionCode == DeadlockErrorNumber || executionCode == TestErrorNumber)
					{
						return ReExecute(command, ExecutingFunction, executedCount);
					}
				}

				// Rethrowing with a bare throw keeps the original stack trace.
				throw;
			}
		}

		private T ReExecute<T>(SqlCommand command, Func<T> ExecutingFunction, int lastExecutionCount)
		{
			Logger.Trace("Request execution was deadlocked. Attempt to rexecute {0}/{1}. Command text : {2}.", lastExecutionCount, MaxExecutionTry, command.CommandText);
			Thread.Sleep(sleepTimeBetweenRetries);
			return Execute(command, ExecutingFunction, true, ++lastExecutionCount);
		}

		public SqlTransactionalExecutor InitializeTransactionalExecution(SqlConnection connection, System.Data.IsolationLevel isolationLevel)
		{
			return new SqlTransactionalExecutor(connection, isolationLevel, sleepTimeBetweenRetries);
		}
	}
}
