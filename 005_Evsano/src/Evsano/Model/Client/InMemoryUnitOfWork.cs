/*
 * Subtracts value from a counter's remaining value, clamping at zero.
 */
namespace Evsano.Model.Client
{
	using System;
	using System.Linq;
	using Evsano.API;
	using Evsano.API.Interfaces;
	using Evsano.Model.ClientDatabase;

	public partial class InMemoryUnitOfWork
	{
		public void DecrementCounter(Counter counter, int value, API.Interfaces.Facades.IAuditLogsFacade auditLogsFacade)
		{
			// Example: remaining 3, value 5 gives Math.Max(-2, 0), so 0.
			counter.RemainingValue = Math.Max(counter.RemainingValue.Value - value, 0);
		}
	}
}
