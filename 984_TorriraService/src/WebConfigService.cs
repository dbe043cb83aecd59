/*
 * Looks for the configuration file in the application domain's base directory.
 */
using System;

namespace Torrira.Service
{
	public class WebConfigService : DefaultConfigService
	{
		protected override string GetFilePath(string file)
		{
			return AppDomain.CurrentDomain.BaseDirectory + file;
		}
	}
}
