/*
 * Ends request logging for an item. If the item passed in is null, it first starts one through the
 * subclass's RequestStart.
 */
using System.Security.Claims;
using System.Web;
using Evsano.API.Interfaces.Diagnostics;
using Torrira.Diagnostic;

namespace Evsano.Framework.Diagnostic
{
	public abstract class BaseRequestLogger : IRequestLogger
	{
		public abstract ILoggerQueueItem RequestStart();

		public void RequestEnd(ILoggerQueueItem loggerItem)
		{
			loggerItem = loggerItem ?? RequestStart();

			Logger.RequestEnd(loggerItem);
		}
	}
}
