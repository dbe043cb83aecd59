/*
 * Builds a field-mapping table for a data import. Source field names come either from the first
 * line of a delimited text file or from a given list, and each is matched against the survey's
 * variables. A shared private builder pairs each field with a variable by case-insensitive name
 * and numbers the fields from 1. It then turns the mapping models into a DataTable through the
 * generic reflection converter. A separate switch gives the file extensions accepted for each
 * import type.
 */
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using A4Survey.Areas.Project.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace System.Web.Mvc.Html
{
    public static class ImportationHelper
    {
        /// <summary>
        /// Returns null when the name does not end in .csv or .txt, in any case. Any exception
        /// while reading or mapping is swallowed, and the table held at that point is returned,
        /// which is the empty one made here.
        /// </summary>
        public static DataTable GetCSVFields(string fileName, string delimitor, bool firstLineContainsHeader, List<QuestionDTO> variables)
        {
            DataTable table = new DataTable();
            try
            {
                if (!fileName.ToUpper().EndsWith(".CSV") && !fileName.ToUpper().EndsWith(".TXT"))
                    return null;

                var fields = new List<string>();
                var firstline = string.Empty;

                // Only the first line is read; it gives either the header names or just the number
                // of columns.
                using (StreamReader sr = new StreamReader(fileName))
                {
                    firstline = sr.ReadLine();
                }

                // An empty file or a blank first line leaves fields empty, which gives a table
                // with no columns and no rows.
                if (!string.IsNullOrEmpty(firstline))
                {
                    var tmpFields = Torrira.Common.String.Tools.SplitQuotedEx(firstline, delimitor);

                    if (firstLineContainsHeader)
                    {
                        fields.AddRange(tmpFields);
                    }
                    else
                    {
                        // Without a header, columns get generated names: a first line of three
                        // values yields Field1, Field2 and Field3.
                        for (int i = 1; i <= tmpFields.Length; i++)
                        {
                            fields.Add("Field" + i.ToString());
                        }
                    }
                }

                table = getFilledlMappingDataTable(fields, variables);
            }
            catch (Exception)
            {
            }

            return table;
        }

        public static DataTable GetAccessTableFields(List<string> accessTableFields, string selectedValue, List<QuestionDTO> variables)
        {
            return getFilledlMappingDataTable(accessTableFields, variables);
        }

        private static DataTable getFilledlMappingDataTable(List<string> fields, List<QuestionDTO> variables)
        {
            var list = new List<ImportationFieldMappingModel>();

            var i = 1;
            foreach (string field in fields)
            {
                var variable = GetFieldAutoMappingVariable(field, variables);

                var isMapped = true;
                // A field with no matching variable gets an empty QuestionDTO, so its name and
                // question flag come from that object's defaults, and IsMapped is false.
                if (variable == null)
                {
                    variable = new QuestionDTO();
                    isMapped = false;
                }

                // Position counts from 1 in field order.
                var model = new ImportationFieldMappingModel()
                {
                    Position = i++,
                    SourceFieldName = field,
                    InterviewerFieldName = variable.Name,
                    IsQuestion = variable.IsQuestion,
                    IsMapped = isMapped
                };
                list.Add(model);
            }

            return ConvertToDataTable<ImportationFieldMappingModel>(list);
        }

        private static QuestionDTO GetFieldAutoMappingVariable(string fieldName, List<QuestionDTO> variables)
        {
            // Matches case-insensitively, either on the full name or on the name with every $
            // removed, so a variable $Age maps a field named age. The first match in list order
            // wins.
            return variables.Where(v => v.Name.ToLower().Equals(fieldName.ToLower()) || v.Name.ToLower().Replace("$", "").Equals(fieldName.ToLower())).FirstOrDefault();
            
        }

        public static DataTable ConvertToDataTable<T>(IEnumerable<T> list)
        {
            DataTable table = new DataTable();
            // An empty sequence returns a table with no columns at all, not one with the columns
            // of T.
            if (list.Any())
            {
                System.Reflection.PropertyInfo[] props = typeof(T).GetProperties();
                foreach (var prop in props)
                {
                    // One column is added per public property of T; a nullable property gets its
                    // underlying type, so an int? property becomes an int column.
                    table.Columns.Add(new DataColumn(prop.Name, (Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType)));
                }
                foreach (T item in list)
                {
                    object[] values = new object[props.Length];
                    for (int i = 0; i < props.Length; i++)
                    {
                        values[i] = props[i].GetValue(item);
                    }
                    table.Rows.Add(values);
                }
            }
            return table;
        }

        public static string GetDtsTypeFileExtensions(DtsTypes dtsType)
       {
            var filter = string.Empty;
            // Returns a comma-separated list such as .csv,.txt; a type not listed here yields an
            // empty string.
            switch (dtsType)
            {
                case DtsTypes.Access:
                    filter = ".mdb";
                    break;
                case DtsTypes.Xml:
                    filter = ".xml";
                    break;
                case DtsTypes.Csv:
                    filter = ".csv,.txt";
                    break;
                case DtsTypes.Txt:
                    filter = ".txt";
                    break;
                case DtsTypes.InterviewerSql:
                    filter = ".xml";
                    break;
                case DtsTypes.CommandCenter:
                    filter = ".mdb,.xml,.txt,.csv";
                    break;

            }

            return filter;
        }



    }
}
