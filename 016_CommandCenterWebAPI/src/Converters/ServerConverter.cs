/*
 * Maps server rows to Server objects, taking Name and ID and using the last two characters of the
 * name as SrvNo.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommandCenter.API.Definition.System;

namespace CommandCenter.WebAPI.Converters
{
    public class ServerConverter : DataTableConverter
    {
        public static IEnumerable<Server> Convert(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>()
            .Select(dr => new { dr, name = dr.SafeRead<string>("Name") })
            .Select(a => new Server
            {
                Name = a.name,
                Id = (int)a.dr.SafeRead<uint>("ID"),
                SrvNo = a.name.Substring(a.name.Length - 2, 2)
            })
            .ToList();
        }
    }
}
