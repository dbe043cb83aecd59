/*
 * Looks up localized message strings in resources embedded in the running assembly. One
 * ResourceManager is cached per resource file name in a static SortedList, so later lookups reuse
 * it. Public callers go through GetStringFromResources, which reads the "Messages" resources under
 * the current thread's UI culture and fills placeholders with string.Format when arguments are
 * given.
 */
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
#nullable disable

namespace DirectoryServer;

public class ResourceHelper
{
    private static readonly SortedList rmlist = [];

    private static ResourceManager GetResourceManager(string resourceFile)
    {
        // A missing key makes the SortedList indexer yield null, so the pattern fails and a new
        // manager is built and cached under that name.
        if (rmlist[resourceFile] is not ResourceManager rm)
        {
            Assembly resourceAssembly = Assembly.GetExecutingAssembly();
            rm = new ResourceManager("DirectoryServer." + resourceFile, resourceAssembly);
            rmlist.Add(resourceFile, rm);
        }
        return rm;
    }

    private static string GetResourceString(string resourceFile, CultureInfo culture, string resourceId)
    {
        
        ResourceManager rm = GetResourceManager(resourceFile);
        return rm.GetString(resourceId, culture);
    }

    public static string GetStringFromResources(string id)
    {
        return GetStringFromResources(id, null);
    }

    public static string GetStringFromResources(string id, object[] args)
    {
        string strRet = GetResourceString("Messages", Thread.CurrentThread.CurrentUICulture, id);

        if (args == null || args.Length == 0)
        {
            return strRet;
        }
        else
        {
            return string.Format(strRet, args);
        }
    }
}
