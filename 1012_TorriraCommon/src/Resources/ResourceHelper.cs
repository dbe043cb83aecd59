using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Torrira.Common.Resources
{
    /// <summary>
    /// Reads a string of a resource file embedded in an assembly: the file "Sql" of the assembly
    /// Torrira.DTS.Adaptor.InterviewerSQL is its resource Torrira.DTS.Adaptor.InterviewerSQL.Sql.
    /// </summary>
    public class ResourceHelper
    {
        /// <summary>
        /// The string, in the culture of the current thread, or null when the file holds no such string.
        /// </summary>
        public string GetResourceString(Assembly _assembly, string _resourceFile, string _resourceId)
        {
            ResourceManager manager = new ResourceManager(_assembly.GetName().Name + "." + _resourceFile, _assembly);
            return manager.GetString(_resourceId, CultureInfo.CurrentUICulture);
        }
    }
}
