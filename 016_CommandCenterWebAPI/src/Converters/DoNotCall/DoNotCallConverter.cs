/*
 * Turns the rows of the first table in a DataSet, or a single DataRow, into DoNotCall objects by
 * reading the Phone, CreatedOn and RegistrationDate columns. Both dates become strings through
 * DateTime.ToString, so their format follows the current culture. The reverse direction hands the
 * object to the base DataTableConverter.ConvertToDataRow.
 */
using CommandCenter.API.Definition.Settings;
using CommandCenter.WebAPI.Converters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters.DoNotCall
{
   public class DoNotCallConverter: DataTableConverter
    {

        public static IEnumerable<CommandCenter.API.Definition.Settings.DoNotCall> Convert(System.Data.DataSet ds)
        {
            // Only Tables[0] is read, and each row is mapped only as the result is enumerated; a
            // null CreatedOn or RegistrationDate throws then, because Field<DateTime> cannot hold
            // null.
            return from System.Data.DataRow row in
                       ds.Tables[0].Rows
                   select new CommandCenter.API.Definition.Settings.DoNotCall
                   {
                       Phone = row.Field<string>("Phone"),
                       CreatedOn = row.Field<DateTime>("CreatedOn").ToString(),
                       RegistrationDate = row.Field<DateTime>("RegistrationDate").ToString()

                   };
        }

        /// <summary>
        /// Same column mapping as the set overload, applied right away to one row.
        /// </summary>
        public static CommandCenter.API.Definition.Settings.DoNotCall Convert(System.Data.DataRow row)
        {
            return new CommandCenter.API.Definition.Settings.DoNotCall
            {
                Phone = row.Field<string>("Phone"),
                CreatedOn = row.Field<DateTime>("CreatedOn").ToString(),
                RegistrationDate = row.Field<DateTime>("RegistrationDate").ToString()
            };
        }

        public static System.Data.DataRow Convert(CommandCenter.API.Definition.Settings.DoNotCall row)
        {
            return DataTableConverter.ConvertToDataRow(row, false);
        }

    }
}
