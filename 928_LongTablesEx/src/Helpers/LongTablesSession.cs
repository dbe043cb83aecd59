using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using Torrira.Common.Logging;

namespace LongTablesEx.Helpers
{
    public static class LongTablesSession
    {
        /// <summary>
        /// Determines whether the encrypted parameter is required
        /// </summary>
        public static bool Encryptedparam;

        /// <summary>
        /// To store the Custom Connection String 
        /// </summary>
        public static string ConnectionString;

        /// <summary>
        /// To store the Custom Sql Command Text
        /// </summary>
        public static string CommandText;

        /// <summary>
        /// Session key that refers to the "question" value
        /// </summary>
        const string QuestionName = "Question";

        /// <summary>
        /// Session key that refers to the "language" value
        /// </summary>
        const string LanguageUsed = "Language";

        /// <summary>
        /// Session key that refers to the "customcodefield" value
        /// </summary>
        const string Customcodefield = "CustomCodeField";

        /// <summary>
        /// Session key that refers to the "customlabelfield" value
        /// </summary>
        const string Customlabelfield = "CustomLabelField";

        /// <summary>
        /// The default name of the  "codefield" value
        /// </summary>
        const string DefaultCodeField = "CODE";

        /// <summary>
        /// The default name of the "labelfield" value
        /// </summary>
        const string DefaultLabelField = "LABEL";

        /// <summary>
        /// The default name of the codesearchfield value
        /// </summary>
        public const string DefaultCodeSearchField = "CODESEARCH";

        /// <summary>
        /// The default name of the "labelsearchfield" value
        /// </summary>
        public const string DefaultLabelSearchField = "LABELSEARCH";

        /// <summary>
        /// Creates session objects
        /// </summary>
        public static void CreateSession(string _question, string _language, string _customcodefield, string _customlabelfield)
        {
            HttpContext.Current.Session.Add(QuestionName, _question);
            HttpContext.Current.Session.Add(LanguageUsed, string.IsNullOrEmpty(_language) ? "en" : _language);
            HttpContext.Current.Session.Add(Customcodefield, string.IsNullOrEmpty(_customcodefield) ? LongTablesSession.DefaultCodeField : _customcodefield);
            HttpContext.Current.Session.Add(Customlabelfield, string.IsNullOrEmpty(_customlabelfield) ? LongTablesSession.DefaultLabelField : _customlabelfield);
        }

        private static StringCollection _currentSelection = new StringCollection();
        /// <summary>
        /// Gets and Sets the object currently selected
        /// </summary>
        public static StringCollection CurrentSelection
        {
            get
            {
                return _currentSelection;
            }
            set
            {
                _currentSelection = value;
            }
        }

        /// <summary>
        /// Gets the object that refers to "question"
        /// </summary>
        public static string Question
        {
            get
            {
                return HttpContext.Current.Session[QuestionName].ToString();
            }
        }

        /// <summary>
        /// Gets the object that refers to "language"
        /// </summary>
        public static string Language
        {
            get
            {
                return HttpContext.Current.Session[LanguageUsed].ToString();
            }
        }

        /// <summary>
        /// Gets the object that refers to "customcodefield"
        /// </summary>
        public static string CustomCodeField
        {
            get
            {
                return HttpContext.Current.Session[Customcodefield].ToString();
            }
        }

        /// <summary>
        /// Gets the object that refers to "customlabelfield"
        /// </summary>
        public static string CustomLabelField
        {
            get
            {
                return HttpContext.Current.Session[Customlabelfield].ToString();
            }
        }

        /// <summary>
        /// Gets the value of the CodeField that is being used
        /// </summary>
        public static string CodeField
        {
            get
            {
                return ((CustomCodeField != string.Empty) ? CustomCodeField : DefaultCodeField);
            }
        }

        /// <summary>
        /// Gets the value of the LabelField that is being used
        /// </summary>
        public static string LabelField
        {
            get
            {
                return ((CustomLabelField != string.Empty) ? CustomLabelField : DefaultLabelField);
            }
        }

        /// <summary>
        /// Gets the value of the CodeSearchField that is being used
        /// </summary>
        public static string CodeSearchField
        {
            get
            {
                return ((CustomCodeField != string.Empty) ? CustomCodeField : DefaultCodeSearchField);
            }
        }

        /// <summary>
        /// Gets the value of the LabelSearchField that is being used
        /// </summary>
        public static string LabelSearchField
        {
            get
            {
                return ((CustomLabelField != string.Empty) ? CustomLabelField : DefaultLabelSearchField);
            }
        }

        /// <summary>
        /// Generates a Json-type string to feed the Jquery Grid
        /// </summary>
        /// <param name="_dt"> DataTable that contains the data to fill the jqGrid</param>
        /// <param name="_pageSize"> how many rows to display per page</param>
        /// <param name="_totalRecords">total number of records for this jqGrid</param>
        /// <param name="_page">page number</param>
        public static string JsonForJqgrid(DataTable _dt, int _pageSize, int _totalRecords, int _page)
        {
            if (_dt.Rows.Count == 0)
                return "{\"page\":0,\"total\":0,\"records\":\"0\",\"rows\":[]}";


            int totalPages = (int)Math.Ceiling((float)_totalRecords / (float)_pageSize);

            StringBuilder jsonString = new StringBuilder();
            jsonString.Append("{");
            jsonString.Append("\"total\":" + totalPages.ToString() + ",\"page\":" + _page.ToString() + ",\"records\":" + _totalRecords.ToString() + ",\"rows\"");
            jsonString.Append(":[");
            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                jsonString.Append("{\"i\":" + i.ToString() + ",\"cell\":[");
                StringBuilder row = new StringBuilder();
                StringBuilder cellsString = new StringBuilder();
                for (int j = 0; j < _dt.Columns.Count; j++)
                {
                    cellsString.Append("\"");
                    string value = "";
                    try
                    {
                        if ((_dt.Rows[i][j] != null) && (_dt.Rows[i][j] != DBNull.Value)) value = Convert.ToString(_dt.Rows[i][j]);

                    }
                    catch (Exception ex)
                    {
                        VxLogger.Instance.LogWarning("WARNING: JsonForJqgrid was unable to convert to string the field  " + _dt.Columns[j].ColumnName + " at row # " + i.ToString() + "Exception Message : " + ex.Message);
                    }
                    value = value.Replace("\"", "\\\"");
                    cellsString.Append(value);
                    cellsString.Append("\",");
                }

                cellsString.Remove(cellsString.Length - 1, 1);
                cellsString.Append("]},");

                row.Append("\"");
                row.Append(string.Format("{0},{1}", Question, (i + 1)));
                row.Append("\",");
                row.Append(cellsString);

                jsonString.Append(row);

            }
            jsonString.Remove(jsonString.Length - 1, 1);
            jsonString.Append("]");
            jsonString.Append("}");
            return jsonString.ToString();

        }

        static public bool QueryFromDb = false;
    }
}
