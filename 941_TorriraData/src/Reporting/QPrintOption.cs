/*
 * Loads print options from the reporting database through the RPT_sp_GetQPrintOption stored
 * procedure. The collection fetches all of them in the current data language, and each
 * QPrintOption can reload its own row by id. QPrintOption exposes Name and a per-instance Language
 * that falls back to Manager.CurrentDataLanguage.
 */
using System;
using System.Data;
using System.Globalization;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
    [Serializable]
    public class QPrintOptionCollection : Collection
    {
        const string tableName = "QPrintOption";

        internal QPrintOptionCollection()
        {
        }

        protected override Object CreateInstance(int _id, DataRow _dataRow)
        {
            return new QPrintOption(_id, _dataRow);
        }

        /// <summary>
        /// The empty filter returns every option. The first table is renamed to QPrintOption.
        /// </summary>
        protected override DataSet ObjectDataSet
        {
            get
            {
                DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetQPrintOption",
                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
                    new VxDbParameter(VxDbType.Sql, "@nvcFilter", "")});
                ds.Tables[0].TableName = tableName;
                return ds;
            }
        }
        public new QPrintOption GetObject( int _id )
        {
            return GetObject( _id, "OptionId" ) as QPrintOption;
        }
    }

    [Serializable]
    public class QPrintOption : Object
    {
        CultureInfo cultureInfo = null;
        private string _language = "";
        /// <summary>
        /// Creates an option with Id 0 and no row. LoadFromDatabase skips Id 0, so such an instance
        /// is never filled from the database.
        /// </summary>
        public QPrintOption()
            : base(0, null)
        {
        }
        internal QPrintOption(int _id, DataRow _dataRow)
            : base(_id, _dataRow)
        {
        }
        public string Language
        {
            get { 
                if ( _language == "" )
                {
                    return Manager.CurrentDataLanguage;
                }
                return _language;
            }
            set { 
                _language = value;  cultureInfo = null;
            }
        }

        public string Name
        {
            get
            {
                return Values["OptionName"] as string;
            }
        }
        /// <summary>
        /// Chooses fr-CA for "fr", de-DE for "de" and en-CA otherwise, ignoring case. The culture
        /// is cached until Language is assigned.
        /// </summary>
        private CultureInfo CultureInfo
        {
            get  
            {
                if ( cultureInfo == null )
                {
                    string code = "en-CA";      // Default 
                    string language = Language.ToLower();
                    if ( "fr" == language )
                    {
                        code = "fr-CA";
                    }
                    else if ( "de" == language )
                    {
                        code = "de-DE";
                    }
                    cultureInfo = new CultureInfo(code);
                }
                return cultureInfo;
            }
        }

        /// <summary>
        /// Filters by "OptionId = " plus the id in this option's Language and takes the first
        /// returned row, so the option must exist.
        /// </summary>
        protected override void LoadFromDatabase()
        {
            if ( Id == 0 )
            {
                return;
            }
            DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetQPrintOption",
                new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language),
                new VxDbParameter(VxDbType.Sql, "@nvcFilter", "OptionId = " + Id.ToString())});
            Values = base.ConvertDataRow( ds.Tables[0].Rows[0] );
        }

    }
}
