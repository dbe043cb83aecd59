/*
 * Supplies the reporting collections for questionnaire groups and questionnaires, plus result-code
 * tables built for lists of projects. The group collection takes its rows from the directory
 * server's questionnaire groups, and each group exposes a data language and a matching culture.
 * The questionnaire collection has no data set of its own and creates questionnaires on demand.
 * For result codes it resolves each project to its questionnaire and runs one query per distinct
 * questionnaire for 'INT' question codes with labels. It merges those tables by Code as a union or
 * an intersect, puts a blank "no result code" row first, then appends codes found in each
 * project's Historic table. The public entry points can keep the result in the collection's cached
 * data set for 5 seconds and hand out copies.
 */
using System;
using System.Globalization;
using System.Data;
using Torrira.Common.DataAccessLayer;
using System.Collections.Generic;

namespace Torrira.Data.Reporting
{
  [Serializable]
  public class QuestionnaireGroupCollection : Collection
  {
    private const string tableName = "ProjectGroup";

    internal QuestionnaireGroupCollection()
    {
    }
    /// <summary>
    /// Called by the base collection to turn one data row into a group object.
    /// </summary>
    protected override Object CreateInstance(int _id, DataRow _dataRow)
    {
      return new QuestionnaireGroup(_id, _dataRow);
    }


    /// <summary>
    /// Returns null when no directory server client exists; otherwise wraps the questionnaire-type
    /// groups in a new DataSet.
    /// </summary>
    protected override DataSet ObjectDataSet
    {
        get
        {
            if (Manager.DirectoryServerClient == null)
            {
                return null;
            }
            ReportLog.Logger.Trace("QuestionnaireGroup ObjectDataSet Started! ");

            DateTime time = DateTime.Now;
            DataTable details = Manager.DirectoryServerClient.GetGroups((uint)0, DirectoryServer.DSItemType.Questionnaire, true).GetDataTable();
            // Select() takes a snapshot of the rows, so ParentId can be changed while looping; a
            // row whose ParentId matches no ID in the same table gets DBNull. For example, a group
            // with ParentId 7 becomes a root when no row has ID 7.
            foreach (DataRow _dr in details.Select())
            {
                if (details.Select("ID = " + _dr["ParentId"]?.ToString()).Length == 0)
                {
                    _dr["ParentId"] = DBNull.Value;
                }
            }
            if (details == null)
            {
                ReportLog.Logger.Trace("QuestionnaireGroup ObjectDataSet duration: " + Manager.GetEllapsedTimeString(time));
                return null;
            }
            // DataTable can belong to only one DataSet, so Add requires that details is not
            // already in another one.
            DataSet ds = new DataSet();
            ds.Tables.Add(details);
            ReportLog.Logger.Trace("QuestionnaireGroup ObjectDataSet duration: " + Manager.GetEllapsedTimeString(time));

            return ds;
        }
    }


    /// <summary>
    /// Delegates to the base lookup, matching _id against the QuestionnaireGroupId column.
    /// </summary>
    public QuestionnaireGroup GetObject(int _id)
    {
      return base.GetObject(_id, "QuestionnaireGroupId") as QuestionnaireGroup;
    }

  }

  [Serializable]
  public class QuestionnaireGroup : Reporting.Object
  {
    internal QuestionnaireGroup(int _id, DataRow _dataRow): base(_id, _dataRow)
    {
    }

    /// <summary>
    /// Empty means not set, in which case Language reports Manager.CurrentDataLanguage.
    /// </summary>
    private string _language = "";

    public string Language
    {
      get 
      {
        return (_language == "" ? Manager.CurrentDataLanguage : _language);
      }
      set
      {
        // reset the culture info so it's reloaded  in language changed.
        _language = value;
        // Clearing the cached culture makes the next CultureInfo read rebuild it from the new
        // language.
        cultureInfo = null;
      }
    }
    public string CommandCenterQuestionnaireName
    {
        get
        {
            return Values["CommandCenterQuestionnaireName"] as string;
        }
    }

    private CultureInfo cultureInfo;  

    /// <summary>
    /// Built once and reused until Language is set; the comparison ignores case, so "FR" gives
    /// fr-CA, "DE" gives de-DE, and every other language gives en-CA.
    /// </summary>
    private CultureInfo CultureInfo
    {
      get
      {
        if (cultureInfo == null)
        {
          string culture = "en-CA";
          string lg = Language.ToLower();
          if ("fr" == lg)
          {
            culture = "fr-CA";
          }
          else if ("de" == lg)
          {
            culture = "de-DE";
          }
          cultureInfo = new CultureInfo(culture);
        }
        return cultureInfo;
      }
    }

  }

