/*
 * Builds a readable report of one synchronization log and serves it, and deletes a log by its id.
 * Get loads a DataSet of four tables for the log (one detail row, the log entries, then two
 * project tables), passes it to ProcessDetailLog and joins the returned lines with <br/>.
 * ProcessDetailLog writes fixed sections in a set order, putting every piece of text through
 * AddString and every line break through NewLine. The only state those helpers share is the list
 * of lines passed by reference: AddString appends to the last line, padding it with &nbsp; up to a
 * column margin, and NewLine starts an empty line. Labels come from GetString, translated into the
 * current user's language.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Projects;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.Business.Dashboard;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.Diagnostics
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class CapiSyncLogController : BaseApiController
    {
        #region Public Methods

        /// <summary>
        /// Only the report text goes into the response body, not the DTO. If the lookup returns
        /// null, ReceivedData keeps its default value. The lookup receives the caller's time zone,
        /// and passing true selects the server view in ProcessDetailLog.
        /// </summary>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(string syncLogId)
        {
            DataSet dsSynchLogs = DashboardManager.GetGlobalSyncLogDetailsForText(syncLogId, this.CurrentIdentity.TimeZone);
            StatisticsSynchronizationLogDTO item = new StatisticsSynchronizationLogDTO();

            if (dsSynchLogs != null)
            {
                List<string> synchLog = this.ProcessDetailLog(dsSynchLogs, true);
                // The lines use &nbsp; padding for alignment, so they are joined with HTML line
                // breaks rather than newline characters.
                item.ReceivedData = string.Join("<br/>", synchLog);
            }

            return Request.CreateResponse(HttpStatusCode.OK, item.ReceivedData);

        }

        /// <summary>
        /// Deletes through a filter expression rather than a typed id.
        /// </summary>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Delete(string syncLogId)
        {
            DataTable dtSynchLogs = DashboardManager.GetGlobalSyncLogs(0, this.CurrentIdentity.TimeZone).Tables[0];
            // The id is placed inside a quoted literal, so each single quote is doubled to keep it
            // within that literal. A null id interpolates as an empty string, which gives LogId =
            // ''.
            DashboardManager.ClearSynchLogs($"LogId = '{syncLogId?.Replace("'", "''")}'");
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Writes the sections in this order: summary, pre-sync commands, data received from the
        /// interviewer per project, file transfers, project synchronization, messages, and
        /// post-sync commands. _isServer decides which project table drives the interviewer section
        /// and which drives project synchronization, and it flips the Sent value each of them
        /// filters on. With true, the interviewer section reads Sent=0 and project synchronization
        /// reads Sent=1.
        /// </summary>
        private List<string> ProcessDetailLog(DataSet _ds, bool _isServer)
        {
            List<string> retList = null;

            string interString = null;
            DataTable dtCurrentPrj;

            // The method requires exactly four tables and exactly one detail row. Any other shape
            // returns null and no report is built.
            if (_ds == null || _ds.Tables.Count != 4 || _ds.Tables[0].Rows.Count != 1)
            {
                return null;
            }

            // These two labels are fetched once because the result, command, case, file and sync
            // sections all reuse them.
            string globSuccessString = this.GetString("##Global_Success##");
            string globErrorString = this.GetString("##Global_Error##");


            try
            {
                retList = new List<string>();
                DataRow drDetail = _ds.Tables[0].Rows[0];
                DataTable dtEntries = _ds.Tables[1];
                DataTable dtServerProject = _ds.Tables[2];
                DataTable dtClientProject = _ds.Tables[3];

                // prjId, entries and entries2 are shared scratch variables. Each section
                // overwrites them before it reads them.
                int prjId = 0;
                DataRow[] entries = null;
                DataRow[] entries2 = null;

                this.AddString(this.GetString("##Global_Summary##"), 0, ref retList);
                this.NewLine(ref retList);

                this.AddString(this.GetString("##Global_Interviewer##") + ": ", 1, ref retList);
                // If UserName is null, interString is still null at this point, so an Id of 12
                // alone yields " (Id. 12)". If both columns are null, AddString appends nothing
                // and only the label appears.
                if (DBNull.Value != drDetail["UserName"])
                {
                    interString = drDetail["UserName"].ToString();
                }
                if (DBNull.Value != drDetail["UserId"])
                {
                    interString += string.Format(" (Id. {0})", drDetail["UserId"]);
                }
                this.AddString(interString, 2, ref retList);
                this.NewLine(ref retList);

                this.AddString(this.GetString("##Agenda_StartDateTime##") + ": ", 1, ref retList);
                if (DBNull.Value != drDetail["DateStart"])
                {
                    DateTime dtStart = (DateTime)drDetail["DateStart"];
                    // The "s" pattern is yyyy-MM-ddTHH:mm:ss, so Substring(11) keeps only HH:mm:ss
                    // after the long date.
                    interString = dtStart.ToLongDateString() + " " + dtStart.ToString("s").Substring(11);
                }
                else
                {
                    interString = "N/A";
                }
                this.AddString(interString, 2, ref retList);
                this.NewLine(ref retList);

                this.AddString(this.GetString("##Agenda_EndDateTime##") + ": ", 1, ref retList);
                if (DBNull.Value != drDetail["DateEnd"])
                {
                    DateTime dtEnd = (DateTime)drDetail["DateEnd"];
                    interString = dtEnd.ToLongDateString() + " " + dtEnd.ToString("s").Substring(11);
                }
                else
                {
                    interString = "N/A";
                }
                this.AddString(interString, 2, ref retList);
                this.NewLine(ref retList);

                this.AddString(this.GetString("##Global_Result##") + ": ", 1, ref retList);
                if (DBNull.Value != drDetail["Success"])
                {
                    // Only the exact text "0" reports an error. Any other non-null value reports
                    // success.
                    if ("0" == drDetail["Success"].ToString())
                    {
                        interString = globErrorString;
                    }
                    else
                    {
                        interString = globSuccessString;
                    }
                }
                else
                {
                    interString = "N/A";
                }
                this.AddString(interString, 2, ref retList);
                this.NewLine(ref retList);

                this.AddString(this.GetString("##Global_Duration##") + ": ", 1, ref retList);
                // The duration is computed only when both ends are present. If either one is null,
                // N/A is shown.
                if (DBNull.Value != drDetail["DateStart"] && DBNull.Value != drDetail["DateEnd"])
                {
                    DateTime endDate = (DateTime)drDetail["DateEnd"];
                    DateTime startDate = (DateTime)drDetail["DateStart"];
                    TimeSpan tSpan = endDate - startDate;
                    // Hours come from the floored TotalHours, so spans longer than a day do not
                    // wrap. For example, 26 h 5 min 3 s prints as "26:05:03".
                    interString = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)Math.Floor(tSpan.TotalHours), tSpan.Minutes, tSpan.Seconds);
                }
                else
                {
                    interString = "N/A";
                }
                this.AddString(interString, 2, ref retList);
                this.NewLine(ref retList);

                this.AddString(this.GetString("##Synch_TotalBytesSent##: "), 1, ref retList);
                // A null or empty value shows N/A without attempting a parse.
                if (DBNull.Value != drDetail["TotalBytesSent"] && drDetail["TotalBytesSent"].ToString().Length > 0)
                {
                    uint bytes = 0;
                    // TryParse fails for text that is not a whole number in the uint range, such
                    // as a negative value. Such values also show N/A.
                    if (uint.TryParse(drDetail["TotalBytesSent"].ToString(), out bytes))
                    {
                        // The count is divided by 1000 and rounded with Math.Round's default
                        // to-even rule. So 2500 gives 2.5, which prints "2 K"; 3500 gives "4 K";
                        // and 499 gives "0 K".
                        bytes = (uint)Math.Round(bytes / 1000d);
                        interString = string.Format("{0} K", bytes);
                    }
                    else
                    {
                        interString = "N/A";
                    }
                }
                else
                {
                    interString = "N/A";
                }
                this.AddString(interString, 2, ref retList);
                this.NewLine(ref retList);

                this.AddString(this.GetString("##Synch_TotalBytesReceived##: "), 1, ref retList);
                if (DBNull.Value != drDetail["TotalBytesReceived"] && drDetail["TotalBytesReceived"].ToString().Length > 0)
                {
                    uint bytes = 0;
                    if (uint.TryParse(drDetail["TotalBytesReceived"].ToString(), out bytes))
                    {
                        // Same conversion as for bytes sent. For example, 1500 rounds to "2 K".
                        bytes = (uint)Math.Round(bytes / 1000d);
                        interString = string.Format("{0} K", bytes);
                    }
                    else
                    {
                        interString = "N/A";
                    }
                }
                else
                {
                    interString = "N/A";
                }
                this.AddString(interString, 2, ref retList);
                this.NewLine(ref retList);

                this.AddString(this.GetString("##Global_Server##: "), 1, ref retList);
                if (DBNull.Value != drDetail["Server"])
                {
                    interString = drDetail["Server"].ToString();
                }
                else
                {
                    interString = "N/A";
                }
                this.AddString(interString, 2, ref retList);
                this.NewLine(ref retList);

                this.AddString(this.GetString("##Global_WorkStation##: "), 1, ref retList);
                if (DBNull.Value != drDetail["WorkStation"])
                {
                    interString = drDetail["WorkStation"].ToString();
                }
                else
                {
                    interString = "N/A";
                }
                this.AddString(interString, 2, ref retList);
                this.NewLine(ref retList);

                // Unlike the other fields, the IP line is left out entirely when the value is
                // missing or empty; it never shows N/A.
                if (DBNull.Value != drDetail["RemoteIPAddr"] && drDetail["RemoteIPAddr"].ToString().Length > 0)
                {
                    this.AddString(this.GetString("##WorkStationIP##: "), 1, ref retList);
                    interString = drDetail["RemoteIPAddr"].ToString();
                    this.AddString(interString, 2, ref retList);
                    this.NewLine(ref retList);
                }

                this.AddString(this.GetString("##Synch_TotalCasesRecv##: "), 1, ref retList);
                // Received cases (Sent=0, status OK) are split by whether Comment is 'Backup'.
                // With 3 non-backup and 2 backup cases, the total line shows 5, followed by "-> 3"
                // for back-to-server and "-> 2" for backup. A sub-line is written only for a part
                // that is non-zero.
                entries = dtEntries.Select("[Sent]=0 AND [ObjectType]='CASE' AND [Status]='OK' AND [Comment]<>'Backup'");
                int iEntries1 = entries.Length;
                entries = dtEntries.Select("[Sent]=0 AND [ObjectType]='CASE' AND [Status]='OK' AND [Comment]='Backup'");
                int iEntries2 = entries.Length;
                if ((iEntries1 + iEntries2) > 0)
                {
                    interString = string.Format("{0}", iEntries1 + iEntries2); ;
                    this.AddString(interString, 2, ref retList);
                    this.NewLine(ref retList);

                    if (iEntries1 > 0)
                    {
                        interString = string.Format("-> {0} {1}", iEntries1, this.GetString("##Sync_CaseBackToServer##"));
                        this.AddString(interString, 2, ref retList);
                        this.NewLine(ref retList);
                    }

                    if (iEntries2 > 0)
                    {
                        interString = string.Format("-> {0} {1}", iEntries2, this.GetString("##Sync_CaseBackUp##"));
                        this.AddString(interString, 2, ref retList);
                        this.NewLine(ref retList);
                    }
                }
                else
                {
                    interString = "0";
                    this.AddString(interString, 2, ref retList);
                    this.NewLine(ref retList);
                }

                this.AddString(this.GetString("##Synch_TotalCasesSent##: "), 1, ref retList);
                // Sent cases are counted only when their status is OK. There is no backup split
                // here.
                entries = dtEntries.Select("[Sent]=1 AND [ObjectType]='CASE' AND [Status]='OK'");
                interString = entries.Length.ToString();
                this.AddString(interString, 2, ref retList);
                this.NewLine(ref retList);

                this.AddString(this.GetString("##ClientVersion##: "), 1, ref retList);
                if (DBNull.Value != drDetail["ApplicationVersion"])
                {
                    interString = drDetail["ApplicationVersion"].ToString();
                }
                else
                {
                    interString = "N/A";
                }
                this.AddString(interString, 2, ref retList);
                this.NewLine(ref retList);

                // Pre-sync commands are DOSCMD entries whose Comment starts with BEFORE. The
                // section appears only if at least one such command exists. Its status is the
                // error label if any command failed. Failed commands are listed first with " :
                // ERROR", then the successful ones.
                entries = dtEntries.Select("[ObjectType]='DOSCMD' AND [Comment] LIKE 'BEFORE%' AND [Status]='OK'");
                entries2 = dtEntries.Select("[ObjectType]='DOSCMD' AND [Comment] LIKE 'BEFORE%' AND [Status]<>'OK'");
                if (entries.Length != 0 || entries2.Length != 0)
                {
                    this.NewLine(ref retList);
                    this.AddString(this.GetString("##PreSyncCmdExec##"), 0, ref retList);
                    this.NewLine(ref retList);

                    this.AddString(this.GetString("##Global_Status##: "), 1, ref retList);
                    if (entries2.Length != 0)
                    {
                        interString = globErrorString;
                    }
                    else
                    {
                        interString = globSuccessString;
                    }
                    this.AddString(interString, 2, ref retList);
                    this.NewLine(ref retList);

                    this.AddString(this.GetString("##Global_Commands##: "), 1, ref retList);
                    for (int i = 0; i < entries2.Length; i++)
                    {
                        interString = entries2[i]["ObjectKey"].ToString() + " : ERROR";
                        this.AddString(interString, 2, ref retList);
                        this.NewLine(ref retList);
                    }

                    for (int i = 0; i < entries.Length; i++)
                    {
                        interString = entries[i]["ObjectKey"].ToString();
                        this.AddString(interString, 2, ref retList);
                        this.NewLine(ref retList);
                    }
                }

                // The interviewer section reads the server project table when _isServer is true
                // and the client table otherwise.
                dtCurrentPrj = _isServer ? dtServerProject : dtClientProject;
                if (dtCurrentPrj.Rows.Count > 0)
                {
                    // bAddedLine makes the section heading appear once for the whole report, and
                    // only when the first project with data is found. So projects without entries
                    // never produce an empty heading.
                    bool bAddedLine = false;
                    // A project can appear on more than one row of this table, so this hash keeps
                    // each project id to a single block of output.
                    Hashtable hashPrjAdded = new Hashtable();
                    foreach (DataRow dr in dtCurrentPrj.Rows)
                    {
                        // bAdded prints the project label once per project, just before that
                        // project's first quota or case line, whichever comes first.
                        bool bAdded = false;
                        string project = null;

                        // The cast needs a non-null int in ProjectId. Anything else throws, and
                        // the exception goes through the catch block below.
                        prjId = (int)dr["ProjectId"];
                        if (!hashPrjAdded.ContainsKey(prjId))
                        {
                            hashPrjAdded.Add(prjId, null);
                            this.NewLine(ref retList);
                            project = this.GetString("##Global_Project##");
                            if (DBNull.Value != dr["ProjectName"])
                            {
                                project = project + " '" + dr["ProjectName"].ToString() + "'";
                            }
                            // The label reads like Project 'Name' (Id. 7). The quoted name is
                            // omitted when ProjectName is null.
                            project += string.Format(" (Id. {0})", prjId);

                            // Quota entries for this project in the received direction, counting
                            // only OK rows. A single line notes that quotas were updated, without
                            // a count.
                            entries = dtEntries.Select(string.Format("[ProjectId]={0} AND [ObjectType]='AGENTQUOTA' AND [Sent]={1} AND [Status]='OK'", prjId, (_isServer ? 0 : 1)));
                            if (entries.Length != 0)
                            {
                                if (!bAddedLine)
                                {
                                    bAddedLine = true;
                                    this.NewLine(ref retList);
                                    this.AddString(this.GetString("##Synch_DataFromInterviewer##"), 0, ref retList);
                                    this.NewLine(ref retList);
                                }
                                if (!bAdded)
                                {
                                    bAdded = true;
                                    this.AddString(project, 1, ref retList);
                                }
                                this.AddString(this.GetString("##Synch_QuotasUpdated##"), 3, ref retList);
                                this.NewLine(ref retList);
                            }

                            // Case keys that do not start with '-' are listed as updated, and keys
                            // that start with '-' are listed as added in the next block. Status is
                            // not filtered here, so failed cases still appear, tagged with the
                            // error label and their comment when there is one.
                            entries = dtEntries.Select("[ProjectId]=" + prjId.ToString() + " AND [Sent]=" + ((_isServer) ? "0" : "1") + " AND [ObjectType]='CASE' AND [Comment]<>'Backup' AND [ObjectKey] NOT LIKE '-%'");
                            if (entries.Length != 0)
                            {
                                if (!bAddedLine)
                                {
                                    bAddedLine = true;
                                    this.NewLine(ref retList);
                                    this.AddString(this.GetString("##Synch_DataFromInterviewer##"), 0, ref retList);
                                    this.NewLine(ref retList);
                                }
                                if (!bAdded)
                                {
                                    bAdded = true;
                                    this.AddString(project, 1, ref retList);
                                }
                                interString = string.Format("{0} {1}", entries.Length, this.GetString("##Synch_CasesUpdated##"));
                                this.AddString(interString, 2, ref retList);
                                this.NewLine(ref retList);

                                this.AddString(this.GetString("##Global_CaseId##"), 3, ref retList);
                                this.NewLine(ref retList);
                                for (int i = 0; i < entries.Length; i++)
                                {
                                    interString = string.Format("{0}", entries[i]["ObjectKey"]);
                                    if (entries[i]["Status"].ToString() != "OK")
                                    {
                                        if (entries[i]["Comment"] != DBNull.Value)
                                        {
                                            interString += string.Format(" ({0}: {1})", globErrorString, entries[i]["Comment"]);
                                        }
                                        else
                                        {
                                            interString += " (" + globErrorString + ")";
                                        }
                                    }
                                    this.AddString(interString, 3, ref retList);
                                    this.NewLine(ref retList);
                                }
                            }

                            // Same filter as above, but only keys starting with '-', which are
                            // reported as added cases.
                            entries = dtEntries.Select("[ProjectId]=" + prjId.ToString() + " AND [Sent]=" + (_isServer ? "0" : "1") + " AND [ObjectType]='CASE' AND [Comment]<>'Backup' AND [ObjectKey] LIKE '-%'");
                            if (entries.Length != 0)
                            {
                                if (!bAddedLine)
                                {
                                    bAddedLine = true;
                                    this.NewLine(ref retList);
                                    this.AddString(this.GetString("##Synch_DataFromInterviewer##"), 0, ref retList);
                                    this.NewLine(ref retList);
                                }
                                if (!bAdded)
                                {
                                    bAdded = true;
                                    this.AddString(project, 1, ref retList);
                                }
                                interString = string.Format("{0} {1}", entries.Length, this.GetString("##Synch_CasesAdded##"));
                                this.AddString(interString, 2, ref retList);
                                this.NewLine(ref retList);

                                this.AddString(this.GetString("##Global_CaseId##"), 3, ref retList);
                                this.NewLine(ref retList);
                                for (int i = 0; i < entries.Length; i++)
                                {
                                    interString = string.Format("{0}", entries[i]["ObjectKey"]);
                                    if (entries[i]["Status"].ToString() != "OK")
                                    {
                                        if (entries[i]["Comment"] != DBNull.Value)
                                        {
                                            interString += string.Format(" ({0}: {1})", globErrorString, entries[i]["Comment"]);
                                        }
                                        else
                                        {
                                            interString += " (" + globErrorString + ")";
                                        }
                                    }
                                    else if (entries[i]["Comment"] != DBNull.Value)
                                    {
                                        string sTmp = entries[i]["Comment"].ToString();
                                        if (sTmp.Length > 5 && sTmp.IndexOf("Stay ", System.StringComparison.InvariantCultureIgnoreCase) == 0)
                                        {
                                            int caseIdOrigin = 0;
                                            sTmp = sTmp.Substring(5);
                                            if (int.TryParse(sTmp, out caseIdOrigin))
                                            {
                                                if (caseIdOrigin > 0)
                                                {
                                                    interString = sTmp;
                                                }
                                            }
                                        }
                                    }
                                    this.AddString(interString, 3, ref retList);
                                    this.NewLine(ref retList);
                                }
                            }
                        }
                    }
                }

                // The file section appears only when at least one FILE entry exists. Sent and
                // received files are then listed separately, each group only when it is non-empty.
                entries = dtEntries.Select("[ObjectType]='FILE'");
                if (entries.Length != 0)
                {
                    this.NewLine(ref retList);
                    this.AddString(this.GetString("##Synch_FileTransfer##"), 0, ref retList);
                    this.NewLine(ref retList);

                    entries = dtEntries.Select("[ObjectType]='FILE' AND [Sent]=1");
                    if (entries.Length != 0)
                    {
                        interString = string.Format("{0} {1}", entries.Length, this.GetString("##Synch_FilesSent##"));
                        this.AddString(interString, 1, ref retList);
                        this.NewLine(ref retList);

                        // {0,-35} left-aligns the name in 35 characters. The size column is filled
                        // from each entry's Comment.
                        interString = string.Format("{0,-35} {1}", this.GetString("##Global_Name##"), this.GetString("##Capi_FileManagement_FileSize##"));
                        this.AddString(interString, 2, ref retList);
                        this.NewLine(ref retList);
                        for (int i = 0; i < entries.Length; i++)
                        {
                            if (entries[i]["Status"].ToString() != "OK")
                            {
                                // Failed transfers put the error label between the name and the
                                // comment. A null comment prints as empty.
                                interString = string.Format("{0,-35} {1}: {2}", entries[i]["ObjectKey"], globErrorString, (DBNull.Value == entries[i]["Comment"] ? "" : entries[i]["Comment"].ToString()));
                            }
                            else
                            {
                                interString = string.Format("{0,-35} {1}", entries[i]["ObjectKey"], (DBNull.Value == entries[i]["Comment"] ? "" : entries[i]["Comment"].ToString()));
                            }
                            this.AddString(interString, 2, ref retList);
                            this.NewLine(ref retList);
                        }
                    }

                    entries = dtEntries.Select("[ObjectType]='FILE' AND [Sent]=0");
                    if (entries.Length != 0)
                    {
                        interString = string.Format("{0} {1}", entries.Length, this.GetString("##Synch_FilesReceived##"));
                        this.AddString(interString, 1, ref retList);
                        this.NewLine(ref retList);

                        interString = string.Format("{0,-35} {1}", this.GetString("##Global_Name##"), this.GetString("##Capi_FileManagement_FileSize##"));
                        this.AddString(interString, 2, ref retList);
                        this.NewLine(ref retList);
                        for (int i = 0; i < entries.Length; i++)
                        {
                            if (entries[i]["Status"].ToString() != "OK")
                            {
                                interString = string.Format("{0,-35} {1}: {2}", entries[i]["ObjectKey"], globErrorString, (DBNull.Value == entries[i]["Comment"] ? "" : entries[i]["Comment"].ToString()));
                            }
                            else
                            {
                                interString = string.Format("{0,-35} {1}", entries[i]["ObjectKey"], (DBNull.Value == entries[i]["Comment"] ? "" : entries[i]["Comment"].ToString()));
                            }
                            this.AddString(interString, 2, ref retList);
                            this.NewLine(ref retList);
                        }
                    }
                }

                // Project synchronization uses the other project table, the client table when
                // _isServer is true. prjId is reset to 0 so the first row always counts as a new
                // project.
                dtCurrentPrj = _isServer ? dtClientProject : dtServerProject;
                if (dtCurrentPrj.Rows.Count > 0)
                {
                    this.NewLine(ref retList);
                    this.NewLine(ref retList);
                    this.AddString(this.GetString("##Synch_ProjectSynchro##"), 0, ref retList);
                    this.NewLine(ref retList);

                    int prjSent = _isServer ? 1 : 0;
                    prjId = 0;
                    Hashtable hashPrjSynchedDone = new Hashtable();
                    foreach (DataRow dr in dtCurrentPrj.Rows)
                    {
                        // The comparison skips consecutive rows of the same project, and the hash
                        // also catches a project that reappears later.
                        if ((int)dr["ProjectId"] != prjId)
                        {
                            prjId = (int)dr["ProjectId"];
                            if (!hashPrjSynchedDone.ContainsKey(prjId))
                            {
                                hashPrjSynchedDone.Add(prjId, null);

                                // The project header and everything below it (questionnaire, quota
                                // and sample updates) appear only when the project has at least
                                // one MODULE entry in the chosen direction.
                                entries = dtEntries.Select("[ProjectId] = " + prjId.ToString() + " AND [ObjectType]='MODULE' AND [Sent]=" + prjSent.ToString());
                                if (entries.Length != 0)
                                {
                                    this.NewLine(ref retList);

                                    interString = "Project";
                                    if (dr["ProjectName"] != DBNull.Value)
                                    {
                                        interString += " '" + dr["ProjectName"].ToString() + "'";
                                    }
                                    interString += string.Format(" (Id. {0})", prjId);
                                    this.AddString(interString, 1, ref retList);
                                    this.NewLine(ref retList);

                                    for (int i = 0; i < entries.Length; i++)
                                    {
                                        int moduleId = 0;
                                        // ObjectKey must parse as an int module id. The module is
                                        // shown only when a project-table row with that ModuleId
                                        // exists, and the name is taken from the first matching
                                        // row.
                                        if (int.TryParse(entries[i]["ObjectKey"].ToString(), out moduleId))
                                        {
                                            // Re-selects the same table the loop is reading,
                                            // because dtCurrentPrj is also the variable being
                                            // iterated.
                                            dtCurrentPrj = _isServer ? dtClientProject : dtServerProject;
                                            entries2 = dtCurrentPrj.Select("[ModuleId]=" + moduleId.ToString());
                                        }
                                        else
                                        {
                                            entries2 = null;
                                        }

                                        if (entries2 != null && entries2.Length != 0)
                                        {
                                            interString = string.Format("{0} '{1}' (Id. {2})", this.GetString("##GLOBAL_MODULELABEL_NAME##"), entries2[0]["ModuleName"], moduleId);
                                            if (entries[i]["Comment"] != DBNull.Value)
                                            {
                                                string sOp = entries[i]["Comment"].ToString();
                                                if (sOp.Length > 0)
                                                {
                                                    // The first character of Comment gives the
                                                    // operation: '+' for added, '-' for deleted, '*' for
                                                    // updated. Any other character, or an empty or null
                                                    // comment, adds no suffix.
                                                    if ('+' == sOp[0])
                                                    {
                                                        interString += this.GetString(": ##Global_Added_MS##");
                                                    }
                                                    else if ('-' == sOp[0])
                                                    {
                                                        interString += this.GetString(": ##Global_Deleted_MS##");
                                                    }
                                                    else if ('*' == sOp[0])
                                                    {
                                                        interString += this.GetString(": ##Global_Updated_MS##");
                                                    }
                                                }
                                            }

                                            this.AddString(interString, 2, ref retList);
                                            this.NewLine(ref retList);
                                        }
                                    }

                                    entries = dtEntries.Select("[ProjectId] = " + prjId.ToString() + " AND [ObjectType]='QUESTIONNAIRE' AND [Sent]=" + prjSent.ToString());
                                    if (entries.Length != 0)
                                    {
                                        this.AddString(this.GetString("##Sync_Questionnaire_Update##"), 2, ref retList);
                                        // Only the first matching entry's status and comment are
                                        // reported for the questionnaire.
                                        if (entries[0]["Status"].ToString() != "OK")
                                        {
                                            // A null Comment makes ?. return null, so the
                                            // concatenation adds nothing after the error label.
                                            this.AddString(": " + globErrorString + " " + entries[0]["Comment"]?.ToString(), 3, ref retList);
                                        }
                                        else
                                        {
                                            this.AddString(": " + globSuccessString, 3, ref retList);
                                        }
                                        this.NewLine(ref retList);
                                    }

                                    // Same single-status pattern as the questionnaire line,
                                    // applied to quota updates.
                                    entries = dtEntries.Select("[ProjectId] = " + prjId.ToString() + " AND [ObjectType]='AGENTQUOTA' AND [Sent]=" + prjSent.ToString());
                                    if (entries.Length != 0)
                                    {
                                        this.AddString(this.GetString("##Sync_IntQuota_Update##"), 2, ref retList);
                                        if (entries[0]["Status"].ToString() != "OK")
                                        {
                                            this.AddString(": " + globErrorString + " " + entries[0]["Comment"]?.ToString(), 3, ref retList);
                                        }
                                        else
                                        {
                                            this.AddString(": " + globSuccessString, 3, ref retList);
                                        }
                                        this.NewLine(ref retList);
                                    }

                                    // The sample update line takes its status from the first
                                    // entry. Every case key is then listed, with failed ones
                                    // tagged.
                                    entries = dtEntries.Select("[ProjectId] = " + prjId.ToString() + " AND [ObjectType]='CASE' AND [Sent]=" + prjSent.ToString());
                                    if (entries.Length != 0)
                                    {
                                        interString = this.GetString("##Sync_Sample_Update##: ");
                                        if (entries[0]["Status"].ToString() != "OK")
                                        {
                                            this.AddString(interString + globErrorString + " " + entries[0]["Comment"]?.ToString(), 2, ref retList);
                                        }
                                        else
                                        {
                                            this.AddString(interString + globSuccessString, 2, ref retList);
                                        }
                                        this.NewLine(ref retList);

                                        this.AddString(this.GetString("##Global_CaseId##"), 3, ref retList);
                                        this.NewLine(ref retList);
                                        for (int i = 0; i < entries.Length; i++)
                                        {
                                            interString = string.Format("{0}", entries[i]["ObjectKey"]);
                                            if (entries[i]["Status"].ToString() != "OK")
                                            {
                                                interString += " (" + globErrorString + ")";
                                            }
                                            this.AddString(interString, 3, ref retList);
                                            this.NewLine(ref retList);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // In the messages section, Comment goes in column 3 (From for sent, MessageToID
                // for received) and ObjectKey goes in column 4 under Subject. If the column 3 text
                // already extends past the column 4 margin, the subject is appended with no
                // padding.
                entries = dtEntries.Select("[ObjectType]='MAIL'");
                if (entries.Length != 0)
                {
                    this.NewLine(ref retList);
                    this.AddString(this.GetString("##CAPIClient_Messages##"), 0, ref retList);
                    this.NewLine(ref retList);

                    entries = dtEntries.Select("[ObjectType]='MAIL' AND [Sent]=1");
                    if (entries.Length != 0)
                    {
                        interString = string.Format("{0} message(s) sent", entries.Length);
                        this.AddString(interString, 2, ref retList);
                        this.NewLine(ref retList);

                        this.AddString(this.GetString("##Global_From##"), 3, ref retList);
                        this.AddString(this.GetString("##Global_Subject##"), 4, ref retList);
                        this.NewLine(ref retList);

                        for (int i = 0; i < entries.Length; i++)
                        {
                            interString = (DBNull.Value == entries[i]["Comment"] ? "" : entries[i]["Comment"].ToString());
                            this.AddString(interString, 3, ref retList);

                            interString = (DBNull.Value == entries[i]["ObjectKey"] ? "" : entries[i]["ObjectKey"].ToString());
                            this.AddString(interString, 4, ref retList);
                            this.NewLine(ref retList);
                        }
                    }

                    entries = dtEntries.Select("[ObjectType]='MAIL' AND [Sent]=0");
                    if (entries.Length != 0)
                    {
                        interString = string.Format("{0} message(s) received", entries.Length);
                        this.AddString(interString, 2, ref retList);
                        this.NewLine(ref retList);

                        this.AddString(this.GetString("##Global_MessageToID##"), 3, ref retList);
                        this.AddString(this.GetString("##Global_Subject##"), 4, ref retList);
                        this.NewLine(ref retList);

                        for (int i = 0; i < entries.Length; i++)
                        {
                            interString = (DBNull.Value == entries[i]["Comment"] ? "" : entries[i]["Comment"].ToString());
                            this.AddString(interString, 3, ref retList);

                            interString = (DBNull.Value == entries[i]["ObjectKey"] ? "" : entries[i]["ObjectKey"].ToString());
                            this.AddString(interString, 4, ref retList);
                            this.NewLine(ref retList);
                        }
                    }
                }

                // Post-sync commands are DOSCMD entries whose Comment starts with AFTER. They use
                // the same status logic and listing order as the pre-sync block.
                entries = dtEntries.Select("[ObjectType]='DOSCMD' AND [Comment] LIKE 'AFTER%' AND [Status]='OK'");
                entries2 = dtEntries.Select("[ObjectType]='DOSCMD' AND [Comment] LIKE 'AFTER%' AND [Status]<>'OK'");
                if (entries.Length != 0 || entries2.Length != 0)
                {
                    this.NewLine(ref retList);
                    this.AddString(this.GetString("##PostSyncCmdExec##"), 0, ref retList);
                    this.NewLine(ref retList);

                    this.AddString(this.GetString("##Global_Status##: "), 1, ref retList);
                    if (entries2.Length != 0)
                    {
                        interString = globErrorString;
                    }
                    else
                    {
                        interString = globSuccessString;
                    }
                    this.AddString(interString, 2, ref retList);
                    this.NewLine(ref retList);

                    this.AddString(this.GetString("##Global_Commands##: "), 1, ref retList);
                    for (int i = 0; i < entries2.Length; i++)
                    {
                        interString = entries2[i]["ObjectKey"].ToString() + " : ERROR";
                        this.AddString(interString, 2, ref retList);
                        this.NewLine(ref retList);
                    }

                    for (int i = 0; i < entries.Length; i++)
                    {
                        interString = entries[i]["ObjectKey"].ToString();
                        this.AddString(interString, 2, ref retList);
                        this.NewLine(ref retList);
                    }
                }
            }
            catch (System.Exception)
            {
                retList = null;
                throw;
            }

            return retList;
        }

        /// <summary>
        /// Column selects a minimum string length before the text: 1 is 4, 2 is 35, 3 is 55, 4 is
        /// 75, and any other value, such as 0, is 0. The margin counts characters of the built
        /// string, not visible columns.
        /// </summary>
        private void AddString(string _s, int _column, ref List<string> _retList)
        {
            // The first call on an empty list creates the line to write into, so no NewLine is
            // needed first.
            if (_retList.Count == 0)
            {
                _retList.Add("");
            }

            string line = _retList[_retList.Count - 1];
            int marge1 = 0;
            switch (_column)
            {
                case 1:
                    marge1 = 4;
                    break;
                case 2:
                    marge1 = 35;
                    break;
                case 3:
                    marge1 = 55;
                    break;
                case 4:
                    marge1 = 75;
                    break;
            }
            // Each step adds the six characters of "&nbsp;" but only one visible space. So column
            // 2 on an empty line adds 6 entities (length 36, which reaches 35), and column 1 adds
            // one entity (length 6). A line already at or past the margin gets no padding.
            while (line.Length < marge1)
            {
                line += "&nbsp;";
            }

            line += _s;
            // The last entry is replaced because strings are immutable and the padded text is a
            // new string.
            _retList.RemoveAt(_retList.Count - 1);
            _retList.Add(line);
        }

        /// <summary>
        /// Starts an empty line. The next AddString pads and writes into it.
        /// </summary>
        private void NewLine(ref List<string> _retList)
        {
            _retList.Add("");
        }

        /// <summary>
        /// The interpolation turns a null translation into an empty string. Labels passed with text
        /// outside the ## markers are sent to the translator unchanged.
        /// </summary>
        private string GetString(string _in)
        {
            return $"{Torrira.Service.InternationalService.Instance.RessourceManagerInstance.GetStringTranslated(_in, this.CurrentIdentity.Language)}";
        }

        #endregion Private Methods
    }
}
