/*
 * Builds the field lists for a respondent sample import from CSV or TXT, Access and Excel files.
 * Each list is a DataTable of Position, Field and AutoMapping, where AutoMapping holds the name of
 * the import variable matched to that field. GetRespondentImportVariableNames builds the variable
 * list that callers pass to the three field readers, and each reader resolves its mappings through
 * FindFieldAutoMappingVariable. Every reader returns null when the file extension does not match.
 * GetAccessTables lists an Access file's user tables, and GetTableFields filters its column lookup
 * by one table name.
 */
using Evsano.API.Distribution;
using Evsano.API.Entities;
using Evsano.Data;
using ICSharpCode.SharpZipLib.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Torrira.Diagnostic;
using Torrira.SAT.BLL;

namespace System.Web.Mvc.Html
{
   public static class SampleImportationHelper
    {
        /// <summary>
        /// Reads only the first line of the file. With a header, that line's split values become
        /// the field names. Without one, names are generated from the value count, so "a;b;c" with
        /// ";" gives Field1 to Field3. Any exception is swallowed, and the table built so far is
        /// returned.
        /// </summary>
        public static DataTable GetCSVFields(string fileName,string delimitor,bool firstLineContainsHeader, List<RespondentImportVariableDTO> variables)
        {
            DataTable fieldTable = new DataTable();
            fieldTable.Columns.Add("Position");
            fieldTable.Columns.Add("Field");
            fieldTable.Columns.Add("AutoMapping");
            try
            {
                // Upper-casing makes the extension check case-insensitive, so ".csv" and ".Txt"
                // both pass.
                if (fileName.ToUpper().EndsWith(".CSV") == false
                    && fileName.ToUpper().EndsWith(".TXT") == false)
                {
                    return null;
                }

                List<string> fields = new List<string>();

                string firstContentLine = string.Empty;
                using (StreamReader reader = new StreamReader(fileName))
                {
                    firstContentLine = reader.ReadLine();
                }
                string[] parseResult = null;
                // An empty file or empty first line leaves no fields, so the result has its three
                // columns but no rows.
                if (string.IsNullOrEmpty(firstContentLine) == false)
                {
                    parseResult = Torrira.Common.String.Tools.SplitQuotedEx(firstContentLine, delimitor);
                    if (firstLineContainsHeader)
                    {                        
                        fields.AddRange(parseResult);                        
                    }
                    else
                    {
                        // Generated names are 1-based while Position starts at 0, so Field1 sits
                        // at Position 0.
                        for (int i = 1; i <= parseResult.Length; i++)
                        {
                            fields.Add("Field" + i.ToString());
                        }
                    }
                }
                int position = 0;
                foreach (string fieldN in fields)
                {
                    DataRow fieldRow = fieldTable.NewRow();
                    fieldRow["Position"] = position++;
                    fieldRow["Field"] = fieldN;
                    fieldRow["AutoMapping"] = FindFieldAutoMappingVariable(fieldN, variables);
                    fieldTable.Rows.Add(fieldRow);
                }
            }
            catch (Exception ex)
            {
                
            }
            return fieldTable;
        }

        /// <summary>
        /// Lists the columns of one table in an Access file. Unlike the CSV and Excel readers,
        /// Position is typed as Int32 here. Exceptions are swallowed, and the partly filled table
        /// is returned.
        /// </summary>
        public static DataTable GetTableFields(string fileName,
            string selectedValue, List<RespondentImportVariableDTO> variables)
        {
            DataTable fieldTable = new DataTable();
            fieldTable.Columns.Add("Position", Type.GetType("System.Int32"));
            fieldTable.Columns.Add("Field");
            fieldTable.Columns.Add("AutoMapping");
            try
            {
                if (fileName.ToUpper().EndsWith(".MDB") == false
                   && fileName.ToUpper().EndsWith(".ACCDB") == false)
                {
                    return null;
                }

                List<string> fields = new List<string>();

                // Opening the connection needs the ACE OLE DB 12.0 provider to be installed.
                string connectionString = @"Provider=Microsoft.ACE.OLEDB.12.0; Data Source = " + fileName;

                DataTable dataTable = null;

                using (OleDbConnection oleDbConnection = new OleDbConnection(connectionString))
                {
                    // For the Columns schema the four restrictions are catalog, schema, table name
                    // and column name. Only the table name is set, and the other entries apply no
                    // filter.
                    string[] restrictions = new string[4];
                    restrictions[0] = null;
                    restrictions[2] = selectedValue;
                    oleDbConnection.Open();
                    dataTable = oleDbConnection.GetSchema("Columns", restrictions);
                }

                if (dataTable != null)
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        fields.Add(row["COLUMN_NAME"].ToString());
                    }
                    dataTable.Rows.Clear();
                    dataTable = null;
                }

