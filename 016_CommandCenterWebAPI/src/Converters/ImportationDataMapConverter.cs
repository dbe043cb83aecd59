/*
 * Converts field-mapping entries between the API ImportationDataMap, its DTO, the DTS adaptor type
 * and a grid DataTable whose column names are the constants below. GetImportationDataMapTable
 * builds rows for that table from mappings on a schema made by CreateEmptyFieldMappingDataTable.
 * Convert(DataTable) reads such a table back into mappings. The other Convert and ForXml methods
 * copy entries between object types field by field and are called one item at a time by
 * ImportTaskConfigurationConverter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommandCenter.API.Definition.Importation;
using Torrira.DTS.Adaptor;
using Evsano.API.Projects.DTO;

namespace CommandCenter.WebAPI.Converters
{
    /// <summary>
    /// Stateless static helpers; the overload named Convert is chosen by argument type, so changing
    /// a parameter type can silently redirect callers to another overload.
    /// </summary>
    public class ImportationDataMapConverter
    {
        #region control

        /*
         *  PROCESS DIRECTION : 
         *   (1)--> Grid Data is stored in DataTable
         *   (2)--> DataTable is converted to DataMap used by DTS
         *
         * 
         */

        /*
         * PROCESS DIRECTION P1-P1 :EXPORT CASE
         *                                     
         * 
         * View Level      :        Grid Control  =>  DataTable  =>  DataTable   P2          =>   P3
         *                                           (Control)        (converted)
         * 
         * Framework Level :                                                           DataMap  <=   DataMap
         * 
        */

        /*
         * PROCESS DIRECTION P2-P2 :IMPORT CASE
         *                                     
         * 
         * View Level      :        P1   <=   Grid Control   <=  DataTable   <=  DataTable   
         * 
         * Framework Level :                  P3        <=     DataMap       <=   DataMap
        */

        #region Field Name

        private const string Isrowselected = "Selected";
        /// <summary>
        /// These constants are the grid table's column names. The same strings are used both to
        /// build the schema and to read or write rows, so renaming one changes both sides together.
        /// </summary>
        private const string Rownumber = "RowNumber";
        private const string Ifquestion = "IFQuestion";
        private const string Iffieldname = "IFFieldName";
        private const string Ifrecord = "IFRecord";
        private const string Ifposition = "IFPosition";
        private const string Ifwidth = "IFWidth";
        private const string Iftype = "IFType";
        private const string Skipifpresent = "IFSkipPst";
        private const string Skipifabsent = "IFSkipAbst";
        private const string Iffieldisquestion = "IFFieldIsQuest";
        /// <summary>
        /// The table stores projectId, modified and modifiedBy alongside the mapping. They are
        /// filled when rows are built and are not read back by Convert(DataTable).
        /// </summary>
        private const string ProjectId = "projectId";
        private const string Modified = "modified";
        private const string ModifiedBy = "modifiedBy";
        private const string Ifnumber = "IFNumber";
        #endregion

        #endregion

        #region P1

        /// <summary>
        /// Converts ImportationDataMap to DTSImportationDataMap
        /// </summary>
        /// <param name="importationDataMap"></param>
        /// <returns></returns>
        public static DTSImportationDataMap Convert(
            API.Definition.Importation.ImportationDataMap importationDataMap)
        {
            // Copies the eight mapping fields the DTS type receives; IsQuestion and
            // IsSystemInformation are not passed along.
            return new DTSImportationDataMap
            {
                ImportAsCode = importationDataMap.ImportAsCode,
                InterviewerFieldName = importationDataMap.InterviewerFieldName,
                InterviewSkipIfAbsent = importationDataMap.InterviewSkipIfAbsent,
                InterviewSkipIfPresent = importationDataMap.InterviewSkipIfPresent,
                SourceColumn = importationDataMap.SourceColumn,
                SourceFieldName = importationDataMap.SourceFieldName,
                SourceLength = importationDataMap.SourceLength,
                SourceRecordNo = importationDataMap.SourceRecordNo
            };
        }

        /// <summary>
        /// Create an Empty Data
        /// </summary>
        /// <returns></returns>
        private static DataTable CreateEmptyFieldMappingDataTable()
        {
            // The Selected column is added through the collection initializer so it comes first.
            // The remaining columns follow in the order the grid expects.
            var importFieldMappingDataTable = new DataTable
            {
                Columns =
                {
                    {Isrowselected, typeof(bool)}
                }
            };

            var rownumber = importFieldMappingDataTable.Columns.Add(Rownumber, typeof(int));
            importFieldMappingDataTable.Columns.Add(Ifquestion, typeof(string));
            importFieldMappingDataTable.Columns.Add(Iffieldname, typeof(string));
            importFieldMappingDataTable.Columns.Add(Ifrecord, typeof(int));
            importFieldMappingDataTable.Columns.Add(Ifposition, typeof(int));
            importFieldMappingDataTable.Columns.Add(Ifwidth, typeof(int));
            importFieldMappingDataTable.Columns.Add(Iftype, typeof(int));
            importFieldMappingDataTable.Columns.Add(Skipifpresent, typeof(byte));
            importFieldMappingDataTable.Columns.Add(Skipifabsent, typeof(byte));
            importFieldMappingDataTable.Columns.Add(Iffieldisquestion, typeof(byte));
            importFieldMappingDataTable.Columns.Add(ProjectId, typeof(int));
            importFieldMappingDataTable.Columns.Add(Modified, typeof(DateTime));
            importFieldMappingDataTable.Columns.Add(ModifiedBy, typeof(int));


            //PRIMARY KEY IS ROWNUMBER
            importFieldMappingDataTable.PrimaryKey = new[] { rownumber };

            return importFieldMappingDataTable;
        }

        public static IEnumerable<API.Definition.Importation.ImportationDataMap> Convert(DataTable dt)
        {
            // Select is deferred, so rows are read only when the result is enumerated, and changes
            // to the table before then are seen. Field<T> fails on a DBNull cell for a
            // non-nullable T. IsSystemInformation is true only when IFQuestion begins with '$', as
            // in "$Phone"; a null IFQuestion throws at that point.
            return dt.Rows.Cast<DataRow>().Select(dataRow => new API.Definition.Importation.ImportationDataMap
            {
                InterviewerFieldName = dataRow.Field<string>(Ifquestion),
                SourceFieldName = dataRow.Field<string>(Ifquestion),
                InterviewSkipIfAbsent = dataRow.Field<bool>(Skipifabsent),
                InterviewSkipIfPresent = dataRow.Field<bool>(Skipifpresent),
                IsQuestion = dataRow.Field<bool>(Iffieldisquestion),
                SourceColumn = dataRow.Field<int>(Ifposition),
                SourceLength = dataRow.Field<int>(Ifwidth),
                ImportAsCode = dataRow.Field<int>(Iftype) != 0,
                IsSystemInformation = dataRow.Field<string>(Ifquestion).IndexOf('$') == 0
            });
        }

        /// <summary>
        /// Converts grid data maps to P2 level converted table
        /// </summary>
        /// <returns></returns>
        public static DataTable GetImportationDataMapTable(IEnumerable<API.Definition.Importation.ImportationDataMap> importationDataMaps,int projectId,int userId)
        {
            // Copy duplicates the empty schema, including the key, into a separate table that is
            // returned to the caller.
            var dataTable = CreateEmptyFieldMappingDataTable().Copy();
            int i = 0;
            foreach (var dataMap in importationDataMaps)
            {
                var datarow = dataTable.NewRow();

                // Row numbers start at 0 and rise by one per mapping, which keeps the primary key
                // unique; the third mapping gets RowNumber 2.
                datarow[Rownumber] = i;
                i++;

                datarow[Ifquestion] = dataMap.InterviewerFieldName;
                datarow[Iffieldname] = dataMap.SourceFieldName;
                datarow[Ifrecord] = dataMap.SourceRecordNo;
                // The stored position is one more than SourceColumn, so a SourceColumn of 4 is
                // written as IFPosition 5.
                datarow[Ifposition] = dataMap.SourceColumn + 1;
                datarow[Ifwidth] = dataMap.SourceLength;
                // IFType is 0 when the entry is imported as a code and 1 otherwise.
                datarow[Iftype] = dataMap.ImportAsCode ? 0 : 1;
                // The three boolean flags are written as 1 for true and 0 for false into byte
                // columns.
                datarow[Skipifpresent] = System.Convert.ToInt32(dataMap.InterviewSkipIfPresent);
                datarow[Skipifabsent] = System.Convert.ToInt32(dataMap.InterviewSkipIfAbsent);
                datarow[Iffieldisquestion] = System.Convert.ToInt32(dataMap.IsQuestion);
                datarow[ProjectId] = projectId;
                // Modified is set from the server's local clock at the time each row is built, so
                // rows in one table can differ by a few ticks.
                datarow[Modified] = DateTime.Now ;
                datarow[ModifiedBy] = userId;
                dataTable.Rows.Add(datarow);
            }

            return dataTable;
        }

        #endregion

        #region P2

        /// <summary>
        /// Converts ImportationDataMapDTO to ImportationDataMap for Importation History
        /// </summary>
        /// <returns></returns>
        public static API.Definition.Importation.ImportationDataMap Convert(ImportationDataMapDTO importationDataMapDto)
        {
            // Unlike the DTS-bound copies, this one carries both IsQuestion and
            // IsSystemInformation over from the DTO.
            return new API.Definition.Importation.ImportationDataMap
            {
                ImportAsCode = importationDataMapDto.ImportAsCode,
                InterviewerFieldName = importationDataMapDto.InterviewerFieldName,
                InterviewSkipIfAbsent = importationDataMapDto.InterviewSkipIfAbsent,
                InterviewSkipIfPresent = importationDataMapDto.InterviewSkipIfPresent,
                SourceColumn = importationDataMapDto.SourceColumn,
                SourceFieldName = importationDataMapDto.SourceFieldName,
                SourceLength = importationDataMapDto.SourceLength,
                SourceRecordNo = importationDataMapDto.SourceRecordNo,
                IsSystemInformation = importationDataMapDto.IsSystemInformation,
                IsQuestion = importationDataMapDto.IsQuestion
            };
        }

        #endregion

        #region ToBeDeleted

        public static ImportationDataMapDTO ConvertForXml(API.Definition.Importation.ImportationDataMap importationDataMap)
        {
            // Builds the DTO form of one mapping, copying IsSystemInformation but not IsQuestion.
            return new ImportationDataMapDTO
            {
                ImportAsCode = importationDataMap.ImportAsCode,
                InterviewerFieldName = importationDataMap.InterviewerFieldName,
                InterviewSkipIfAbsent = importationDataMap.InterviewSkipIfAbsent,
                InterviewSkipIfPresent = importationDataMap.InterviewSkipIfPresent,
                SourceColumn = importationDataMap.SourceColumn,
                SourceFieldName = importationDataMap.SourceFieldName,
                SourceLength = importationDataMap.SourceLength,
                SourceRecordNo = importationDataMap.SourceRecordNo,
                IsSystemInformation = importationDataMap.IsSystemInformation
            };
        }

        public static ImportationDataMapDTO ConvertDtsForXml(DTSImportationDataMap importationDataMap)
        {
            // Copies a DTS entry straight into the DTO form with the same nine fields.
            return new ImportationDataMapDTO
            {
                ImportAsCode = importationDataMap.ImportAsCode,
                InterviewerFieldName = importationDataMap.InterviewerFieldName,
                InterviewSkipIfAbsent = importationDataMap.InterviewSkipIfAbsent,
                InterviewSkipIfPresent = importationDataMap.InterviewSkipIfPresent,
                SourceColumn = importationDataMap.SourceColumn,
                SourceFieldName = importationDataMap.SourceFieldName,
                SourceLength = importationDataMap.SourceLength,
                SourceRecordNo = importationDataMap.SourceRecordNo,
                IsSystemInformation = importationDataMap.IsSystemInformation
            };
        }

        public static API.Definition.Importation.ImportationDataMap Convert(DTSImportationDataMap importationDataMap)
        {
            // Copies a DTS entry into the API model; IsQuestion is left at its default because the
            // copy does not set it.
            return new API.Definition.Importation.ImportationDataMap
            {
                ImportAsCode = importationDataMap.ImportAsCode,
                InterviewerFieldName = importationDataMap.InterviewerFieldName,
                InterviewSkipIfAbsent = importationDataMap.InterviewSkipIfAbsent,
                InterviewSkipIfPresent = importationDataMap.InterviewSkipIfPresent,
                SourceColumn = importationDataMap.SourceColumn,
                SourceFieldName = importationDataMap.SourceFieldName,
                SourceLength = importationDataMap.SourceLength,
                SourceRecordNo = importationDataMap.SourceRecordNo,
                IsSystemInformation = importationDataMap.IsSystemInformation
            };
        }
        #endregion
    }
}
