/*
 * Supplies the fixed names of the tables in an exported project-settings dataset and builds an
 * XPath for each table. Every path is the root segment "/PROJECTSETTINGS/" followed by one table
 * name. The static fields depend on one another, so the order they are declared in matters.
 */
using Evsano.Model;

namespace Torrira.Business.DataProcessing.Adaptor.Access
{
	public class AccessAdaptorSharedInfo
	{
		private static string _slash = "/";
		private static string _dataSet_Export_Name = "PROJECTSETTINGS";

		/// <summary>
		/// Static field initializers run in the order they are written, so _slash and
		/// _dataSet_Export_Name must stay above this line. If this line moved above them,
		/// string.Format would get null values and format them as empty strings, and the prefix
		/// would become "" instead of "/PROJECTSETTINGS/".
		/// </summary>
		private static string _dataSetXPath = string.Format("{0}{1}{2}", _slash, _dataSet_Export_Name, _slash);
		/// <summary>
		/// Each table name below is used twice: its own property returns it on its own, and a
		/// matching XPath property appends it to _dataSetXPath.
		/// </summary>
		private static string _globalQuotas_Table = "GlobalQuotas";
		private static string _quotaSettings_Table = "QuotasSettings"; 
		private static string _quotasStratum_Table = "Stratum";		
		private static string _schedules_Table = "Schedules";
		private static string _cbr_Rules_Table = "Rules";
		private static string _cbr_Rules_Settings_Table = "RulesSettings";
		private static string _cbs_Shifts_Table = "Shifts";
		private static string _calendar_Table = "Calendar";
		private static string _cbt_TimeSlots_Table = "TimeSlots";
		private static string _cbt_FieldOptions_Table = "Options";


		/// <summary>
		/// Returns only the export name, with no slashes. The XPath properties use the slashed
		/// prefix instead.
		/// </summary>
		public static string DataSet_Export_Name
		{
			get { return _dataSet_Export_Name;}
		}
		public static string GlobalQuotas_Table
		{
			get { return _globalQuotas_Table; }
		}
		
		public static string QuotaSettings_Table
		{
			get { return _quotaSettings_Table; }
		}
		public static string QuotasStratum_Table
		{
			get { return _quotasStratum_Table; }
		}
		public static string Schedules_Table
		{
			get { return _schedules_Table; }
		}
		public static string Cbr_Rules_Table
		{
			get { return _cbr_Rules_Table; }
		}
		public static string Cbr_Rules_Settings_Table
		{
			get { return _cbr_Rules_Settings_Table; }
		}
		public static string Cbs_Shifts_Table
		{
			get { return _cbs_Shifts_Table; }
		}
		public static string Calendar_Table
		{
			get { return _calendar_Table; }
		}
		public static string Cbt_TimeSlots_Table
		{
			get { return _cbt_TimeSlots_Table; }
		}
		public static string Cbt_FieldOptions_Table
		{
			get { return _cbt_FieldOptions_Table; }
		}
	
		/// <summary>
		/// The string is built anew on each get. For example, this one returns
		/// "/PROJECTSETTINGS/GlobalQuotas". Every XPath property below follows the same pattern
		/// with its own table.
		/// </summary>
		public static string QtGlobalQtXPathString
		{
			get { return string.Format("{0}{1}", _dataSetXPath, _globalQuotas_Table); }
		}

		public static string QtSettingsXPathString
		{
			get { return string.Format("{0}{1}", _dataSetXPath, _quotaSettings_Table); }
		}
			
        public static string QtStratumXPathString
		{
			get { return string.Format("{0}{1}", _dataSetXPath, _quotasStratum_Table);}
		}

        public static string SchXPathString
		{
			get { return string.Format("{0}{1}", _dataSetXPath, _schedules_Table); }
		}

        public static string Cbr_RulesXPathString
		{
			get { return string.Format("{0}{1}", _dataSetXPath, _cbr_Rules_Table); }
		}
        
        public static string Cbr_Rules_SettingsXPathString
		{
			get { return string.Format("{0}{1}", _dataSetXPath, _cbr_Rules_Settings_Table); }
		}

        public static string Cbs_ShiftsXPathString
		{
			get { return string.Format("{0}{1}", _dataSetXPath, _cbs_Shifts_Table); }
		}

        public static string CalendarXPathString
		{
			get { return string.Format("{0}{1}", _dataSetXPath, _calendar_Table); }
		}

        public static string Cbt_TimeSlotsXPathString
		{
			get { return string.Format("{0}{1}", _dataSetXPath, _cbt_TimeSlots_Table); }
		}

        public static string Cbt_FieldOptionsXPathString
		{
			get { return string.Format("{0}{1}", _dataSetXPath, _cbt_FieldOptions_Table); }
		}
    }
}
