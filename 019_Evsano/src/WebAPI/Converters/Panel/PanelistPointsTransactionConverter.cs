/*
 * Maps points transaction records from the panel layer onto the web API model field by field; the
 * sequence overload applies the single-item mapping to each element.
 */
using Evsano.API.Panel;
using Evsano.API.WebAPI.Definition.Panel.Panelist;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.WebAPI.Converters.Panel
{
	public class PanelistPointsTransactionConverter
	{
		public static PanelistPointsTransaction Convert(PanelistPointsTransactionDTO transaction)
		{
			return new PanelistPointsTransaction
			{
				Id = transaction.Id,
				PanelistId = transaction.PanelistId,
				Username = transaction.Username,
				Date = transaction.Date,
				Message = transaction.Message,
				Operation = transaction.Operation,
				Points = transaction.Points,
				Source = transaction.Source,
				SourceId = transaction.SourceId
			};
		}

		public static IEnumerable<PanelistPointsTransaction> Convert(IEnumerable<PanelistPointsTransactionDTO> transactions)
		{
			// Select is deferred, so each DTO is converted only when the returned sequence is
			// enumerated, and again on every further enumeration.
			return transactions.Select(transaction => Convert(transaction));
		}
	}
}