                int position = 0;
                foreach (string fieldN in fields)
                {
                    DataRow fieldRow = fieldTable.NewRow();
                    fieldRow["Position"] = position++;
                    fieldRow["Field"] = fieldN;
                    fieldRow["AutoMapping"] = FindFieldAutoMappingVariable(fieldN, variables);
                    fieldTable.Rows.Add(fieldRow);
                }    
                return fieldTable;
            }
            catch (Exception ex)
            {
                
            }

            return fieldTable;
        }
        /// <summary>
        /// A match is a case-insensitive equality of the field name with a variable's Label or
        /// Name, either as-is or with "$" removed from the variable side. For example, Name
        /// "$email" matches field "EMAIL". The first match in list order wins, and no match gives
        /// an empty string.
        /// </summary>
        static string FindFieldAutoMappingVariable(string fieldName,List<RespondentImportVariableDTO> variables)
        {
            var result=variables.Where(v => v.Label.ToLower().Equals(fieldName.ToLower()) 
            || v.Name.ToLower().Equals(fieldName.ToLower())
            || v.Label.ToLower().Replace("$", "").Equals(fieldName.ToLower())
            || v.Name.ToLower().Replace("$", "").Equals((fieldName.ToLower()))) .Select(v => v.Name).FirstOrDefault();
            if (result == null)
            {
                return string.Empty;
            }
            return result;
          
        }      
        
        /// <summary>
        /// Returns null both for a wrong extension and for any exception, so callers can tell
        /// failure apart from a file with no tables.
        /// </summary>
        public static List<string> GetAccessTables(string fileName)
        {
            try
            {
                if (fileName.ToUpper().EndsWith(".MDB") == false
                   && fileName.ToUpper().EndsWith(".ACCDB") == false)
                {
                    return null;
                }

                List<string> tables = new List<string>();

                string firstContentLine = string.Empty;

                string connectionString = @"Provider=Microsoft.ACE.OLEDB.12.0; Data Source = " + fileName;

                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    connection.Open();
                    // The fourth restriction, TABLE_TYPE "TABLE", keeps only user tables and
                    // leaves out views and system tables.
                    DataTable userTables = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                          new object[] {
                          null,
                          null,
                          null,
                          "TABLE" });

                    foreach (DataRow row in userTables.Rows)
                    {
                        string name = (string)row["TABLE_NAME"];
                        tables.Add(name);
                    }
                    connection.Close();
                }
                return tables;
            }
            catch (Exception ex)
            {

            }
            return null;
        }

        /// <summary>
        /// Only the first worksheet is read, and its first row is taken as the field names,
        /// trimmed. Unlike the other readers, this one logs exceptions and returns null. The
        /// license is set outside the try, so a failure there reaches the caller.
        /// </summary>
        public static DataTable GetExcelFields(string fileName, List<RespondentImportVariableDTO> variables)
        {
            Aspose.Cells.License licenses = new Aspose.Cells.License();
            licenses.SetLicense("Aspose.Cells.lic");
            try
            {
                if (fileName.ToUpper().EndsWith(".XLS") == false
                   && fileName.ToUpper().EndsWith(".XLSX") == false)
                {
                    return null;
                }
                // Any name not ending in .xlsx has already passed the .xls check, so it loads as
                // the 97-2003 format.
                Aspose.Cells.LoadFormat loadFormat = fileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) == true ? Aspose.Cells.LoadFormat.Xlsx : Aspose.Cells.LoadFormat.Excel97To2003;
                Aspose.Cells.LoadOptions options = new Aspose.Cells.LoadOptions(loadFormat);
                options.LoadFilter = new Aspose.Cells.LoadFilter(Aspose.Cells.LoadDataFilterOptions.All);
                Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook(fileName, options);
                Aspose.Cells.Worksheet worksheet = workbook.Worksheets[0];
                // MaxRow and MaxColumn are zero-based indexes, hence the +1. Data in A1:C10 gives
                // MaxRow 9 and MaxColumn 2, which exports 10 rows by 3 columns. Row 0 of the
                // export is then read as the heading row.
                DataTable inputTable = worksheet.Cells.ExportDataTable(0, 0
                 , worksheet.Cells.MaxRow + 1, worksheet.Cells.MaxColumn + 1);                
                DataTable fieldTable = new DataTable();
                // A sheet with no rows returns a table with no columns at all, not even Position,
                // Field and AutoMapping.
                if (inputTable.Rows.Count > 0)
                {
                    DataRow firstRow = inputTable.Rows[0];

                    fieldTable.Columns.Add("Position");
                    fieldTable.Columns.Add("Field");
                    fieldTable.Columns.Add("AutoMapping");

                    List<string> fields = new List<string>();
                    for (int i = 0; i < inputTable.Columns.Count; i++)
                    {
                        fields.Add(firstRow[i].ToString().Trim());
                    }

                    int position = 0;
                    foreach (string fieldN in fields)
                    {
                        DataRow fieldRow = fieldTable.NewRow();
                        fieldRow["Position"] = position++;
                        fieldRow["Field"] = fieldN;
                        fieldRow["AutoMapping"] = FindFieldAutoMappingVariable(fieldN, variables);
                        fieldTable.Rows.Add(fieldRow);
                    }                 
                }
                return fieldTable;
            }
            catch(Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// System variables come first in the list, so in FindFieldAutoMappingVariable they win any
        /// tie against a questionnaire variable with the same name.
        /// </summary>
        public static List<RespondentImportVariableDTO> GetRespondentImportVariableNames(int clientId, int survey, int userId)
        {
            List<RespondentImportVariableDTO> definedVariables = new List<RespondentImportVariableDTO>();
            foreach (SystemVariableDTO sysVar in DataContext.System.GetSystemVariables())
            {
                // AppointmentDate and OfflineUser are added only for an offline survey. The other
                // listed types are always added, and every other system variable type is skipped.
                if (sysVar is SystemVariableEmail || sysVar is SystemVariablePIN || sysVar is SystemVariableRecordNo
                    || sysVar is SystemVariableLanguage || sysVar is SystemVariableTimeZone || sysVar is SystemVariablePhone
                    || sysVar is SystemVariableManualDialing || sysVar is SystemVariableCallBackDate || sysVar is SystemVariablePanelistId
                    || ((sysVar is SystemVariableAppointmentDate || sysVar is SystemVariableOfflineUser)
                    && DataContext.Current.Survey.IsOfflineSurvey(survey)) || sysVar is SystemVariableAccessExpiration
                    )
                {
                    // The name is DollarName when one is set, otherwise Name. The label is
                    // ShortName, so a field can match on either one.
                    definedVariables.Add(new RespondentImportVariableDTO()
                    {
                        Name = string.IsNullOrEmpty(sysVar.DollarName) ? sysVar.Name : sysVar.DollarName,
                        Label = sysVar.ShortName
                    });
                }
            }

            // Questionnaire variables use their name for both Name and Label, so they match only
            // on the name, with or without "$".
            definedVariables.AddRange(ContextProvider.GetQuestionnaireContext(clientId, survey, userId, false).Variables.GetAllVariables().Select(v => new RespondentImportVariableDTO()
            {
                Name = v.Name,
                Label = v.Name
            }).ToList());
            
            return definedVariables;
        }
    }
}
