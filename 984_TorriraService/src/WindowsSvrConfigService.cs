/*
 * Looks for the configuration file beside the entry assembly, or beside the executing assembly
 * when there is no entry assembly.
 */
using System;
using System.IO;
using System.Reflection;
using Torrira.Common.Logging;

namespace Torrira.Service
{
    public class WindowsSvrConfigService : DefaultConfigService
    {
        protected override string GetFilePath(string file)
        {
            string filepath = string.Empty;
            try
            {
                if( Assembly.GetEntryAssembly() == null )
                {
                    filepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace("file:\\", "");
                }
                else
                {
                    filepath = Path.GetDirectoryName(Assembly.GetEntryAssembly().GetName().CodeBase).Replace("file:\\", "");
                }

                filepath = filepath + "\\" + file;
            }
            catch (Exception Ex)
            {
                // The exception is logged and swallowed, and an empty path is returned if the
                // folder lookup failed.
                VxLogger.Instance.LogError("WindowsSvrConfigService failed to Get File Path for :" + file, Ex);
            }

            return filepath;
        }
    }
}
