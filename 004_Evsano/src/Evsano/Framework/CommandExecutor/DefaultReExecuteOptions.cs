/*
 * Provides one shared retry policy, reachable only through Instance, that asks for a retry when a
 * SqlException's Number is the executor's deadlock or test error number, allowing
 * SqlCommandExecutor.MaxExecutionTry attempts.
 */
using System.Data.SqlClient;

namespace Evsano.Framework.CommandExecutor
{
	public class DefaultReExecuteOptions : IReExecuteOptions
	{
		public int MaxExecutionTry
		{
			get;
		} = SqlCommandExecutor.MaxExecutionTry;

		private DefaultReExecuteOptions()
		{
		}

		public bool ReExecute(SqlException ex)
		{
			int executionCode = ex.Number;
			if (executionCode == SqlCommandExecutor.DeadlockErrorNumber || executionCode == SqlCommandExecutor.TestErrorNumber)
			{
				return true;
			}
			return false;
		}

		public static DefaultReExecuteOptions Instance { get; } = new DefaultReExecuteOptions();
	}
}
