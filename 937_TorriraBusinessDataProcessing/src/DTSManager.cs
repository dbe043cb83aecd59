/*
 * Static helpers for the data-processing layer: they hold the library version, build an import
 * preview and map time zone identifiers between the CC3ID and CC4ID columns of an embedded CSV
 * table. Both time zone converters load that table on first use into one shared static field and
 * reuse it on later calls. Each converter catches any exception, logs it and returns a fixed
 * fallback instead of throwing.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Torrira.Diagnostic;
using Torrira.Util;
using Torrira.Business;
using Torrira.Business.DataProcessing.Importation;
using Torrira.Business.DataProcessing.Adaptor;


namespace Torrira.Business.DataProcessing
{
	#region DTSManager class
	public class DTSManager
	{
        private const string DEFAULT_CC3TIMEZONE = "27";

        /// <summary>
        /// Only ever read in the shown code, so ApplicationName returns an empty string.
        /// </summary>
        static string applicationName = "";
		static string applicationVersion = "";	
		

		private static System.Data.DataTable timZoneTable = null;


		private DTSManager()
		{}

		/// <summary>
		/// Sets only the version; the name is left as it is.
		/// </summary>
		public static void Initialize(string applicationVersion)
		{			
			DTSManager.applicationVersion = applicationVersion;			
		}

        public static string ApplicationName
		{
            get{return applicationName;}
		}
        /// <summary>
        /// returns the version of the programm lib.
        /// </summary>
        public static string ApplicationVersion
		{
            get{return applicationVersion;}
		}

		/// <summary>
		/// Picks the import task by config.DataFormat and runs its preview, passing a new importer
		/// built from zero, an empty string and the user's time zone.
		/// </summary>
		public static System.Data.DataSet GetImportationPreview( int clientId , int projectId , DTSBaseImportTaskConfiguration config)
		{
            
            return DTSTaskFactory.CreateImportTask(config.DataFormat).ExecutePreview(clientId, projectId,new InterviewerRespondentImporter(0, "", config.UserTimeZone), config);
		}
		
        /// <summary>
        /// Returns the matching CC4ID for a numeric CC3 id, or the input unchanged when it is not
        /// an integer or has no match; for example, "abc" comes back as "abc". The result is "UTC"
        /// only when an exception is thrown.
        /// </summary>
        public static string ConvertCC3TimeZone(string cc3TimeZone)
		{
			try
			{
                int cc3Id = 0;
                if (int.TryParse(cc3TimeZone, out cc3Id))
                {
                    if (timZoneTable == null)
                    {
                        LoadTimeZone();
                    }

                    // The filter is built from the parsed integer, so it contains only digits.
                    DataRow[] dr = timZoneTable.Select("CC3ID='"+cc3Id.ToString()+"'");
                    if (dr.Length > 0) return (string)dr[0]["CC4ID"];
                }
				return cc3TimeZone;
			}
			catch (System.Exception e)
			{
				Logger.Error(e);
			}
			return "UTC";
		}

        /// <summary>
        /// Maps a CC4ID back to its CC3ID, returning DEFAULT_CC3TIMEZONE both when nothing matches
        /// and when an error is logged.
        /// </summary>
        internal static string ConvertToCC3TimeZone(string cc4TimeZoneName)
        {
            try
            {
                if (timZoneTable == null)
                {
                    LoadTimeZone();
                }

                // Null becomes an empty string, and single quotes are doubled so that a name such
                // as O'X cannot end the quoted DataTable.Select literal early.
                DataRow[] dr = timZoneTable.Select("CC4ID='" + (cc4TimeZoneName ?? string.Empty).Replace("'", "''") + "'");
                if (dr.Length > 0) return dr[0]["CC3ID"].ToString();
                return DEFAULT_CC3TIMEZONE;
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
            return DEFAULT_CC3TIMEZONE;
        }


		/// <summary>
		/// Reads the embedded CSV, which must carry CC3ID and CC4ID headers and is read with no
		/// column validators, into the shared table.
		/// </summary>
		private static void LoadTimeZone()
		{
			string fileName = "Torrira.Business.DataProcessing.Resources.TimeZoneConvertion.csv";
			string[] mandatoryHeaders =new string[] {"CC3ID", "CC4ID"};
			System.Reflection.Assembly assembly=System.Reflection.Assembly.GetExecutingAssembly();
			Torrira.Util.CsvReader csvReader=new Torrira.Util.CsvReader(assembly.GetManifestResourceStream(fileName), ',', mandatoryHeaders, new System.Collections.Generic.Dictionary<string,Torrira.Util.CsvColumnValidator>());
			timZoneTable = csvReader.GetData(false);
		}
		
	}
	#endregion
}