  [Serializable]
  public class QuestionnaireCollection : Collection
  {
    internal QuestionnaireCollection()
    {
    }

    /// <summary>
    /// Also used by GetObject with a null row.
    /// </summary>
    protected override Object CreateInstance(int _id, DataRow _dataRow)
    {
      return new Questionnaire(_id, _dataRow);
    }

    public DataSet GetResultCodesForProject(int _projectId)
    {
      return GetResultCodesForProject( _projectId, false);
    }

    /// <summary>
    /// A single project goes through the list overload, so both paths share the same merge,
    /// blank-row and history logic.
    /// </summary>
    public DataSet GetResultCodesForProject(int _projectId, bool _useIntersect)
    {
      List<int> projectIds = new List<int>(new int[] { _projectId });
      return GetResultCodesForProjects(projectIds, _useIntersect);
    }


    public DataSet GetResultCodesForProjects(List<int> _projectIds)
    {
      return GetResultCodesForProjects(_projectIds, false);
    }
      
    /// <summary>
    /// IntersectTableRows was used to identified whether the codes are common in all projects.
    /// but does not give us all the result codes we want if they were not in both project. the merge actually includes the union of it.
    /// </summary>
    public DataSet GetResultCodesForProjects(List<int> _projectIds, bool _useIntersect)
    {
        // Both a null and an empty project list yield null before any caching or database work.
        ReportLog.Logger.Trace("Questionnaire: GetResultCodesForProjects started. ");
        if (_projectIds == null || _projectIds.Count == 0)
        {
            ReportLog.Logger.Trace("Questionnaire: GetResultCodesForProjects started. Projects not found.");
            return null;
        }

        // Under the lock the cached set is rebuilt when empty or older than 5 seconds, and
        // otherwise reused. The cache holds one result whatever project ids or intersect flag are
        // passed, so a second call within 5 seconds returns the first call's codes.
        if (Manager.ObjectCachingEnabled)
        {
            DataSetCaching set = this.CachedDataSet;
            lock (set)
            {
                int cachingIntervalSeconds = 5;
                TimeSpan timeSpan = DateTime.Now - set.Time;
                if (set.DataSet == null || timeSpan.TotalSeconds > cachingIntervalSeconds)
                {
                    set.DataSet = new DataSet();
                    set.DataSet.Tables.Add(GetProjectResultCodes(_projectIds, _useIntersect));
                    // Only the cached path puts a primary key on Code; the uncached path returns
                    // the table without one.
                    set.DataSet.Tables[0].PrimaryKey = new DataColumn[1] { set.DataSet.Tables[0].Columns["Code"] };
                    set.Time = DateTime.Now;
                }
                if (set.DataSet != null)
                {
                    ReportLog.Logger.Trace("Questionnaire: GetResultCodesForProjects done. ");
                    // A copy is returned so callers can change their data set without altering the
                    // cached one.
                    return set.DataSet.Copy();
                }
                else
                {
                    ReportLog.Logger.Trace("Questionnaire: GetResultCodesForProjects done. No result codes found.");
                    return null;
                }
            }
        }
        else
        {
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(GetProjectResultCodes(_projectIds, _useIntersect));
            ReportLog.Logger.Trace("Questionnaire: GetResultCodesForProjects done. Caching disabled.");
            return dataSet;
        }

      
    }
     
