/*
 * Reads, creates, updates and deletes statistic records in the reporting database through RPT_sp_*
 * stored procedures. StatisticCollection plugs into the Collection base by supplying the full data
 * set and a factory that wraps each row in a Statistic, and its id lookups go through the base
 * GetObject with the StatisticId key. Each Statistic holds its row values, reloads them by id and
 * sends edits back, using its own Language, which defaults to the current data language.
 */
using System;
using System.Data;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
	[Serializable]
	public class StatisticCollection : Collection
	{
		/// <summary>
		/// Both data-set paths in this class rename the first result table to this name.
		/// </summary>
		private const string tableName = "Statistic";

		internal StatisticCollection() { }

		protected override Object CreateInstance(int _id, DataRow _dataRow)
		{
			return new Statistic(_id, _dataRow);
		}

		protected override DataSet ObjectDataSet
		{
			get
			{
				// This passes an empty @nvcFilter, where GetStatistic passes "StatisticId = N" to
				// narrow the result.
				DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetStatistic",
					new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
					new VxDbParameter(VxDbType.Sql, "@nvcFilter", "")});

				ds.Tables[0].TableName = tableName;
				return ds;
			}
		}

		public Statistic GetObject(int _id)
		{
			return GetObject(_id, "StatisticId") as Statistic;
		}

		/// <summary>
		/// Queries the database directly instead of going through the collection. An id of zero or
		/// below returns null, and any row count other than exactly one gives a Statistic built
		/// with a null row.
		/// </summary>
		public Statistic GetStatistic(int _id)
		{
			if (_id > 0)
			{
				VxDbClient dbClient = DbConnection.CreateReportingDbClient();

				string filter = "StatisticId = " + _id;
				DataSet ds = dbClient.ExecuteStoredProc("RPT_sp_GetStatistic",
					new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
					new VxDbParameter(VxDbType.Sql, "@nvcFilter", filter)});

				ds.Tables[0].TableName = tableName;

				DataRow dr = null;
				if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count == 1)
				{
					dr = ds.Tables[0].Rows[0];
				}

				return new Statistic(_id, dr);
			}
			else
			{
				return null;
			}
		}

		public Statistic Create(string _name, string _formula)
		{
			VxDbClient dbClient = DbConnection.CreateReportingDbClient();

			int iNewId = 0;
			VxDbParameter outParam = new VxDbParameter(VxDbType.Sql, "@iNewId", iNewId);
			outParam.Direction = ParameterDirection.Output;

			dbClient.ExecuteNonQueryStoredProc("RPT_sp_CreateStatistic",
				new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@nvcName", _name),
				new VxDbParameter(VxDbType.Sql, "@nvcFormula", _formula),
				new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Manager.CurrentDataLanguage),
				outParam});

			return GetObject((int)outParam.Value);
		}

		protected override void DeleteObject(int _objectId)
		{
			// Id 0 marks an object with no stored record, so nothing is sent to the database.
			if (_objectId == 0)
				return;

			VxDbClient dbClient = DbConnection.CreateReportingDbClient();
			dbClient.ExecuteStoredProc("RPT_sp_DeleteStatistic",
				new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iId", _objectId)});
		}
	}

	[Serializable]
	public class Statistic : Object
	{
		/// <summary>
		/// An empty string means "follow Manager.CurrentDataLanguage". Setting a value also clears
		/// the cached culture so that it gets rebuilt.
		/// </summary>
		private string _language = "";
		private System.Globalization.CultureInfo cultureInfo;

		internal Statistic(int _id, DataRow _dataRow)
			: base(_id, _dataRow)
		{
		}

		public string Language
		{
			get { if (_language == "") return Manager.CurrentDataLanguage; else return _language; }
			set { _language = value; cultureInfo = null; }
		}

		public string StatisticName
		{
			get { return Values["StatisticName"] as string; }
		}

		public string StatisticReportName
		{
			get { return Values["StatisticReportName"] as string; }
		}

		public string StatisticFormula
		{
			get { return Values["StatisticFormula"] as string; }
		}

		public string StatisticHorizontalTotalFormula
		{
			get { return Values["StatisticHorizontalTotalFormula"] as string; }
		}

		public string StatisticVerticalTotalFormula
		{
			get { return Values["StatisticVerticalTotalFormula"] as string; }
		}

		/// <summary>
		/// Maps "fr" to fr-CA, "de" to de-DE and any other language, such as "es", to en-CA. The
		/// culture is built once and kept until Language changes.
		/// </summary>
		private System.Globalization.CultureInfo CultureInfo
		{
			get
			{
				if (cultureInfo == null)
				{
					string cultureCode = "en-CA";
					string language = this.Language.ToLower();
					if ("fr" == language)
						cultureCode = "fr-CA";
					else if ("de" == language)
						cultureCode = "de-DE";
					cultureInfo = new System.Globalization.CultureInfo(cultureCode);
				}

				return cultureInfo;
			}
		}

		/// <summary>
		/// Does nothing for Id 0. Otherwise it sends all five texts and Language to
		/// RPT_sp_UpdateStatistic, and this method leaves Values unchanged.
		/// </summary>
		public void Update(string _name, string _reportName, string _formula, string _horizontalTotalFormula, string _verticalTotalFormula)
		{
			if (Id == 0)
				return;

			VxDbClient dbClient = DbConnection.CreateReportingDbClient();
			dbClient.ExecuteStoredProc("RPT_sp_UpdateStatistic",
				new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iStatisticId", this.Id),
				new VxDbParameter(VxDbType.Sql, "@nvcName", _name),
				new VxDbParameter(VxDbType.Sql, "@nvcReportName", _reportName),
				new VxDbParameter(VxDbType.Sql, "@nvcFormula", _formula),
				new VxDbParameter(VxDbType.Sql, "@nvcHorizontalTotalFormula", _horizontalTotalFormula),
				new VxDbParameter(VxDbType.Sql, "@nvcVerticalTotalFormula", _verticalTotalFormula),
				new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language)});
		}

		protected override void LoadFromDatabase()
		{
			if (Id == 0)
				return;

			// Filters by this Id in this object's Language, which can differ from the current data
			// language.
			DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetStatistic",
				new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language),
				new VxDbParameter(VxDbType.Sql, "@nvcFilter", "StatisticId = " + Id)});

			// Takes the first row, so a statistic missing from the database throws here.
			Values = ConvertDataRow(ds.Tables[0].Rows[0]);
		}


	}   // END class Statistic : Object

}
