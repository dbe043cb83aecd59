/*
 * Page that inherits ReportingBasePage and adds no load-time logic.
 */
using System;

namespace Torrira.Reporting
{
	public class _About : ReportingBasePage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
		}

	}
}