    /// <summary>
    /// For each project, lists the distinct HisResult values of that project's Historic table. Each
    /// value is labelled with the translated "UnknownResultCode" text, in the same four columns as
    /// the questionnaire queries, so the rows can later be appended to them.
    /// </summary>
    private DataTable GetProjectHistoryResultCodes(List<int> _projectIds, bool _useIntersect)
    {
        ReportLog.Logger.Trace("Questionnaire: GetProjectHistoryResultCodes started. ");
        if (_projectIds == null || _projectIds.Count == 0)
        {
            ReportLog.Logger.Trace("Questionnaire: GetProjectHistoryResultCodes started. Projects not found");
            return null;
        }
        string strSql = "";
        string strFullDbName;
        DataSet ds = new DataSet();
          VxDbClient dbconnection = DbConnection.CreateTorriraSystemDbClient();
        try
        {
            foreach (int projectId in _projectIds)
            {
                strFullDbName = DbConnection.GetProjectFullDbName(projectId);

                strSql = @"SELECT DISTINCT Code, MAX(Text) AS Label, (Code + '  ' + MAX(Text)) AS CodeText,
      (CASE WHEN Count(Text)>1 THEN 1 ELSE 0 END) AS HasProjectConflicts
      FROM (
            SELECT DISTINCT HisResult AS Code, 
                '" + (Manager.SessionInformationProvider.Translate("UnknownResultCode") ?? "").Replace("'", "''") + @"' AS Text 
                FROM " + strFullDbName + @".dbo.Historic WHERE HisResult IN (
                     SELECT DISTINCT HisResult FROM " + strFullDbName + @".dbo.Historic ) GROUP BY HisResult 
           ) data
      GROUP BY Code";

                DataSet dsProject = dbconnection.ExecuteQuery(strSql);

                // The first project's table seeds the result; each later project is merged into it
                // by Code.
                if (ds.Tables.Count == 0)
                {
                    ds.Tables.Add(dsProject.Tables[0].Copy());
                }
                else
                {
                    if (_useIntersect)
                    {
                        DataUtils.IntersectTableRows(ds.Tables[0], dsProject.Tables[0], "Code");
                    }
                    else
                    {
                        // Union: only codes not yet present are added, by position in the order
                        // Code, Label, CodeText, HasProjectConflicts, so the seed table's columns
                        // must follow that order. Seeds {A,B} and then {B,C} give {A,B,C}.
                        foreach (DataRow _dr in dsProject.Tables[0].Rows)
                        {
                            if (ds.Tables[0].Select("Code = '" + _dr["Code"].ToString() + "'").Length == 0)
                            {
                                ds.Tables[0].Rows.Add( new object[] { _dr["Code"], _dr["Label"], _dr["CodeText"], _dr["HasProjectConflicts"] });
                            }
                        }
                    }
                }
            }
            ReportLog.Logger.Trace("Questionnaire: GetProjectHistoryResultCodes done. ");
            // The list is non-empty here, so at least one table exists to copy.
            return ds.Tables[0].Copy();
        }
        finally
        {
            // Runs even when a query throws, so the client is always closed and disposed.
            dbconnection.CloseConnection();
            dbconnection.Dispose();
        }

       


    }


    /// <summary>
    /// Imports source rows whose Code is not yet in the destination; an existing code keeps its
    /// first label. ImportRow copies values into the destination's schema.
    /// </summary>
    private void AppendTableRows(DataTable _dtDest, DataTable _dt)
    {
        ReportLog.Logger.Trace("Questionnaire: AppendTableRows started. ");
        string dtPK = "Code";
        foreach (DataRow _dr in _dt.Rows)
        {
            if (_dtDest.Select(dtPK + "='" + _dr[dtPK].ToString() + "'").Length == 0)
            {
                _dtDest.ImportRow(_dr);
            }
        }
        ReportLog.Logger.Trace("Questionnaire: AppendTableRows done. ");
    }

