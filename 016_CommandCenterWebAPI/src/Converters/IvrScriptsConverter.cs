/*
 * Wraps each IVR script file name from a query result in an IvrScripts object, returning an empty
 * list instead of failing when the result holds no file list.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommandCenter.API.Definition.System;
using Torrira.Business.Pronto.ProntoIVRScriptFiles;

namespace CommandCenter.WebAPI.Converters
{
    public class IvrScriptsConverter : DataTableConverter
    {
        public static IEnumerable<IvrScripts> Convert(IVRFilesQuery.QueryResult result)
        {
            return result.Files != null
            ? result.Files.Select(file => new IvrScripts() { FileName = file }).ToList()
            : new List<IvrScripts>();
        }
    }
}
