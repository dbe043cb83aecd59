/*
 * Persists a respondent filter through a DataSet whose schema comes from an embedded resource.
 * CreateDefinitionDataSet builds that DataSet. SaveToDataSet writes the scalar fields into the
 * single row of the Filters table and each ID collection into its own one-column table, and
 * LoadFromDataSet reads them back. GetXMLFilterDefinition and SetFilterDefinitionFromXML carry the
 * DataSet as XML, and Clone saves into a fresh DataSet and loads a new instance from it. Most of
 * the later criteria properties live only in memory and are not written to the DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;
using Torrira.Common.DateAndTime;
using Torrira.Common.Sql;
using Torrira.Parser;

namespace Evsano.Data.Respondent
{
    internal class FilterDefinition : RespondentFilterParameters, ICloneable
    {
        /// <summary>
        /// These names must match tables in the resource schema: Filters holds one row of scalar
        /// fields, and the others hold one ID row per collection value.
        /// </summary>
        private const string FiltersTable = "Filters";
        private const string InterviewersTable = "Interviewers";
        private const string ResultCodesTable = "ResultCodes";
        private const string LanguagesTable = "Languages";
        private const string UsersTable = "Users";

        private int filterid;
        private int projectid;
        private string filtertitle = "";
        private string equation = "";
        private DateTime modifiedon;

        /// <summary>
        /// The resource is found by the executing assembly's name plus
        /// ".Respondent.FilterDataSetSchema", and its "FilterDataSet" string holds the XML schema.
        /// </summary>
        protected DataSet CreateDefinitionDataSet()
        {
            DataSet newdataset = new DataSet();
            
            var stringreader = new MemoryStream();
            var svalue = new ResourceManager(Assembly.GetExecutingAssembly().GetName().Name + ".Respondent.FilterDataSetSchema", this.GetType().Assembly).GetString("FilterDataSet");
            StreamWriter sey = new StreamWriter(stringreader);
            sey.AutoFlush = true;
            sey.Write(svalue);
            // The writer flushes on each write, so the stream already holds the whole schema when
            // it is rewound for ReadXmlSchema.
            stringreader.Position = 0;

            newdataset.ReadXmlSchema(stringreader);

            // One empty Filters row is added because SetFilterInformation always writes to row 0.
            newdataset.Tables[FiltersTable].Rows.Add(newdataset.Tables[FiltersTable].NewRow());

            sey.Close();

            return newdataset;
        }

        private void AddCollectionValue(DataSet dataset,string tablename,string id)
        {
            DataRow datarow = dataset.Tables[tablename].NewRow();
            datarow["ID"] = id;
            dataset.Tables[tablename].Rows.Add(datarow);
        }

        /// <summary>
        /// A table absent from the DataSet adds nothing; each row's ID is cast to string.
        /// </summary>
        protected void FillStringCollection(DataSet dataset,string tablename,WhereConditionStringCollection collection)
        {
            if (dataset.Tables[tablename] != null)
            {
                foreach (DataRow dt in dataset.Tables[tablename].Rows)
                {
                    collection.Add((string)dt["ID"]);
                }
            }
        }

        protected void FillCollectionTable(DataSet dataset,string tablename,WhereConditionStringCollection collection)
        {
            for (int i = 0; i < collection.Count(); i++)
            {
                AddCollectionValue(dataset,tablename,collection.Values[i]);
            }
        }

        /// <summary>
        /// base.Reset runs first, so base-class criteria that the DataSet does not hold take their
        /// reset values instead of keeping old ones.
        /// </summary>
        internal void LoadFromDataSet(DataSet dataset)
        {
            base.Reset();

            filterid = Convert.ToInt32(GetFilterInformation(dataset, "FilterID", 0));
            projectid = Convert.ToInt32(GetFilterInformation(dataset, "ProjectID", 0)); 
            
            filtertitle = (string) GetFilterInformation(dataset,"FilterTitle","");
            equation = (string) GetFilterInformation(dataset,"Equation","");
            // ModifiedOn and RespondentCase fall back to their current values (RespondentCase
            // after Reset) when the column is absent or null, while the ID, title and equation
            // fall back to 0 or "".
            modifiedon = Convert.ToDateTime(GetFilterInformation(dataset,"ModifiedOn",modifiedon));
            

            RespondentCase = (RespondentFilterParameters.CaseEnumeration) Convert.ToInt32( GetFilterInformation(dataset,"RespondentCase",RespondentCase));

            // Missing last-call dates and times become Tools.EmptyDateTime().
            DateTime defaultdate = Torrira.Common.DateAndTime.Tools.EmptyDateTime();
            LastCallDateTime.SetStartDate(Convert.ToDateTime(GetFilterInformation(dataset, "LastCallStartDate", defaultdate)));
            LastCallDateTime.SetEndDate(Convert.ToDateTime(GetFilterInformation(dataset, "LastCallEndDate", defaultdate)));

            LastCallDateTime.SetStartTime(Convert.ToDateTime(GetFilterInformation(dataset, "LastCallStartTime", defaultdate)));
            LastCallDateTime.SetEndTime(Convert.ToDateTime(GetFilterInformation(dataset, "LastCallEndTime", defaultdate)));
                                    
            this.IsNotRecoded = Convert.ToBoolean(GetFilterInformation(dataset,"IsNotRecoded",false));
            this.IsNotInClosedStrata = Convert.ToBoolean(GetFilterInformation(dataset,"IsNotInClosedStrata",false));
          
            // Users and UserId are written by SaveToDataSet but not read here, so they do not
            // return through XML or Clone.
            FillStringCollection(dataset,InterviewersTable,InterviewerIds);
            FillStringCollection(dataset,ResultCodesTable,ResultCodes);
            FillStringCollection(dataset,LanguagesTable,Languages);

        }

        /// <summary>
        /// Clear empties every table, including the Filters row, so that row is recreated before
        /// any SetFilterInformation call; each collection then adds one row per value.
        /// </summary>
        protected void SaveToDataSet(DataSet dataset)
        {
            dataset.Clear();
     
            dataset.Tables[FiltersTable].Rows.Add(dataset.Tables[FiltersTable].NewRow());

            SetFilterInformation(dataset,"FilterID",filterid);
            SetFilterInformation(dataset,"ProjectID",projectid);
            SetFilterInformation(dataset, "FilterTitle", filtertitle);
            SetFilterInformation(dataset,"Equation",equation);
            SetFilterInformation(dataset,"ModifiedOn",modifiedon);
            SetFilterInformation(dataset,"RespondentCase",RespondentCase);
            SetFilterInformation(dataset,"LastCallStartDate",this.LastCallDateTime.StartDate());
            SetFilterInformation(dataset,"LastCallEndDate",this.LastCallDateTime.EndDate());
            SetFilterInformation(dataset,"LastCallStartTime",this.LastCallDateTime.StartTime());
            SetFilterInformation(dataset,"LastCallEndTime",this.LastCallDateTime.EndTime());
            SetFilterInformation(dataset,"IsNotRecoded",this.IsNotRecoded);
            SetFilterInformation(dataset,"IsNotInClosedStrata",this.IsNotInClosedStrata);
            FillCollectionTable(dataset, InterviewersTable, InterviewerIds);
            FillCollectionTable(dataset, ResultCodesTable, ResultCodes);
            FillCollectionTable(dataset, LanguagesTable, Languages);
            FillCollectionTable(dataset, UsersTable, Users);
            SetFilterInformation(dataset,"UserId",UserId);

        }

        /// <summary>
        /// The fresh DataSet's rows are cleared, and the XML is read with IgnoreSchema, so only
        /// tables and columns already in the resource schema are filled and anything else in the
        /// XML is dropped.
        /// </summary>
        internal void SetFilterDefinitionFromXML(string dataXML)
        {
            MemoryStream memorystream = new MemoryStream();
            StreamWriter sw = new StreamWriter(memorystream);
            sw.AutoFlush = true;
            sw.Write(dataXML);
            memorystream.Position = 0;
            DataSet dataset = CreateDefinitionDataSet();
            dataset.Clear();
            dataset.ReadXml(memorystream,XmlReadMode.IgnoreSchema);
            LoadFromDataSet(dataset);
           
            sw.Close();
            
        }

        internal FilterDefinition()
        {
            
        }

        /// <summary>
        /// GetXml returns the data without the schema, which suits SetFilterDefinitionFromXML since
        /// it supplies the schema itself.
        /// </summary>
        internal string GetXMLFilterDefinition()
        {
            DataSet newdataset = CreateDefinitionDataSet();
            SaveToDataSet(newdataset);
            return newdataset.GetXml();
        }

        internal DataSet GetFilterDefinitionDataSet()
        {
            DataSet newdataset = CreateDefinitionDataSet();
            SaveToDataSet(newdataset);
            return newdataset;
        }


        /// <summary>
        /// Reads only row 0 of Filters and returns defaultvalue when the table, its row, the column
        /// or a non-null value is missing; e.g. XML without an Equation element gives "".
        /// </summary>
        private object GetFilterInformation(DataSet dataset,string id,object defaultvalue)
        {
            if (!dataset.Tables.Contains(FiltersTable))
                return defaultvalue;
            if (dataset.Tables[FiltersTable].Rows.Count == 0)
                return defaultvalue;
            if (!dataset.Tables[FiltersTable].Columns.Contains(id))
                return defaultvalue;
            if (dataset.Tables[FiltersTable].Rows[0].IsNull(id))
                return defaultvalue;
            return dataset.Tables[FiltersTable].Rows[0][id];
        }


        private void SetFilterInformation(DataSet dataset,string id,object val)
        {
            // Row 0 must exist and the column must be in the schema; a name not in the table makes
            // the DataRow indexer throw.
            dataset.Tables[FiltersTable].Rows[0][id] = val;
            
        }

        internal int FilterID 
        {
            get { return filterid; }
            set { filterid = value; }
        }

        internal int ProjectID
        {
            get { return projectid; }
            set { projectid = value; }
        }

       
        internal string FilterTitle 
        {
            get { return filtertitle; }
            set { filtertitle = value; }
        }

        internal string Equation 
        {
            get { return equation; }
            set { equation = value; }
        }

        internal DateTime ModifiedOn
        {
            get { return modifiedon; }
            set { modifiedon = value; }
        }

        // The criteria of the survey data's respondent filter that the CATI parameters of the base
        // class do not hold; SqlFilterGenerator turns them into SQL.
        internal WhereConditionStringCollection Dispositions { get; set; } = new WhereConditionStringCollection();
        internal WhereConditionStringCollection EmailDistributionStatuses { get; set; } = new WhereConditionStringCollection();
        internal WhereConditionStringCollection Devices { get; set; } = new WhereConditionStringCollection();
        internal WhereConditionStringCollection Samples { get; set; } = new WhereConditionStringCollection();
        internal WhereConditionStringCollection Users { get; set; } = new WhereConditionStringCollection();
        internal int UserId { get; set; }
        /// <summary>The user's time zone itself, where the base class keeps a CATI time zone number.</summary>
        internal new TimeZoneInfo UserTimeZone { get; set; } = TimeZoneInfo.Utc;
        /// <summary>
        /// Unlike the collection properties, these range, list and exclusion properties have no
        /// initializer, so the reference-typed ones start null.
        /// </summary>
        internal ExclusionListEnum ExclusionList { get; set; }
        internal ExclusionListDataTypeEnum ExclusionListDataType { get; set; }
        internal bool ExclusionListCurrentSurvey { get; set; }
        internal List<CustomFieldCondition> ExclusionListCustomFields { get; set; }
        internal WhereConditionStringCollection TerminatedSurveyDispositions { get; set; } = new WhereConditionStringCollection();
        internal DayRange TerminatedSurveyRange { get; set; }
        internal DayRange StartedSurveyRange { get; set; }
        internal WhereConditionStringCollection EmailSentDistributions { get; set; } = new WhereConditionStringCollection();
        internal DayRange EmailSentRange { get; set; }
        internal WhereConditionStringCollection EmailReceivedDistributions { get; set; } = new WhereConditionStringCollection();
        internal WhereConditionStringCollection EmailNotReceivedDistributions { get; set; } = new WhereConditionStringCollection();
        internal NumberRange EmailNumberSentRange { get; set; }
        internal NumberRange SMSNumberSentRange { get; set; }
        internal DateTimeRange CompletedOn { get; set; } = new DateTimeRange();


    
        public override bool IsEmpty
        {
            get
            {
                // Empty only when the base criteria are empty and Equation is null or ""; an
                // equation of just spaces makes the filter non-empty.
                return
                    base.IsEmpty
                    &&                       
                    (!(!string.IsNullOrEmpty(equation)  ));                    
            }
        }

       

        #region ICloneable Members

       
        /// <summary>
        /// The clone gets only what passes through the DataSet: the scalar fields, last-call dates
        /// and times, the two flags, and the interviewer, result code and language IDs. Every other
        /// property keeps the new instance's default.
        /// </summary>
        public object Clone()
        {

            FilterDefinition objectclone = new FilterDefinition();

            DataSet newdataset = new DataSet();
            using (var stringreader = new MemoryStream())
            {
                string svalue = new ResourceManager(
                    Assembly.GetExecutingAssembly().GetName().Name + ".Respondent.FilterDataSetSchema",
                    this.GetType().Assembly).GetString("FilterDataSet");
                using (StreamWriter sey = new StreamWriter(stringreader))
                {
                    sey.AutoFlush = true;
                    sey.Write(svalue);
                    stringreader.Position = 0;

                    // No Filters row is added here because SaveToDataSet clears the tables and
                    // adds its own.
                    newdataset.ReadXmlSchema(stringreader);

                    this.SaveToDataSet(newdataset);
                    objectclone.LoadFromDataSet(newdataset);
                }
            }

            return objectclone;

        }

        #endregion
    }
}
