/*
 * Produces report DataSets of interviewers from two sources: the directory server client, which
 * supplies user groups, lists and their members, and SQL queries on the system and per-project
 * databases, which supply agent names, historic interviewer codes and agent sessions. The public
 * GetInterviewers overloads all reach the list-and-flag version, which may cache through
 * CachedDataSet and then calls GetProjectInterviewers to choose either a stored-procedure union or
 * a generated temp-table intersection. GetInterviewerLists and GetInterviewersFromList work only
 * through the directory client; the latter also prefixes names with agent names from TblAgents.
 * When several projects are given, results are combined by ID as a union or an intersection.
 */
using Torrira.Common.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Torrira.Data.Reporting
{
    [Serializable]
    public class InterviewerCollection : Collection
    {
        private const string tableName = "Interviewer";

        /// <summary>
        /// Initial Constructor
        /// </summary>
        internal InterviewerCollection()
        {
        }
       
        #region Overrides

        /// <summary>
        /// Wraps an id and its data row in an Interviewer; this overrides the collection's instance
        /// factory.
        /// </summary>
        protected override Object CreateInstance(int _id,
            DataRow _dataRow)
        {
            return new Interviewer(_id, _dataRow);
        }

        /// <summary>
        /// Gets the interviewers.
        /// </summary>
        /// <param name="_projectId">The _project id.</param>
        /// <returns></returns>
        public DataSet GetInterviewers(int _projectId)
        {
            // Single-project call with the flag off.
            return GetInterviewers(_projectId, false);
        }

        /// <summary>
        /// Gets the interviewers.
        /// </summary>
        /// <param name="_projectId">The _project id.</param>
        /// <param name="_isGeneric">if set to <c>true</c> [_is generic].</param>
        /// <returns>System.Data.DataSet</returns>
        public DataSet GetInterviewers(int _projectId, bool _isGeneric)
        {
            // The single id becomes a one-item list, and _isGeneric is passed on as the intersect
            // flag.
            List<int> projectIds = new List<int> { _projectId };

            return GetInterviewers(projectIds, _isGeneric);
        }

        /// <summary>
        /// Gets the interviewers.
        /// </summary>
        /// <param name="_projectIds">The _project ids.</param>
        /// <returns></returns>
        public DataSet GetInterviewers(List<int> _projectIds)
        {
            // Defaults to combining several projects as a union rather than an intersection.
            return GetInterviewers(_projectIds, false);
        }

        /// <summary>
        /// Gets the interviewers.
        /// </summary>
        /// <param name="_projectIds">The _project ids.</param>
        /// <param name="_useIntersect">if set to <c>true</c> [_use intersect].</param>
        /// <returns></returns>
        public DataSet GetInterviewers(List<int> _projectIds, bool _useIntersect)
        {
            // A null list returns null before the cache is touched; an empty list continues and
            // gets null from GetProjectInterviewers.
            if (_projectIds == null)
            {
                return null;
            }

            if (Manager.ObjectCachingEnabled)
            {
                // Locking on the cache holder means only one caller at a time checks its age,
                // refills it or copies it.
                lock (CachedDataSet)
                {
                    int refreshSeconds = 5;
                    TimeSpan ts = DateTime.Now - CachedDataSet.Time;

                    // The cached set is reused while it is younger than five seconds. A call four
                    // seconds after a fill gets a copy of it; a call six seconds after runs the
                    // queries again. A null set is always requeried, whatever its timestamp.
                    if (CachedDataSet.DataSet == null || ts.TotalSeconds > refreshSeconds)
                    {
                        CachedDataSet.DataSet = GetProjectInterviewers(_projectIds, _useIntersect);
                        if (CachedDataSet.DataSet != null)
                        {
                            // Setting Id as the primary key of the first table lets row lookups by
                            // key work on the copies handed out.
                            CachedDataSet.DataSet.Tables[0].PrimaryKey = new DataColumn[] { CachedDataSet.DataSet.Tables[0].Columns["Id"] };
                        }
                        CachedDataSet.Time = DateTime.Now;
                    }
                    if (CachedDataSet.DataSet != null)
                    {
                        // A copy is returned so callers can change their result without altering
                        // the shared cached set.
                        return CachedDataSet.DataSet.Copy();
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                // With caching off, every call queries the databases directly.
                return GetProjectInterviewers(_projectIds, _useIntersect);
            }
        }

        /// <summary>
        /// Gets the interviewer lists.
        /// </summary>
        /// <param name="_projectIds">The _project ids.</param>
        /// <returns></returns>
        public DataSet GetInterviewerLists(List<int> _projectIds)
        {
            // Defaults to a union of the projects' lists.
            return GetInterviewerLists(_projectIds, false);
        }
        /// <summary>
        /// Gets the interviewer lists.
        /// </summary>
        /// <param name="_projectIds">The _project ids.</param>
        /// <param name="_useIntersect">if set to <c>true</c> [_use intersect].</param>
        /// <returns>DataSet</returns>
        public DataSet GetInterviewerLists(List<int> _projectIds, bool _useIntersect)
        {
            // For each project, the directory server's alias references are read and only the
            // user-group items are kept, as ID/Name rows. The first project's table seeds the
            // result. Each later table is merged into it by ID through DataUtils, intersected when
            // _useIntersect is set and appended otherwise.
            DateTime start_time = System.DateTime.Now;
            ReportLog.Logger.Trace("Interviewer GetInterviewerLists Started! ");

            DataSet interviewerLists = new DataSet();
            foreach (int _projectId in _projectIds)
            {
                // The directory client takes unsigned ids.
                uint _project_id = (uint)_projectId;
                List<uint> listReferences = Manager.DirectoryServerClient.GetProjectAliasesReferences(_project_id);
                // A fresh two-column table is built for each project, so the merge always compares
                // like schemas.
                DataTable dt = getInterviewerListsSchema();

                foreach (uint _id in listReferences)
                {
                    DirectoryServer.DirectoryItem __t = Manager.DirectoryServerClient.GetItem(_id);
                    if (__t.Type == DirectoryServer.VxItemType.TYPE_USERGROUP)
                    {
                        DataRow dr = dt.NewRow();
                        dr["ID"] = __t.ID.ToString();
                        dr["Name"] = __t.Name;
                        dt.Rows.Add(dr);
                    }
                }
                // The first table is added as is; from the second project on, the merge mode
                // applies.
                if (interviewerLists.Tables.Count == 0)
                {
                    interviewerLists.Tables.Add(dt);
                }
                else if (_useIntersect)
                {
                    DataUtils.IntersectTableRows(interviewerLists.Tables[0], dt, "ID");
                }
                else
                {
                    DataUtils.AppendTableRows(interviewerLists.Tables[0], dt, "ID");
                }
            }
            // No table is added only when _projectIds is empty, and that case yields null.
            if (interviewerLists.Tables.Count == 0)
            {
                ReportLog.Logger.Trace("Interviewer GetInterviewerLists duration: " + Manager.GetEllapsedTimeString(start_time));
                return null;
            }

            ReportLog.Logger.Trace("Interviewer GetInterviewerLists duration: " + Manager.GetEllapsedTimeString(start_time));
            return interviewerLists;
        }

        /// <summary>
        /// Lists the members of one directory list as ID/Name rows, then prefixes each name with
        /// the matching agent's full name when TblAgents has one. Returns null when there is no
        /// directory client or the list has no items.
        /// </summary>
        public DataSet GetInterviewersFromList(Int32 _listId)
        {
            if (Manager.DirectoryServerClient == null)
            {
                return null;
            }

            ReportLog.Logger.Trace("Interviewer GetInterviewersFromList Started! ");
            DateTime start_time = System.DateTime.Now;

            // The items come back as a table with ItemType, ID and Name columns.
            DataTable users_groups = Manager.DirectoryServerClient.GetItems((uint)_listId).GetDataTable();

            DataTable interviewerList = getInterviewerListsSchema();
            foreach (DataRow dr in users_groups.Rows)
            {
                uint itemType = Convert.ToUInt32(dr["ItemType"]);

                uint _id = Convert.ToUInt32(dr["ID"]);

                DataRow newRow = interviewerList.NewRow();

                // Users go in directly. Every other item type is treated as an alias and resolved
                // through GetAliasRefDesc, so the row holds the referenced item's ID and name
                // rather than the alias's own.
                if (itemType == DirectoryServer.VxItemType.TYPE_USER)//user
                {
                    newRow["ID"] = _id.ToString();
                    newRow["Name"] = dr["Name"].ToString();
                    interviewerList.Rows.Add(newRow);
                }
                else//alias
                {
                    DirectoryServer.DirSrvCDLL.DSC_ITEM_STRUCT str = Manager.DirectoryServerClient.GetAliasRefDesc(_id);

                    newRow["ID"] = str.ID.ToString();
                    newRow["Name"] = str.Name;
                    interviewerList.Rows.Add(newRow);
                }
            }

            // An empty list returns null before any database connection is opened.
            if (interviewerList.Rows.Count == 0)
            {
                ReportLog.Logger.Trace("Interviewer GetInterviewersFromList duration: " + Manager.GetEllapsedTimeString(start_time));
                return null;
            }

            string query = string.Empty;

            // Loads every agent whose trimmed first and last names are not both blank, with
            // IntName built as "First Last".
            query = "select k_id,        ltrim(rtrim(isnull(TA.firstname,''))) + ' ' + ltrim(rtrim(isnull(TA.lastName,''))) as IntName        FROM     TblAgents TA         Where    ltrim(rtrim(isnull(TA.firstname,'') + isnull(TA.lastName,''))) <> '' ";

            VxDbClient sysSql = DbConnection.CreateTorriraSystemDbClient();
            try
            {
                DataSet ds = sysSql.ExecuteQuery(query);

                foreach (DataRow dr in interviewerList.Rows)
                {
                    // The ID is the decimal text of an unsigned id, so it works as a numeric
                    // filter against k_id. Only a single match renames the row. For example, a
                    // directory name "u42" with an agent row becomes "(u42) First Last". Rows with
                    // no match keep the plain directory name.
                    DataRow[] rows = ds.Tables[0].Select("k_id = " + dr["ID"].ToString());
                    if (rows.Length == 1)
                    {
                        dr["Name"] = "(" + dr["Name"]?.ToString() + ") " + rows[0]["IntName"]?.ToString();
                    }
                }
            }
            finally
            {
                sysSql.CloseConnection();
                sysSql.Dispose();
            }
            DataSet interviewers = new DataSet();
            interviewers.Tables.Add(interviewerList);

            ReportLog.Logger.Trace("Interviewer GetInterviewersFromList duration: " + Manager.GetEllapsedTimeString(start_time));
            return interviewers;
        }
        /// <summary>
        /// Gets the history project interviewers.
        /// </summary>
        /// <param name="_projectIds"></param>
        /// <param name="_useIntersect"></param>
        /// <returns></returns>
        private DataTable GetProjectHistoryInterviewers(List<int> _projectIds, bool _useIntersect)
        {
            string ec = string.Empty;
            string ss = string.Empty;
            string currProjectDB = string.Empty; 
            VxDbClient proCM = DbConnection.CreateTorriraSystemDbClient();
            DataSet interviewers = new DataSet();
            // The translated label is placed inside a SQL string literal, so single quotes are
            // doubled. For example, "Agent's" becomes "Agent''s".
            string unknownAgent = (Manager.SessionInformationProvider.Translate("UnknownAgent") ?? string.Empty).Replace("'", "''");

            try
            {
                foreach (int _projectId in _projectIds)
                {
                    currProjectDB = DbConnection.GetProjectFullDbName(_projectId);

                    // Codes '***' and 'PD*' keep the code as their name, and '***' rows are then
                    // filtered out by the WHERE clause. A non-numeric code joins to agent -1, so
                    // only numeric codes can pick up agent names.
                    ec = "SELECT DISTINCT H.HisInterviewer AS ID, " +
                                "CASE WHEN H.HisInterviewer IN ('***','PD*') THEN H.HisInterviewer " +
                                     "WHEN ltrim(rtrim(isnull(TA.FirstName,''))) + ltrim(rtrim(isnull(TA.LastName,''))) <> ''  " +
                                          "THEN ltrim(rtrim(isnull(TA.FirstName,''))) + ' ' + ltrim(rtrim(isnull(TA.LastName,''))) " +
                                     "WHEN I.IntName IS NOT NULL THEN I.IntName " +
                                     "ELSE H.HisInterviewer + '  " + unknownAgent + "' END AS Name, " +
                                "0 AS NodeNotEmpty, 0 AS Status, 0 AS ItemType, " + (_projectIds.Count > 1 ? "0" : _projectId.ToString()) + " AS ParentID " +
                        " FROM " + currProjectDB + ".dbo.Historic H WITH (NOLOCK) " +
                        " LEFT OUTER JOIN TblAgents TA WITH (NOLOCK) " +
                                                "		 ON  TA.k_id = case when isnumeric(H.HisInterviewer) <> 0 then H.HisInterviewer else -1 end " +
                        " LEFT OUTER JOIN " + currProjectDB + ".dbo.Interviewer I WITH (NOLOCK) " +
                        "     ON I.IntInitiale = H.HisInterviewer " +
                     " WHERE H.HisInterviewer not in ('***') ";



                    ss = "SELECT DISTINCT A.userId as ID,  " +
                        "CASE WHEN ltrim(rtrim(isnull(TA.FirstName,''))) + ' ' + ltrim(rtrim(isnull(TA.LastName,''))) = ' ' " +
                        " THEN convert(nvarchar(10),A.userId) + '  " + unknownAgent + "' " +
                        " ELSE ltrim(rtrim(isnull(TA.FirstName,''))) + ' ' + ltrim(rtrim(isnull(TA.LastName,''))) END AS Name, " +
                        "0 AS NodeNotEmpty, 0 AS Status, 0 AS ItemType, " + (_projectIds.Count > 1 ? "0" : _projectId.ToString()) + " AS ParentID " +
                        " FROM AgentSession A  WITH (NOLOCK) " +
                        " LEFT JOIN TblAgents TA WITH (NOLOCK) " +
                        "   on  TA.k_id = A.userId " +
                        " Where " + _projectId.ToString() + " in (select staticvalue from tblpages  WITH (NOLOCK) " +
                        "     where name='InterviewerProjectId' and k_id=A.ProjectId) ";


                    // A project database client is opened and closed for each project, while the
                    // system client proCM stays open across the whole loop.
                    VxDbClient curCM = DbConnection.CreateProjectDbClient(_projectId);

                    DataSet ds = curCM.ExecuteQuery(ec);
                    curCM.CloseConnection();
                    curCM.Dispose();

                    DataSet scriptingInts = proCM.ExecuteQuery(ss);

                    // The first project's historic table seeds the result. After that, intersect
                    // keeps only shared IDs, while union adds rows whose ID is not already
                    // present, using a quoted text match. The session rows are merged the same way
                    // right after, so in intersect mode even the first project's historic rows are
                    // cut down to those that also appear in its sessions.
                    if (interviewers.Tables.Count == 0)
                    {
                        interviewers.Tables.Add(ds.Tables[0].Copy());
                    }
                    else if (_useIntersect)
                    {
                        DataUtils.IntersectTableRows(interviewers.Tables[0], ds.Tables[0], "ID");
                    }
                    else
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            if (interviewers.Tables[0].Select("ID = '" + row["ID"].ToString() + "'").Length == 0)
                                interviewers.Tables[0].Rows.Add(new object[] { row["ID"], row["Name"], row["NodeNotEmpty"], row["Status"], row["ItemType"], row["ParentID"] });
                        }
                    }
                    if (_useIntersect)
                    {
                        DataUtils.IntersectTableRows(interviewers.Tables[0], scriptingInts.Tables[0], "ID");
                    }
                    else
                    {
                        foreach (DataRow row in scriptingInts.Tables[0].Rows)
                        {
                            if (interviewers.Tables[0].Select("ID = '" + row["ID"].ToString() + "'").Length == 0)
                                interviewers.Tables[0].Rows.Add(new object[] { row["ID"], row["Name"], row["NodeNotEmpty"], row["Status"], row["ItemType"], row["ParentID"] });
                        }
                    }
                }

                // A copy of the accumulated table is returned, detached from the local DataSet.
                return interviewers.Tables[0].Copy();
            }
            finally
            {
                // The system client is released on every exit, including when a query throws.
                proCM.CloseConnection();
                proCM.Dispose();
            }
        }

        /// <summary>
        /// Gets the project interviewers.
        /// </summary>
        /// <param name="_projectIds">The _project ids.</param>
        /// <param name="_useIntersect">if set to <c>true</c> [_use intersect].</param>
        /// <returns></returns>
        private DataSet GetProjectInterviewers(List<int> _projectIds, bool _useIntersect)
        {
            ReportLog.Logger.Trace("Interviewer GetProjectInterviewers Started! ");
            DateTime start_time = System.DateTime.Now;

            if (_projectIds == null || _projectIds.Count == 0)
            {
                ReportLog.Logger.Trace("Report does not contain any project.");
                ReportLog.Logger.Trace("Interviewer GetProjectInterviewers duration: " + Manager.GetEllapsedTimeString(start_time));
                return null;
            }

            DataSet ds = new DataSet();

            if (_useIntersect)
            {
                //Code added to get the optimized SQl query to get the intersected interviewer from all projects and user agents
                ds = GetIntersectedInterviewers(_projectIds);
            }
            else
            {
                ds = GetAppendedInterviewers(_projectIds);
            }

            if (ds.Tables.Count == 0)
            {
                ReportLog.Logger.Trace("Interviewer GetProjectInterviewers duration: " + Manager.GetEllapsedTimeString(start_time));
                return null;
            }

            ReportLog.Logger.Trace("Interviewer GetProjectInterviewers duration: " + Manager.GetEllapsedTimeString(start_time));
            return ds;
        }

        /// <summary>
        /// Leaves the union entirely to the sp_GetAppendedInterviewers stored procedure. The
        /// project ids are passed as one list parameter, together with the translated unknown
        /// label. The using block disposes the client after the explicit close.
        /// </summary>
        private DataSet GetAppendedInterviewers(List<int> _projectIds)
        {
            using (VxDbClient sysCM = DbConnection.CreateTorriraSystemDbClient())
            {
                DataSet ds = sysCM.ExecuteQuery("EXEC [dbo].[sp_GetAppendedInterviewers] @projectIds, @unknownAgent",
                    new VxDbParameter[] {IdListVxDbParameter.Create("@projectIds", _projectIds),
                    new VxDbParameter(VxDbType.Sql, "@unknownAgent", Manager.SessionInformationProvider.Translate("UnknownAgent"))});

                sysCM.CloseConnection();

                return ds;
            }
        }

        /// <summary>
        /// Builds a single SQL batch. For each project, a numbered temp table #InterviewersN is
        /// filled from four sources in order: users assigned directly, users reached through
        /// assigned groups, codes from Historic, and AgentSession users. Each later insert skips
        /// IDs already in that table. The batch then selects from #Interviewers1 inner-joined to
        /// every other table on ID, so only IDs present in all projects survive, ordered by name,
        /// and finally drops the temp tables.
        /// </summary>
        private DataSet GetIntersectedInterviewers(List<int> _projectIds)
        {
            StringBuilder queryString = new StringBuilder();
            StringBuilder joinString = new StringBuilder();
            StringBuilder dropTableString = new StringBuilder();
            string currProjectDB = string.Empty;
            int projectCounter = 0;
            // Doubled quotes keep the label valid inside the SQL literal it is pasted into.
            string unknownAgent = (Manager.SessionInformationProvider.Translate("UnknownAgent") ?? string.Empty).Replace("'", "''");

            foreach (int _projectId in _projectIds)
            {
                projectCounter++;

                // For three projects, the join text reads "FROM #Interviewers1 IN1", then "JOIN
                // #Interviewers2 IN2 ON IN2.ID = IN1.ID", then the same for #Interviewers3.
                if (projectCounter == 1)
                {
                    joinString.AppendLine("SELECT IN1.[ID], IN1.[Name], IN1.[NodeNotEmpty], IN1.[Status], IN1.[ItemType], IN1.[ParentID] ");
                    joinString.AppendLine("       FROM #Interviewers" + projectCounter.ToString() + " IN" + projectCounter.ToString() + "");
                }
                else
                {
                    joinString.AppendLine("         JOIN #Interviewers" + projectCounter.ToString() + " IN" + projectCounter.ToString() + "       ON  IN" + projectCounter.ToString() + ".ID = IN1.ID");
                }

                dropTableString.AppendLine("DROP TABLE #Interviewers" + projectCounter.ToString());

                queryString.AppendLine(" CREATE TABLE #Interviewers" + projectCounter.ToString() + " ([ID] NVARCHAR(10), [Name] NVARCHAR(MAX), [NodeNotEmpty] int, [Status] int, [ItemType] int, [ParentID] int) ");
                queryString.AppendLine(" ");
                queryString.AppendLine("--Direct assignment ");
                queryString.AppendLine("INSERT INTO #Interviewers" + projectCounter.ToString());
                queryString.AppendLine("SELECT DISTINCT CONVERT(NVARCHAR(MAX),RCH.[k_Id]) AS ID, ");
                queryString.AppendLine("       CASE WHEN AG.k_Id IS NULL ");
                // A user without a named agent row shows as "(directory name)"; with one, as
                // "(directory name) First Last".
                queryString.AppendLine("                 THEN '(' + RCH.[Name] + ')' ");
                queryString.AppendLine("                 ELSE  '(' + RCH.[Name] + ') ' + ltrim(rtrim(isnull(AG.firstname,''))) + ' ' + ltrim(rtrim(isnull(AG.lastName,''))) END AS [Name], ");
                queryString.AppendLine("       0 AS NodeNotEmpty, 0 AS Status, 0 AS ItemType, 0 AS ParentID ");
                queryString.AppendLine("       FROM[tblObjects] AS MODCH WITH (NOLOCK) ");
                queryString.AppendLine("       INNER JOIN[tblAlias] AS AL WITH (NOLOCK)        ON  AL.[k_Id] = modch.[k_Id] ");
                queryString.AppendLine("       INNER JOIN[tblObjects] AS RCH WITH (NOLOCK)     ON  RCH.[k_Id] = AL.[Alias_Id] ");
                queryString.AppendLine("       LEFT JOIN [tblAgents] AS AG WITH (NOLOCK)       ON  AG.[k_Id] = RCH.[k_Id] ");
                queryString.AppendLine("                                                       AND ltrim(rtrim(isnull(AG.firstname,'') + isnull(AG.lastName,''))) <> '' ");
                queryString.AppendLine("       WHERE MODCH.[ParentId] = " + _projectId.ToString() + " AND RCH.[Type] = " + DirectoryServer.VxItemType.TYPE_USER + " ");
                queryString.AppendLine(" ");
                queryString.AppendLine("-- Assignment thru group ");
                queryString.AppendLine("INSERT INTO #Interviewers" + projectCounter.ToString());
                queryString.AppendLine("SELECT DISTINCT CONVERT(NVARCHAR(MAX),RU.[k_Id]) AS ID, ");
                queryString.AppendLine("       CASE WHEN AG.k_Id IS NULL ");
                queryString.AppendLine("                 THEN '(' + RU.[Name] + ')' ");
                queryString.AppendLine("                 ELSE  '(' + RU.[Name] + ') ' + ltrim(rtrim(isnull(AG.firstname,''))) + ' ' + ltrim(rtrim(isnull(AG.lastName,''))) END AS [Name], ");
                queryString.AppendLine("       0 AS NodeNotEmpty, 0 AS Status, 0 AS ItemType, 0 AS ParentID ");
                queryString.AppendLine("       FROM[tblObjects] AS MODCH WITH (NOLOCK) ");
                queryString.AppendLine("       INNER JOIN[tblAlias] AS AL WITH (NOLOCK)        ON  AL.[k_Id] = MODCH.[k_Id] ");
                queryString.AppendLine("       INNER JOIN[tblObjects] AS RCH WITH (NOLOCK)     ON  RCH.[k_Id] = AL.[Alias_Id] ");
                // The group path goes from the project's child alias to the group, then to the
                // group's child aliases, then to the users they reference.
                queryString.AppendLine("       INNER JOIN[tblObjects] AS UA WITH (NOLOCK)      ON  UA.[ParentId] = RCH.[k_Id] ");
                queryString.AppendLine("       INNER JOIN[tblAlias] AS ALU WITH (NOLOCK)       ON  ALU.[k_Id] = UA.[k_Id] ");
                queryString.AppendLine("       INNER JOIN[tblObjects] AS RU WITH (NOLOCK)      ON  RU.[k_Id] = ALU.[Alias_Id] ");
                queryString.AppendLine("       LEFT JOIN [tblAgents] AS AG WITH (NOLOCK)       ON  AG.[k_Id] = RU.[k_Id] ");
                queryString.AppendLine("                                                       AND ltrim(rtrim(isnull(AG.firstname,'') + isnull(AG.lastName,''))) <> '' ");
                // The left join with TI.ID is null skips users that the direct-assignment insert
                // already added.
                queryString.AppendLine("       LEFT JOIN #Interviewers" + projectCounter.ToString() + " TI WITH (NOLOCK)        ON  TI.ID = RU.[k_Id] ");
                queryString.AppendLine("       WHERE MODCH.[ParentId] = " + _projectId.ToString() + " AND RCH.[Type]=" + DirectoryServer.VxItemType.TYPE_USERGROUP + " ");
                queryString.AppendLine("       AND TI.ID is null ");

                currProjectDB = DbConnection.GetProjectFullDbName(_projectId);

                queryString.AppendLine(" ");
                queryString.AppendLine("-- Get Interviewers from Historic Table for project " + _projectId.ToString());
                queryString.AppendLine("INSERT INTO #Interviewers" + projectCounter.ToString());
                queryString.AppendLine("SELECT DISTINCT H.HisInterviewer AS ID, ");
                queryString.AppendLine("       CASE WHEN H.HisInterviewer IN ('***','PD*') THEN H.HisInterviewer ");
                // Historic naming prefers the directory object and agent name, then the project
                // Interviewer table's IntName, and otherwise the code plus a fixed English label.
                queryString.AppendLine("            WHEN ltrim(rtrim(isnull(rch.Name,'')))+ ltrim(rtrim(isnull(TA.FirstName,''))) + ltrim(rtrim(isnull(TA.LastName,''))) <> '' ");
                queryString.AppendLine("                 THEN '(' +ltrim(rtrim(isnull(rch.Name,''))) + ') ' + ltrim(rtrim(isnull(TA.FirstName,''))) + ' ' + ltrim(rtrim(isnull(TA.LastName,''))) ");
                queryString.AppendLine("            WHEN I.IntName IS NOT NULL THEN I.IntName ");
                queryString.AppendLine("                 ELSE H.HisInterviewer + '  Unknown Interviewer' END AS Name, ");
                queryString.AppendLine("       0 AS NodeNotEmpty, 0 AS Status, 0 AS ItemType, " + (_projectIds.Count > 1 ? "0" : _projectId.ToString()) + " AS ParentID ");
                queryString.AppendLine("       FROM " + currProjectDB + ".dbo.Historic H WITH (NOLOCK) ");
                // HisInterviewer is text, so the directory id is converted before comparing.
                queryString.AppendLine("       LEFT JOIN [tblObjects] AS rch WITH (NOLOCK)                                  ON  convert(nvarchar(MAX),rch.[k_Id]) = H.HisInterviewer ");
                queryString.AppendLine("       LEFT OUTER JOIN TblAgents TA WITH (NOLOCK)                                   ON  TA.k_id = case when isnumeric(H.HisInterviewer) <> 0 then H.HisInterviewer else -1 end ");
                queryString.AppendLine("       LEFT OUTER JOIN " + currProjectDB + ".dbo.Interviewer I WITH (NOLOCK)       ON I.IntInitiale = H.HisInterviewer ");
                queryString.AppendLine("       LEFT JOIN #Interviewers" + projectCounter.ToString() + " TI WITH (NOLOCK)                                     ON TI.ID = H.HisInterviewer ");
                queryString.AppendLine("       WHERE H.HisInterviewer not in ('***') ");
                queryString.AppendLine("       AND TI.ID is null ");

                queryString.AppendLine(" ");
                queryString.AppendLine("-- Get Interviewers from AgentSession Table ");
                queryString.AppendLine(" ");
                queryString.AppendLine("INSERT INTO #Interviewers" + projectCounter.ToString());
                queryString.AppendLine("SELECT DISTINCT CONVERT(NVARCHAR(10),A.userId) as ID, ");
                queryString.AppendLine("           CASE WHEN ltrim(rtrim(isnull(TA.FirstName,''))) + ' ' + ltrim(rtrim(isnull(TA.LastName,''))) = ' ' ");
                queryString.AppendLine("                     THEN convert(nvarchar(10),A.userId) + '  " + unknownAgent + "' ");
                queryString.AppendLine("                     ELSE ltrim(rtrim(isnull(TA.FirstName,''))) + ' ' + ltrim(rtrim(isnull(TA.LastName,''))) END AS Name, ");
                // With one project, ParentID takes the session's own ProjectId; with several, it
                // is 0.
                queryString.AppendLine("           0 AS NodeNotEmpty, 0 AS Status, 0 AS ItemType, " + (_projectIds.Count > 1 ? "0" : "A.ProjectId") + " AS ParentID ");
                queryString.AppendLine("           FROM AgentSession A WITH (NOLOCK) ");
                // Only sessions whose project has a TblPages row named InterviewerProjectId are
                // counted, and only those whose ProjectId equals the current project.
                queryString.AppendLine("           JOIN TblPages P WITH (NOLOCK)                   ON  P.k_id = A.ProjectId");
                queryString.AppendLine("                                                           AND P.name = 'InterviewerProjectId'");
                queryString.AppendLine("           LEFT JOIN TblAgents TA WITH (NOLOCK)            ON  TA.k_id = A.userId");
                queryString.AppendLine("           LEFT JOIN #Interviewers" + projectCounter.ToString() + " TI WITH (NOLOCK)\t\t  ON  TI.ID = CONVERT(NVARCHAR(10),A.userId) ");
                queryString.AppendLine("           WHERE A.ProjectId = " + _projectId.ToString() + "");
                queryString.AppendLine("           AND TI.ID is null ");
            }

            queryString.AppendLine(" ");
            joinString.AppendLine("ORDER BY IN1.Name ");
            joinString.AppendLine(" ");

            VxDbClient cm = DbConnection.CreateTorriraSystemDbClient();

            // The batch runs in order: create and fill every temp table, then the joined SELECT,
            // then the drops. The only SELECT in the batch is the join.
            DataSet ds = cm.ExecuteQuery(queryString.ToString() + joinString.ToString() + dropTableString.ToString());

            cm.CloseConnection();
            cm.Dispose();

            return ds;
        }

        /// <summary>
        /// Two string columns, ID and Name. IDs are kept as text, so merges compare them as
        /// strings.
        /// </summary>
        private DataTable getInterviewerListsSchema()
        {
            return new DataTable()
            {
                Columns =
                {
                    {"ID",System.Type.GetType("System.String")}, 
                    {"Name",System.Type.GetType("System.String")}, 
                }
            };
        }
        #region Overrides.DataSet

        /// <summary>
        /// Object Data Set for this object level.
        /// </summary>
        protected override DataSet ObjectDataSet
        {
            get
            {
                // Returns null when there is no directory client or when the user-groups table
                // comes back null. Otherwise it returns a one-table set of the raw user groups.
                if (Manager.DirectoryServerClient == null)
                {
                    return null;
                }

                ReportLog.Logger.Trace("Interviewer ObjectDataSet Started! ");
                DateTime start_time = System.DateTime.Now;

                // get the raw UserGroups data
                DataTable userGroups = Manager.DirectoryServerClient.GetUserGroups().GetDataTable();
                if (userGroups == null)
                {
                    return null;
                }

                DataSet ds = new DataSet();
                ds.Tables.Add(userGroups);

                ReportLog.Logger.Trace("Interviewer ObjectDataSet duration: " + Manager.GetEllapsedTimeString(start_time));
                return ds;
            }
        }

        #endregion
        #endregion


        /// <summary>
        /// Gets the interviewer with the specified Id.
        /// </summary>
        /// <param name="_id"></param>
        public Interviewer GetObject(int _id)
        {
            // Looks the interviewer up under the "InterviewerId" key; the as-cast yields null if
            // the result is not an Interviewer.
            return GetObject(_id, "InterviewerId") as Interviewer;
        }
    }
}
