/*
 * Converts a respondent filter to and from a schema-typed DataSet and XML. CreateDefinitionDataSet
 * builds an empty DataSet from an XSD schema stored as an assembly resource, with one blank row in
 * the Filters table. SaveToDataSet writes the scalar settings into that row and each string
 * collection into its own table, and LoadFromDataSet reads them back, using a default for any
 * missing table, row, column or null cell. The XML and DataSet accessors and Clone are all round
 * trips through these two methods, so a new setting must be added to the schema, SaveToDataSet and
 * LoadFromDataSet together. ToString renders a token-based summary chosen by a format string.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Reflection;
using System.Resources;
using Torrira.Parser;
using Torrira.Common;
using Torrira.Common.DateAndTime;
using Torrira.Common.Sql;

namespace Torrira.Data.ReportGenerator.FilterLib
{
    /// <summary>
    /// Adds an id, project, title, equation and modification date to the inherited respondent
    /// filter settings.
    /// </summary>
    [Serializable()]
    public class FilterDefinition : RespondentFilterParameters, ICloneable
    {
        /// <summary>
        /// Table names from the schema resource: Filters holds one row of scalar settings, and each
        /// of the other three holds one ID row per collection value.
        /// </summary>
        private const string FiltersTable = "Filters";
        private const string InterviewersTable = "Interviewers";
        private const string ResultCodesTable = "ResultCodes";
        private const string LanguagesTable = "Languages";

        public FilterDefinition()
        {
        }

        private int filterid =0;
        private int projectid =0;
        private string filtertitle ="";
        private string equation = "";
        /// <summary>
        /// modifiedon has no initializer, so it starts at DateTime.MinValue; LoadFromDataSet passes
        /// the current value as the fallback, so the value is kept when the dataset has none.
        /// </summary>
        private DateTime modifiedon;

      

        /// <summary>
        /// Reads the XSD text from the FilterDataSetSchema resource in this type's assembly and
        /// feeds it to ReadXmlSchema through an in-memory stream. It then adds one blank Filters
        /// row, because SetFilterInformation always writes to Rows[0].
        /// </summary>
        protected DataSet CreateDefinitionDataSet()
        {
            DataSet filterdataset = new DataSet();            
            MemoryStream memstream = new MemoryStream();
            ResourceManager rm = new ResourceManager(Assembly.GetExecutingAssembly().GetName().Name + ".FilterLib.FilterDataSetSchema", this.GetType().Assembly);
            String xsdSchema = rm.GetString("FilterDataSet");
            StreamWriter writer = new StreamWriter(memstream);
            // AutoFlush pushes the schema text into the memory stream on Write, so the stream can
            // be rewound and read in full without an explicit Flush.
            writer.AutoFlush = true;
            writer.Write(xsdSchema);
            memstream.Position = 0;
            filterdataset.ReadXmlSchema(memstream);

            filterdataset.Tables[FiltersTable].Rows.Add(filterdataset.Tables[FiltersTable].NewRow());           

            // Closing the writer also closes the memory stream; the schema has already been read
            // by this point.
            writer.Close();

            return filterdataset;
        }

        /// <summary>
        /// Adds one row whose ID column holds a single collection value.
        /// </summary>
        private void AddCollectionValue(DataSet dataset, string tablename, string id)
        {
            DataRow newrow = dataset.Tables[tablename].NewRow();
            newrow["ID"] = id;
            dataset.Tables[tablename].Rows.Add(newrow);
        }

        /// <summary>
        /// Appends each ID in the named table to collection, in row order. A table missing from the
        /// dataset is skipped and leaves the collection as it was. The cast requires the ID cells
        /// to be strings.
        /// </summary>
        protected void FillStringCollection(DataSet dataset, string tablename, WhereConditionStringCollection collection)
        {
            if (dataset.Tables[tablename] != null)
            {
                foreach (DataRow row in dataset.Tables[tablename].Rows)
                    collection.Add((string)row["ID"]);
            }
        }

        /// <summary>
        /// Counterpart of FillStringCollection: writes each collection value as one row of the
        /// named table, in index order.
        /// </summary>
        protected void FillCollectionTable(DataSet dataset, string tablename, WhereConditionStringCollection collection)
        {
            for (int i = 0; i < collection.Count(); i++)
                AddCollectionValue(dataset, tablename, collection.Values[i]);
        }
        

        /// <summary>
        /// The inherited Reset runs before anything is read. Each scalar is then fetched through
        /// GetFilterInformation with a fallback and converted; for example, a missing FilterID
        /// column gives 0 and a missing IsCallBack column gives false.
        /// </summary>
        public void LoadFromDataSet(DataSet dataset)
        {
            Reset();

            filterid = (int)Convert.ToInt32(GetFilterInformation(dataset, "FilterID", (object)0));
            projectid = Convert.ToInt32(GetFilterInformation(dataset, "ProjectID", (object)0));
            filtertitle = (string)GetFilterInformation(dataset, "FilterTitle", "");
            equation = (string)GetFilterInformation(dataset, "Equation", "");
            modifiedon = Convert.ToDateTime(GetFilterInformation(dataset, "ModifiedOn", modifiedon));
            // The case is read as an integer and cast back to the enum; the current RespondentCase
            // is the fallback.
            this.RespondentCase = (RespondentFilterParameters.CaseEnumeration)Convert.ToInt32(GetFilterInformation(dataset, "RespondentCase", this.RespondentCase));

            // Date and time bounds that are absent fall back to the value from
            // Tools.EmptyDateTime, which goes through the setters like any real date.
            DateTime NullDateTime = Torrira.Common.DateAndTime.Tools.EmptyDateTime();
            this.LastCallDateTime.SetStartDate(Convert.ToDateTime(GetFilterInformation(dataset, "LastCallStartDate", NullDateTime)));
            this.LastCallDateTime.SetEndDate(Convert.ToDateTime(GetFilterInformation(dataset, "LastCallEndDate", NullDateTime)));
            this.LastCallDateTime.SetStartTime(Convert.ToDateTime(GetFilterInformation(dataset, "LastCallStartTime", NullDateTime)));
            this.LastCallDateTime.SetEndTime(Convert.ToDateTime(GetFilterInformation(dataset, "LastCallEndTime", NullDateTime)));
            this.CallBackDateTime.SetStartDate(Convert.ToDateTime(GetFilterInformation(dataset, "CallBackStartDate", NullDateTime)));
            this.CallBackDateTime.SetEndDate(Convert.ToDateTime(GetFilterInformation(dataset, "CallBackEndDate", NullDateTime)));
            this.CallBackDateTime.SetStartTime(Convert.ToDateTime(GetFilterInformation(dataset, "CallBackStartTime", NullDateTime)));
            this.CallBackDateTime.SetEndTime(Convert.ToDateTime(GetFilterInformation(dataset, "CallBackEndTime", NullDateTime)));
            this.IsCallBack = Convert.ToBoolean(GetFilterInformation(dataset, "IsCallBack", false));
            this.IsNotRecoded = Convert.ToBoolean(GetFilterInformation(dataset, "IsNotRecoded", false));
            this.IsNotInClosedStrata = Convert.ToBoolean(GetFilterInformation(dataset, "IsNotInClosedStrata", false));
            this.QuestionHasOpenEnd = (string)GetFilterInformation(dataset, "QuestionHasOpenEnd", "");

            // Collection values are appended to the existing collections.
            FillStringCollection(dataset, FilterDefinition.InterviewersTable, this.InterviewerIds);
            FillStringCollection(dataset, FilterDefinition.ResultCodesTable, this.ResultCodes);
            FillStringCollection(dataset, FilterDefinition.LanguagesTable, this.Languages);
  
        }



        /// <summary>
        /// Clear empties every table, including the blank Filters row made by
        /// CreateDefinitionDataSet, so a fresh row has to be added before any value is set. Values
        /// are written to columns by name, and a name missing from the schema makes the row indexer
        /// throw.
        /// </summary>
        protected void SaveToDataSet(DataSet dataset)
        {
            dataset.Clear();
            dataset.Tables[FiltersTable].Rows.Add(dataset.Tables[FiltersTable].NewRow());

            SetFilterInformation(dataset, "FilterID", filterid);
            SetFilterInformation(dataset, "ProjectID", projectid);
            SetFilterInformation(dataset, "FilterTitle", filtertitle);
            SetFilterInformation(dataset, "Equation", equation);
            SetFilterInformation(dataset, "ModifiedOn", modifiedon);
            SetFilterInformation(dataset, "RespondentCase", this.RespondentCase);
            SetFilterInformation(dataset, "LastCallStartDate", this.LastCallDateTime.StartDate());
            SetFilterInformation(dataset, "LastCallEndDate", this.LastCallDateTime.EndDate());
            SetFilterInformation(dataset, "LastCallStartTime", this.LastCallDateTime.StartTime());
            SetFilterInformation(dataset, "LastCallEndTime", this.LastCallDateTime.EndTime());
            SetFilterInformation(dataset, "CallBackStartDate", this.CallBackDateTime.StartDate());
            SetFilterInformation(dataset, "CallBackEndDate", this.CallBackDateTime.EndDate());
            SetFilterInformation(dataset, "CallBackStartTime", this.CallBackDateTime.StartTime());
            SetFilterInformation(dataset, "CallBackEndTime", this.CallBackDateTime.EndTime());
            SetFilterInformation(dataset, "IsCallBack", this.IsCallBack);
            SetFilterInformation(dataset, "IsNotRecoded", this.IsNotRecoded);
            SetFilterInformation(dataset, "IsNotInClosedStrata", this.IsNotInClosedStrata);
            SetFilterInformation(dataset, "QuestionHasOpenEnd", this.QuestionHasOpenEnd);

            FillCollectionTable(dataset, FilterDefinition.InterviewersTable, this.InterviewerIds);
            FillCollectionTable(dataset, FilterDefinition.ResultCodesTable, this.ResultCodes);
            FillCollectionTable(dataset, FilterDefinition.LanguagesTable, this.Languages);
        }

        /// <summary>
        /// Clear removes the blank Filters row first, so the XML supplies the only row. ReadXml
        /// with IgnoreSchema loads data only into the tables and columns defined by the
        /// FilterDataSet schema and drops other elements. If the XML has no Filters row, every
        /// scalar keeps its fallback value.
        /// </summary>
        public void SetFilterDefinitionFromXML(string dataXML)
        {
            MemoryStream memstream = new MemoryStream();
            StreamWriter writer = new StreamWriter(memstream);
            writer.AutoFlush = true;

            writer.Write(dataXML);
            memstream.Position = 0;

            DataSet filterdataset = CreateDefinitionDataSet();
            filterdataset.Clear();
            filterdataset.ReadXml(memstream, XmlReadMode.IgnoreSchema);

            LoadFromDataSet(filterdataset);

            writer.Close();

        }

        /// <summary>
        /// Returns XML without the schema, in the form that SetFilterDefinitionFromXML reads back.
        /// </summary>
        public string GetXMLFilterDefinition()
        {
            DataSet filterdataset = CreateDefinitionDataSet();
           
            SaveToDataSet(filterdataset);
          

            return filterdataset.GetXml();
        }



        /// <summary>
        /// Builds a new dataset on each call, so callers can change it without affecting this
        /// filter.
        /// </summary>
        public DataSet GetFilterDefinitionDataSet()
        {

            DataSet filterdataset = CreateDefinitionDataSet();
              SaveToDataSet(filterdataset);
            return filterdataset;
        }

        public int FilterID
        {
            get { return filterid; }
            set { filterid = value; }
        }

        public int ProjectID
        {
            get { return projectid; }
            set { projectid = value; }
        }
        
        public string FilterTitle
        {
            get { return filtertitle; }
            set { filtertitle = value; }
        }

        public string Equation
        {
            get { return equation; }
            set { equation = value; }
        }

        public DateTime ModifiedOn
        {
            get { return modifiedon; }
            set { modifiedon = value; }
        }

        /// <summary>
        /// A filter counts as empty only when the inherited settings are empty and there is no
        /// equation. An equation made only of spaces counts as not empty here.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                return base.IsEmpty && string.IsNullOrEmpty(equation);
            }
        }

        /// <summary>
        /// Returns defaultvalue when the Filters table, its first row or the named column is
        /// missing, or when the cell is DBNull. Otherwise it returns the raw cell from row 0, and
        /// any other rows are ignored.
        /// </summary>
        private object GetFilterInformation(DataSet dataset, string id, object defaultvalue)
        {
            if (!dataset.Tables.Contains(FiltersTable))
                return defaultvalue;

            if (dataset.Tables[FiltersTable].Rows.Count == 0)
                return defaultvalue;

            if (!dataset.Tables[FiltersTable].Columns.Contains(id))
                return defaultvalue;

            if (dataset.Tables[FiltersTable].Rows[0].IsNull(id))
                return defaultvalue;

            else
                return dataset.Tables[FiltersTable].Rows[0][id];
        }

        /// <summary>
        /// Writes to row 0 of Filters, so the caller must add that row first; SaveToDataSet does
        /// this.
        /// </summary>
        private void SetFilterInformation(DataSet dataset, string id, object val)
        {
            dataset.Tables[FiltersTable].Rows[0][id] = val;
        }

        #region ICloneable Members

        /// <summary>
        /// Copies by a round trip: the current settings are saved into a new schema-built dataset
        /// and loaded into a new instance, so the copy holds exactly what SaveToDataSet writes. No
        /// blank Filters row is added here, because SaveToDataSet clears the dataset and adds its
        /// own.
        /// </summary>
        public object Clone()
        {
            FilterDefinition newfilterdefinition = new FilterDefinition();

            DataSet filterdataset = new DataSet();
            MemoryStream memstream = new MemoryStream();
            ResourceManager rm = new ResourceManager(Assembly.GetExecutingAssembly().GetName().Name + ".FilterLib.FilterDataSetSchema", this.GetType().Assembly);
            String xsdSchema = rm.GetString("FilterDataSet");
            StreamWriter writer = new StreamWriter(memstream);
            writer.AutoFlush = true;
            writer.Write(xsdSchema);
            memstream.Position = 0;
            filterdataset.ReadXmlSchema(memstream);

            SaveToDataSet(filterdataset);
            newfilterdefinition.LoadFromDataSet(filterdataset);

            return newfilterdefinition;
        }

        #endregion

        public override string ToString()
        {
            return ToString("TDIRE");
        }

        /// <summary>
        /// Reads the format one character at a time, ignoring case, and appends one section per
        /// known code: t for the case type, d for the last-call start and end, i for the
        /// interviewer count, r for the result-code count and e for the equation. Other characters
        /// are ignored, and a code may repeat. For example, "TE" with an equation set gives the
        /// case type line and then the equation line. Labels are written as ##key## tokens, not as
        /// plain words.
        /// </summary>
        public string ToString(string _format)
        {
            StringBuilder sb = new StringBuilder();

            string locFormat = _format.ToLowerInvariant();
            for (int i = 0; i < locFormat.Length; i++)
            {
                switch (locFormat[i])
                {
                    case 't':
                        sb.AppendLine("##CaseType##: ##filter_" + this.RespondentCase.ToString() + "##");
                        continue;
                    case 'd':
                        // The 'd' section always ends with a line break, even when neither bound
                        // has any date or time information, so it can add an empty line.
                        if (this.LastCallDateTime.HasStartDateInfo() || this.LastCallDateTime.HasStartTimeInfo())
                        {
                            sb.Append("##Start_DateTime##: ");
                            sb.Append(this.LastCallDateTime.StartDate().ToShortDateString() + " ");
                            sb.Append(this.LastCallDateTime.StartTime().ToLongTimeString() + " ");
                        }
                        if (this.LastCallDateTime.HasEndDateInfo() || this.LastCallDateTime.HasEndTimeInfo())
                        {
                            sb.Append("##End_DateTime##: ");
                            sb.Append(this.LastCallDateTime.EndDate().ToShortDateString() + " ");
                            sb.Append(this.LastCallDateTime.EndTime().ToLongTimeString() + " ");
                        }
                        sb.AppendLine();
                        continue;
                    case 'i':
                        if (this.InterviewerIds.Count() > 0)
                        {
                            sb.AppendLine("##InterviewerFilter_Count##: " + this.InterviewerIds.Count().ToString());
                        }
                        continue;
                    case 'r':
                        if (this.ResultCodes.Count() > 0)
                        {
                            sb.AppendLine("##ResultCodeFilter_Count##: " + this.ResultCodes.Count().ToString());
                        }
                        continue;
                    case 'e':
                        if (this.Equation.Trim().Length > 0)
                        {
                            sb.AppendLine("##EquationFilter##: " + this.Equation);
                        }
                        continue;
                }

            }
            // Reached when the format had no 't' or 'd' and the other sections it named were all
            // empty; the output then falls back to the line for the 'all' case type.
            if (sb.Length == 0)
            {
                // Should not be empty if we strictly conform to the format
                sb.AppendLine("##CaseType##: ##filter_" + CaseEnumeration.all.ToString() + "##");
            }
            return sb.ToString();
        }
    }
}