    private DataTable GetProjectResultCodes(List<int> _projectIds, bool _useIntersect)
    {
        ReportLog.Logger.Trace("Questionnaire: GetProjectResultCodes started. ");
      if (_projectIds == null || _projectIds.Count == 0)
      {
          ReportLog.Logger.Trace("Questionnaire: GetProjectResultCodes done. Projects not found.");
          return null;
      }
      VxDbClient dbconnection = DbConnection.CreateTorriraSystemDbClient();

      ReportLog.Logger.Trace("Questionnaire GetProjectResultCodes Step 1 Started! ");
      DateTime time = DateTime.Now;
      string strFirstQuestionnaireId = "";
        string strSql = "";
        List<string> questionnaireList = new List<string>();
      string questIdString = string.Empty;
        string strQuestionnaireIds = string.Empty;
        string strCodeFilterString = string.Empty;
        DataSet ds = new DataSet();

        // Step 1: projects without a questionnaire are skipped, and a questionnaire shared by
        // several projects is listed once. Projects mapping to 12, 12 and 15 give "12,15" and
        // "dbo.GetFirstLanguageCode(12), dbo.GetFirstLanguageCode(15)".
        foreach (int _projectId in _projectIds)
        {
            DirectoryServer.IVxProject detail = Manager.DirectoryServerClient.GetProject((uint)_projectId);
            var detailShortcut = detail.Questionnaire();
            if (detailShortcut != null)
            {
                questIdString = detailShortcut.ID.ToString();
                if (!questionnaireList.Contains(questIdString))
                {
                    questionnaireList.Add(questIdString);

                    if (strQuestionnaireIds.Length > 0)
                    {
                        strQuestionnaireIds += ",";
                        strCodeFilterString += ", ";
                    }
                    strQuestionnaireIds += questIdString;
                    strCodeFilterString += "dbo.GetFirstLanguageCode(" + questIdString + ")";
                }
            }
        }
        ReportLog.Logger.Trace("Questionnaire GetProjectResultCodes Step 1 duration: " + Manager.GetEllapsedTimeString(time));

        ReportLog.Logger.Trace("Questionnaire GetProjectResultCodes Step 2 Started! ");
        // Step 2: for each questionnaire, selects the 'INT' codes it has, with label text from any
        // listed questionnaire in those first-language codes. HasProjectConflicts is 1 when
        // Count(Text) for a code exceeds one.
        foreach (string questionnaireId in questionnaireList)
      {
        // strFirstQuestionnaireId is only set here; the first listed id is kept.
        if (string.IsNullOrEmpty(strFirstQuestionnaireId))
        {
          strFirstQuestionnaireId = questionnaireId;
        }

          strSql = @"SELECT DISTINCT Code, MAX(Text) AS Label, (Code + '  ' + MAX(Text)) AS CodeText,
    (CASE WHEN Count(Text)>1 THEN 1 ELSE 0 END) AS HasProjectConflicts
    from (
   SELECT DISTINCT cast(QuestionCode.Code as nvarchar) AS Code, Max(cast(LabelContent.Text as nvarchar(4000))) AS Text
      FROM QuestionCode
      LEFT OUTER JOIN LabelContent ON QuestionCode.Questionnaire = LabelContent.Questionnaire AND QuestionCode.Label = LabelContent.Id
      WHERE QuestionCode.Questionnaire in (" + strQuestionnaireIds + @")
      AND QuestionCode.Alias = 'INT'
      AND LabelContent.Language in (" + strCodeFilterString + @")
      AND QuestionCode.Code IN (
        SELECT DISTINCT cast(QuestionCode.Code as nvarchar) AS Code
       FROM QuestionCode 
        WHERE QuestionCode.Questionnaire=" + questionnaireId + @"
       AND QuestionCode.Alias = 'INT'
        GROUP BY QuestionCode.Code )
   GROUP BY QuestionCode.Code
  ) data GROUP BY Code";
        DataSet dataSet = dbconnection.ExecuteQuery(strSql);
        // time is not reset between steps, so every logged duration counts from the start of Step
        // 1.
        ReportLog.Logger.Trace("Questionnaire GetProjectResultCodes Step 2 duration: " + Manager.GetEllapsedTimeString(time));

        ReportLog.Logger.Trace("Questionnaire GetProjectResultCodes Step 3 Started! ");
        // Step 3: the first questionnaire's table seeds the result, and later ones are intersected
        // or unioned by Code as in GetProjectHistoryResultCodes.
        if (ds.Tables.Count == 0)
        {
          ds.Tables.Add(dataSet.Tables[0].Copy());
        }
        else
        {
          if (_useIntersect)
          {
            DataUtils.IntersectTableRows(ds.Tables[0], dataSet.Tables[0], "Code");
          }
          else
          {
            foreach (DataRow _dr in dataSet.Tables[0].Rows)
            {
              if (ds.Tables[0].Select("Code = '" + _dr["Code"].ToString() + "'").Length == 0)
              {
                  ds.Tables[0].Rows.Add(new object[] { _dr["Code"], _dr["Label"], _dr["CodeText"], _dr["HasProjectConflicts"] });
              }
            }
          }
        }
        ReportLog.Logger.Trace("Questionnaire GetProjectResultCodes Step 3 duration: " + Manager.GetEllapsedTimeString(time));
      }

      // inserting "" here after programming intersect is fine. we don't want to show that value in the multilanguages
      // we don't decide here wether we will intersect results or not. there is other masters page rmethod for that.
      if (ds.Tables[0].Select("Code = ''").Length == 0)
      {
          // Inserted at index 0 so the blank code lists first; label and code text both take the
          // translated "NoResultCode" text, and HasProjectConflicts is 0.
          DataRow _dr = ds.Tables[0].NewRow();
          _dr[0] = "";
          _dr[1] = Manager.Translate("NoResultCode");
          _dr[2] = Manager.Translate("NoResultCode");
          _dr[3] = 0;
          ds.Tables[0].Rows.InsertAt(_dr, 0);
      }


      // History codes run through the same intersect or union across projects and are then added
      // only where their Code is not yet present, so questionnaire labels take precedence.
      DataTable historyResultCodes = GetProjectHistoryResultCodes(_projectIds, _useIntersect);
      if (historyResultCodes != null)
      {
          if (ds.Tables.Count == 0)
          {
              ds.Tables.Add(historyResultCodes);
          }
          else
          {
              AppendTableRows(ds.Tables[0], historyResultCodes);
          }
      }
      ReportLog.Logger.Trace("Questionnaire GetProjectResultCodes duration: " + 
          Manager.GetEllapsedTimeString(time));
      // A copy is returned, detached from the local data set.
      return ds.Tables[0].Copy() ;
    }

