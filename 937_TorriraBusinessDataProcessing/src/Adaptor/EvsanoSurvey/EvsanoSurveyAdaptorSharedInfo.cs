/*
 * Holds the fixed element and table names of the EvsanoSurvey project settings export, and the
 * XPath strings that ImportTask uses to pick those elements out of a structure file. Every XPath
 * property joins "/PROJECTSETTINGS/" with one table name, so QtGlobalQtXPathString yields
 * "/PROJECTSETTINGS/GlobalQuotas" and selects every GlobalQuotas element directly under a
 * PROJECTSETTINGS root. The same names serve as XML element names and as DataSet table names,
 * which is why ImportTask can pass one of them to both the quota fill methods and the XPath
 * lookups.
 */
using System.Data.SqlClient;
using Torrira.Resources;
using Torrira.SAT.BLL.DataServices;

namespace Torrira.Business.DataProcessing.Adaptor.EvsanoSurvey {
    public class EvsanoSurveyAdaptorSharedInfo{
        private static string _slash = "/";
        private static string _dataSet_Export_Name = "PROJECTSETTINGS";

        /// <summary>
        /// Static fields are initialized in textual order, so this line must stay below _slash and
        /// _dataSet_Export_Name; moved above them it would format two nulls and produce "//".
        /// </summary>
        private static string _dataSetXPath = string.Format("{0}{1}{2}", _slash, _dataSet_Export_Name, _slash);

        public static string DataSet_Export_Name { get { return _dataSet_Export_Name; } }


        private static string _globalQuotas_Table = @"GlobalQuotas";
        private static string _quotaSettings_Table = @"QuotasSettings";
        private static string _quotasStratum_Table = @"Stratum";

        private static string _schedules_Table = "Schedules";
        private static string _cbr_Rules_Table = "Rules";
        private static string _cbr_ExtentedRules_Table = "ExtendedRules";
        private static string _cbr_Rules_Settings_Table = "RulesSettings";
        private static string _cbs_Shifts_Table = "Shifts";
        private static string _calendar_Table = "Calendar";
        private static string _cbt_TimeSlots_Table = "TimeSlots";
        private static string _cbt_FieldOptions_Table = "Options";


        public static string GlobalQuotas_Table { get { return _globalQuotas_Table; } }
        public static string QuotaSettings_Table { get { return _quotaSettings_Table; } }
        public static string QuotasStratum_Table { get { return _quotasStratum_Table; } }

        public static string Schedules_Table { get { return _schedules_Table; } }
        public static string Cbr_Rules_Table { get { return _cbr_Rules_Table; } }
        public static string Cbr_ExtendedRules_Table { get { return _cbr_ExtentedRules_Table; } }
        public static string Cbr_Rules_Settings_Table { get { return _cbr_Rules_Settings_Table; } }
        public static string Cbs_Shifts_Table { get { return _cbs_Shifts_Table; } }
        public static string Calendar_Table { get { return _calendar_Table; } }
        public static string Cbt_TimeSlots_Table { get { return _cbt_TimeSlots_Table; } }
        public static string Cbt_FieldOptions_Table { get { return _cbt_FieldOptions_Table; } }

        /// <summary>
        /// Built again on each call from the static fields; each XPath getter has the same shape,
        /// root path plus table name.
        /// </summary>
        public static string QtGlobalQtXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _globalQuotas_Table); } }
        public static string QtSettingsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _quotaSettings_Table); } }
        public static string QtStratumXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _quotasStratum_Table); } }

        public static string SchXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _schedules_Table); } }
        public static string Cbr_RulesXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbr_Rules_Table); } }
        public static string Cbr_ExtendedRulesXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbr_ExtentedRules_Table); } }
        public static string Cbr_Rules_SettingsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbr_Rules_Settings_Table); } }
        public static string Cbs_ShiftsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbs_Shifts_Table); } }
        public static string CalendarXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _calendar_Table); } }
        public static string Cbt_TimeSlotsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbt_TimeSlots_Table); } }
        public static string Cbt_FieldOptionsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbt_FieldOptions_Table); } }


    }
}
