/*
 * Holds, in static members, the table names and matching XPath expressions used to find
 * project-settings tables in an XML export. Each table name sits in a private static field with a
 * read-only static property. Each XPath property joins the shared prefix "/PROJECTSETTINGS/" with
 * one table name on every call, for example "/PROJECTSETTINGS/Schedules". No member depends on an
 * instance, so callers reach everything through the class name.
 */
using Torrira.DTS.Adaptor.XML;

namespace Torrira.DTS.Adaptor.CommandCenter
{
    public class CommandCenterAdaptorSharedInfo
    {
        #region Private Attributes
        /// <summary>
        /// Declaration order matters here because static field initializers run in textual order,
        /// so _slash and _dataSet_Export_Name must stay above _dataSetXPath. If either were moved
        /// below it, it would still be null when the prefix is built, and string.Format renders
        /// null as empty text. For example, a null _slash would silently give "PROJECTSETTINGS"
        /// with no slashes.
        /// </summary>
        static string _slash = "/";

        static string _dataSet_Export_Name = "PROJECTSETTINGS";
        /// <summary>
        /// Built once at type initialization as "/" + "PROJECTSETTINGS" + "/" =
        /// "/PROJECTSETTINGS/". The trailing slash lets each XPath property append a table name
        /// directly.
        /// </summary>
        static string _dataSetXPath = string.Format("{0}{1}{2}", _slash, _dataSet_Export_Name, _slash);
        static string _globalQuotas_Table = "GlobalQuotas";

        /// <summary>
        /// Table names are used verbatim as element names, so their spelling and case must match
        /// the export. For instance, the quota settings table is "QuotasSettings", not
        /// "QuotaSettings".
        /// </summary>
        static string _quotaSettings_Table = "QuotasSettings";
        static string _quotasStratum_Table = "Stratum";
        static string _role_Table = "Role";
        static string _roleAssignment_Table = "RoleAssignment";
        static string _schedules_Table = "Schedules";



        /// <summary>
        /// These rule, shift and time-slot tables are exposed through Cbr_, Cbs_ and Cbt_ prefixed
        /// properties. The "Options" table is the one behind Cbt_FieldOptions_Table.
        /// </summary>
        static string _cbr_Rules_Table = "Rules";
        static string _cbr_ExtentedRules_Table = "ExtendedRules";

        static string _cbr_Rules_Settings_Table = "RulesSettings";

        static string _cbs_Shifts_Table = "Shifts";

        static string _calendar_Table = "Calendar";

        static string _timeSlotSettings_Table = "TimeSlotSettings";

        static string _cbt_TimeSlots_Table = "TimeSlots";

        static string _cbt_TimeSlotCounter_Table = "TimeSlotCounter";

        static string _cbt_TimeSlotHit_Table = "TimeSlotHit";

        static string _cbt_FieldOptions_Table = "Options";

        static string _cbt_ImportedFields_Table = "ImportedFields";

        static string _cbt_tblPages_Table = "tblPages";

        #endregion

        #region Properties
        /// <summary>
        /// Plain getters over the fields above, returning the bare table name without the XPath
        /// prefix.
        /// </summary>
        public static string DataSet_Export_Name { get { return _dataSet_Export_Name; } }
        public static string GlobalQuotas_Table { get { return _globalQuotas_Table; } }
        public static string QuotaSettings_Table { get { return _quotaSettings_Table; } }
        public static string QuotasStratum_Table { get { return _quotasStratum_Table; } }
        public static string Role_Table { get { return _role_Table; } }
        public static string RoleAssignment_Table { get { return _roleAssignment_Table; } }
        public static string Schedules_Table { get { return _schedules_Table; } }

        public static string Cbr_Rules_Table { get { return _cbr_Rules_Table; } }
        public static string Cbr_ExtendedRules_Table { get { return _cbr_ExtentedRules_Table; } }
        public static string Cbr_Rules_Settings_Table { get { return _cbr_Rules_Settings_Table; } }

        public static string Cbs_Shifts_Table { get { return _cbs_Shifts_Table; } }

        public static string Calendar_Table { get { return _calendar_Table; } }

        public static string Cbt_TimeSlotSettings_Table { get { return _timeSlotSettings_Table; } }

        public static string Cbt_TimeSlots_Table { get { return _cbt_TimeSlots_Table; } }

        public static string Cbt_TimeSlotCounter_Table { get { return _cbt_TimeSlotCounter_Table; } }

        public static string Cbt_TimeSlotHit_Table { get { return _cbt_TimeSlotHit_Table; } }

        public static string Cbt_FieldOptions_Table { get { return _cbt_FieldOptions_Table; } }

        public static string Cbt_ImportedFields_Table { get { return _cbt_ImportedFields_Table; } }
        public static string Cbt_TblPages_Table { get { return _cbt_tblPages_Table; } }

        /// <summary>
        /// Each XPath property formats the prefix and one table name anew on every read. This one
        /// returns "/PROJECTSETTINGS/GlobalQuotas", the path of that table's elements directly
        /// under the PROJECTSETTINGS root.
        /// </summary>
        public static string QtGlobalQtXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _globalQuotas_Table); ; } }

        public static string QtSettingsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _quotaSettings_Table); ; } }

        public static string QtStratumXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _quotasStratum_Table); ; } }

        public static string RoleXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _role_Table); ; } }
        public static string RoleAssignmentXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _roleAssignment_Table); ; } }

        public static string SchXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _schedules_Table); ; } }

        public static string Cbr_RulesXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbr_Rules_Table); ; } }
        public static string Cbr_ExtendedRulesXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbr_ExtentedRules_Table); ; } }
        public static string Cbr_Rules_SettingsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbr_Rules_Settings_Table);; } }


        public static string Cbs_ShiftsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbs_Shifts_Table); ; } }

        public static string CalendarXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _calendar_Table); ; } }

        /// <summary>
        /// Built from the same _timeSlotSettings_Table field as Cbt_TimeSlotSettings_Table, giving
        /// "/PROJECTSETTINGS/TimeSlotSettings".
        /// </summary>
        public static string TSSettingsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _timeSlotSettings_Table); ; } }

        public static string Cbt_TimeSlotsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbt_TimeSlots_Table); ; } }

        public static string Cbt_TimeSlotsCounterXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbt_TimeSlotCounter_Table); ; } }

        public static string Cbt_FieldOptionsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbt_FieldOptions_Table); ; } }

        public static string Cbt_ImportedFieldsXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbt_ImportedFields_Table); ; } }
        public static string Cbt_TblPagesXPathString { get { return string.Format("{0}{1}", _dataSetXPath, _cbt_tblPages_Table); ; } }


        #endregion

        #region Constructor
        /// <summary>
        /// Has no body, and every member is static, so an instance carries no state.
        /// </summary>
        public CommandCenterAdaptorSharedInfo()
        {
          
        }
        #endregion
    }
}