    /// <summary>
    /// No backing table: questionnaires are not loaded as a collection, and GetObject builds them
    /// on demand.
    /// </summary>
    protected override DataSet ObjectDataSet
    {
      get
      {
        return null;
      }
    }
  

    public Questionnaire GetObject(int _id)
    {
      // Creates a new instance on each call with a null row; no lookup or existence check takes
      // place.
      return CreateInstance(_id, null) as Questionnaire;
    }

    public DataSet GetResultCodesForProjectsWithLanguage(List<int> _projectIds, string _language)
    {
      return GetResultCodesForProjectsWithLanguage(_projectIds, _language, false);
    } // GetResultCodesForProjectsWithLanguage

    /// <summary>
    /// Same shape as GetResultCodesForProjects, but labels come only in the given language.
    /// </summary>
    public DataSet GetResultCodesForProjectsWithLanguage(List<int> _projectIds, string _language, bool _useIntersect)
    {
        ReportLog.Logger.Trace("Questionnaire: GetResultCodesForProjectsWithLanguage started. ");
        if (_projectIds == null || _projectIds.Count == 0)
        {
            ReportLog.Logger.Trace("Questionnaire: GetResultCodesForProjectsWithLanguage done. Projects not found.");
            return null;
        }

        if (Manager.ObjectCachingEnabled)
        {
            DataSetCaching set = this.CachedDataSet;
            set.DataSet = null;
            // Under the lock the set is rebuilt when empty or older than 5 seconds, keyed on Code
            // and stamped with the current time, and a copy is returned.
            lock (set)
            {
                int cachingIntervalSeconds = 5;
                TimeSpan timeSpan = DateTime.Now - set.Time;
                if (set.DataSet == null || timeSpan.TotalSeconds > cachingIntervalSeconds)
                {
                    set.DataSet = new DataSet();
                    set.DataSet.Tables.Add(GetProjectLanguageResultCodes(_projectIds, _language, _useIntersect));
                    set.DataSet.Tables[0].PrimaryKey = new DataColumn[1] { set.DataSet.Tables[0].Columns["Code"] };
                    set.Time = DateTime.Now;
                }
                if (set.DataSet != null)
                {
                    ReportLog.Logger.Trace("Questionnaire: GetResultCodesForProjectsWithLanguage done. ");
                    return set.DataSet.Copy();
                }
                else
                {
                    ReportLog.Logger.Trace("Questionnaire: GetResultCodesForProjectsWithLanguage done. No result codes found.");
                    return null;
                }
            }
        }
        else
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(GetProjectLanguageResultCodes(_projectIds, _language, _useIntersect));
            ReportLog.Logger.Trace("Questionnaire: GetResultCodesForProjectsWithLanguage done. Object Cashing Disabled.");
            return ds;
        }
    } // GetResultCodesForProjectsWithLanguage

