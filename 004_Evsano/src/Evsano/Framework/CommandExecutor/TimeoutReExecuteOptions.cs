using System.Data.SqlClient;

namespace Evsano.Framework.CommandExecutor
{
	/// <summary>
	/// Retries what the inner options retry, and timeouts as well, as often as the inner options allow.
	/// </summary>
	public class TimeoutReExecuteOptions : IReExecuteOptions
	{
		private readonly IReExecuteOptions innerOptions;

		public TimeoutReExecuteOptions(IReExecuteOptions innerOptions)
		{
			this.innerOptions = innerOptions;
		}

		public int MaxExecutionTry
		{
			get { return innerOptions.MaxExecutionTry; }
		}

		public bool ReExecute(SqlException ex)
		{
			return ex.Number == SqlCommandExecutor.TimeoutErrorNumber || innerOptions.ReExecute(ex);
		}
	}
}
