/*
 * An optional integer response value with a last activity date.
 */
using System;

namespace Evsano.API.DTO.NpsAnalytics
{
	public class NPSTrendDateWiseData
	{
		public int? ResponseContent { get; set; }

		public DateTime LastActivityDate { get; set; }
	}
}