    /// <summary>
    /// Mirrors GetProjectResultCodes, except that labels are filtered by one explicit language
    /// rather than each questionnaire's first language.
    /// </summary>
    private DataTable GetProjectLanguageResultCodes(List<int> _projectIds, string _language, bool _useIntersect)
    {
        ReportLog.Logger.Trace("Questionnaire: GetProjectResultCodes started. ");
      if (_projectIds == null || _projectIds.Count == 0)
      {
        return null;
      }
      VxDbClient dbconnection = DbConnection.CreateTorriraSystemDbClient();

      DateTime time = DateTime.Now;
        string strSql = "";
        List<string> questionnaireList = new List<string>();
      string questIdString = string.Empty;
        string strQuestionnaireIds = "";
        DataSet ds = new DataSet();

        foreach (int _projectId in _projectIds)
        {
            // Resolves each project straight to its questionnaire id; repeated ids are listed
            // once, as in GetProjectResultCodes.
            questIdString = Manager.DirectoryServerClient.GetProject((uint)_projectId).Questionnaire().ID.ToString();
            if (!questionnaireList.Contains(questIdString))
            {
                questionnaireList.Add(questIdString);

                if (strQuestionnaireIds.Length > 0)
                {
                    strQuestionnaireIds += ",";
                }
                strQuestionnaireIds += questIdString;
            }
        }

        foreach (string questionnaireId in questionnaireList)
        {
          // Per questionnaire: its 'INT' codes, with label text in _language drawn from any listed
          // questionnaire; quotes in the language are doubled, and null becomes an empty literal.
          strSql = @"SELECT DISTINCT Code, MAX(Text) AS Label, (Code + '  ' + MAX(Text)) AS CodeText,
    (CASE WHEN Count(Text)>1 THEN 1 ELSE 0 END) AS HasProjectConflicts
  from (
   SELECT DISTINCT cast(QuestionCode.Code as nvarchar) AS Code, Max(cast(LabelContent.Text as nvarchar(4000))) AS Text
      FROM QuestionCode
      LEFT OUTER JOIN LabelContent ON QuestionCode.Questionnaire = LabelContent.Questionnaire AND QuestionCode.Label = LabelContent.Id
      WHERE QuestionCode.Questionnaire in (" + strQuestionnaireIds + @")
      AND (QuestionCode.Alias = 'INT')
      AND (LabelContent.Language = '" + (_language ?? "").Replace("'", "''") + @"' )
      AND QuestionCode.Code IN (
        SELECT DISTINCT cast(QuestionCode.Code as nvarchar) AS Code 
         FROM QuestionCode  
          WHERE QuestionCode.Questionnaire=" + questionnaireId + @" 
         AND (QuestionCode.Alias = 'INT') 
          GROUP BY QuestionCode.Code )
      GROUP BY QuestionCode.Code 
   ) data GROUP BY Code";
        DataSet dataSet = dbconnection.ExecuteQuery(strSql);
          
        // Seed on the first questionnaire, then intersect or union by Code as in the other
        // result-code builders.
        if (ds.Tables.Count == 0)
        {
          ds.Tables.Add(dataSet.Tables[0].Copy());
        }
        else
        {
          if (_useIntersect)
          {
            
            DataUtils.IntersectTableRows(ds.Tables[0], dataSet.Tables[0], "Code"); 
          }
          else
          {
              foreach (DataRow _dr in dataSet.Tables[0].Rows)
              {
                  if (ds.Tables[0].Select("Code = '" + _dr["Code"].ToString() + "'").Length == 0)
                  {
                      ds.Tables[0].Rows.Add(new object[] { _dr["Code"], _dr["Label"], _dr["CodeText"], _dr["HasProjectConflicts"] });
                  }
              }

          }
        }
      }


      // inserting "" here after programming intersect is fine. we don't want to show that value in the multilanguages
      // we don't decide here wether we will intersect results or not. there is other masters page rmethod for that.
      if (ds.Tables[0].Select("Code = ''").Length == 0)
      {
          // Same blank first row as in GetProjectResultCodes, added only when no row has Code "".
          DataRow _dr = ds.Tables[0].NewRow();
          _dr[0] = "";
          _dr[1] = Manager.Translate("NoResultCode");
          _dr[2] = Manager.Translate("NoResultCode");
          _dr[3] = 0;
          ds.Tables[0].Rows.InsertAt(_dr, 0);
      }

      // Project history codes are appended last, and only those whose Code is not already listed.
      DataTable historyResultCodes = GetProjectHistoryResultCodes(_projectIds, _useIntersect);
      // Adding hisResult codes
      if (historyResultCodes != null)
      {
          if (ds.Tables.Count == 0)
          {
              ds.Tables.Add(historyResultCodes);
          }
          else
          {
              AppendTableRows(ds.Tables[0], historyResultCodes);
          }
      }    
      ReportLog.Logger.Trace("Questionnaire GetProjectLanguageResultCodes duration: " + Manager.GetEllapsedTimeString(time));
      return ds.Tables[0].Copy();
    }
    

    
  } // QuestionnaireCollection
} // namespace
