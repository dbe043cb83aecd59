/*
 * Imports respondents from a sample archive and, when a structure XML file sits beside the chosen
 * respondent XML file, also loads project settings from that structure file. Execute picks the
 * respondent file, builds a default field map if all fields are imported, and passes a Reader to
 * the respondent importer. It then calls ImportProjectSettings and a SQL pass that rewrites
 * interviewer names in rules to agent ids. Each settings section reopens the structure file,
 * parses it, fills a DataSet, replaces or merges rows, and saves. Role import runs before quota
 * import because quota strata look up new role ids through the shared roleImportMgr, which Execute
 * clears when it finishes.
 */
namespace Torrira.DTS.Adaptor.CommandCenter
{
    using DirectoryServer;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Xml;
    using Torrira.Common.Monitoring;
    using Torrira.Data;
    using Torrira.Data.BusinessProcess;
    using Torrira.DTS.Configuration;
    using Torrira.Service;

    /// <summary>
    /// Import task for one archive format, selected through SupportedFormat. It keeps a
    /// RoleImportManager across the settings steps of a single Execute run.
    /// </summary>
    public class ImportTask : DTSBaseImportTask, IDTSImportTask
    {
        /// <summary>
        /// Turns a respondent file name into its structure file name. Execute cuts "sample.xml" at
        /// its last ".xml" and appends this suffix, giving "sample_structure.xml". ExecutePreview
        /// skips any entry whose name contains it.
        /// </summary>
        private const string XMLSTRUCTUREFILE_EXTENTION = "_structure.xml";
        /// <summary>
        /// Only ExecutePreview uses it, to decide whether the source is an archive whose extracted
        /// entries must be searched.
        /// </summary>
        private const string ZIPFILE_EXTENSION = ".zip";
        /// <summary>
        /// Suffix used to pick the respondent file among the extracted entries, and the point at
        /// which Execute cuts that name to build the structure file name.
        /// </summary>
        private const string XMLFILE_EXTENSION = ".xml";

        /// <summary>
        /// Configuration key whose value, once trimmed, turns on role assignment mode when it
        /// equals "ROLE".
        /// </summary>
        private const string SAMPLE_ASSIGNMENT_MODE = "SampleAssignmentMode";
        private const string EnforceStrataStateInInterview = "EnforceStrataStateInInterview";
        /// <summary>
        /// Boolean configuration key that gates role import in ImportProjectSettings and role
        /// lookups for quota strata.
        /// </summary>
        private const string INCLUDEROLESINFO_PARAM = "IncludeRolesInfo";

        /// <summary>
        /// Role id mapping that ImportRolesInfoSettings builds from the file's roles and the
        /// reloaded database roles. ImportQuotaSettings and QuotaImportManager.LinkAllRoles read
        /// it. Execute sets it to null at the end, so Execute and ExecutePreview recreate it when
        /// it is missing.
        /// </summary>
        private RoleImportManager roleImportMgr;

        public ImportTask()
            : base()
        {
            // Created here for the first run; later runs rely on the null checks in Execute and
            // ExecutePreview.
            this.roleImportMgr = new RoleImportManager();
        }

        public override string SupportedFormat
        {
            get { return "CommandCenter"; }
        }
        #region Roles informations/Assignment rules sample importation

        /// <summary>
        /// Replaces the project's roles and role assignments with those in the structure file, but
        /// only in role assignment mode; otherwise the method opens the file and changes nothing.
        /// Steps run in a fixed order. Quota info is cached and quota roles are unlinked. Existing
        /// assignments are deleted and saved. Roles are rebuilt from the file and reloaded to learn
        /// their stored ids. File assignments are inserted with remapped RoleId values, and quotas
        /// are relinked. Unlike the other section methods, an XmlException here is not caught, so
        /// it reaches Execute and marks the run as failed.
        /// </summary>
        private void ImportRolesInfoSettings(string _structFileName)
        {
            // A zero-length file still goes through the delete and save steps in role mode, with
            // no rows to add from the file.
            bool hasEmptyFile = false;
            // The comparison is case-sensitive after trimming, so " ROLE " matches and "Role" does
            // not.
            bool isRoleAssignmentMode = (config.GetParameter(ImportTask.SAMPLE_ASSIGNMENT_MODE).Trim() == "ROLE");
            XmlDocument _doc;
            XmlTextReader xmlTextReader = null;
            if (!File.Exists(_structFileName))
            {
                return;
            }

            // BaseStream.Length is the file size in bytes, which is how an empty file is detected
            // without parsing it.
            StreamReader _sr = new StreamReader(_structFileName);

            if (_sr.BaseStream.Length <= 0)
            {
                hasEmptyFile = true;
            }
            try
            {

                if (isRoleAssignmentMode)
                {
                    xmlTextReader = new XmlTextReader(_sr);
                    // A null XmlResolver stops the reader from fetching external DTDs or entities
                    // that the file refers to.
                    xmlTextReader.XmlResolver = null;

                    _doc = new XmlDocument();

                    if (!hasEmptyFile)
                    {
                        // Loading a zero-length stream would throw an XmlException for a missing
                        // root element, so the load is skipped and the document stays empty.
                        _doc.Load(xmlTextReader);
                    }

                    Role roleDataControler = new Role();
                    DataSet ds = new DataSet();

                    // The quota info is cached before roles are unlinked so that LinkAllRoles at
                    // the end can reattach roles through the new id mapping.
                    QuotaImportManager quotaImportMgr = new QuotaImportManager((uint)config.ProjectId, config.UserId);

                    quotaImportMgr.CacheQuotaInfo();
                    quotaImportMgr.UnlinkAllRoles();

                    XmlNodeList roles = null;
                    XmlNodeList rolesAssignment = null;

                    if (!hasEmptyFile)
                    {
                        roles = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.RoleXPathString);
                        rolesAssignment = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.RoleAssignmentXPathString);
                    }

                    RoleAssignment raDataControler = new RoleAssignment();
                    // Loads the current assignments, marks them all deleted and saves them, so the
                    // project has no assignments while roles are rebuilt.
                    raDataControler.Fill((uint)config.ProjectId, ds, CommandCenterAdaptorSharedInfo.RoleAssignment_Table);
                    Torrira.Common.Sql.Tools.DeleteAllRows(ds.Tables[CommandCenterAdaptorSharedInfo.RoleAssignment_Table]);
                    raDataControler.UpdateRA((uint)config.ProjectId, ds, CommandCenterAdaptorSharedInfo.RoleAssignment_Table);

                    // The source mapping is cached from the XML role nodes before the table rows
                    // are deleted; on an empty file it receives null.
                    roleDataControler.Fill((uint)config.ProjectId, ds, CommandCenterAdaptorSharedInfo.Role_Table, false);
                    roleImportMgr.CacheRoleTableAsSource(roles);
                    Torrira.Common.Sql.Tools.DeleteAllRows(ds.Tables[CommandCenterAdaptorSharedInfo.Role_Table]);
                    // Adds only file roles whose Name is not yet among the current rows. Deleted
                    // rows are not matched, so in effect duplicates within the file collapse to
                    // the first.
                    UpdateRoleFromXmlNodes(roles, ds.Tables[CommandCenterAdaptorSharedInfo.Role_Table]);
                    roleDataControler.Update((uint)config.ProjectId, ds, CommandCenterAdaptorSharedInfo.Role_Table);

                    // Clears and refills the table so that the destination cache sees the roles as
                    // stored, with the ids the database gave them.
                    ds.Tables[CommandCenterAdaptorSharedInfo.Role_Table].Clear();
                    roleDataControler.Fill((uint)config.ProjectId, ds, CommandCenterAdaptorSharedInfo.Role_Table, false);
                    roleImportMgr.CacheRoleTableAsDestination(ds.Tables[CommandCenterAdaptorSharedInfo.Role_Table]);

                    if (rolesAssignment != null && rolesAssignment.Count > 0)
                    {

                        foreach (XmlNode roleAssignment in rolesAssignment)
                        {
                            DataRow row = ds.Tables[CommandCenterAdaptorSharedInfo.RoleAssignment_Table].NewRow();
                            // Each child element becomes a column of the same name. A child whose
                            // name is not a column makes the DataRow indexer throw
                            // ArgumentException.
                            foreach (XmlNode col in roleAssignment)
                            {
                                if (col.Name.Equals("RoleId"))
                                {
                                    // RoleId values in the file refer to source ids, so they are
                                    // swapped for the id that GetReplacedIdOf returns from the
                                    // source and destination caches.
                                    row[col.Name] = roleImportMgr.GetReplacedIdOf(col.InnerText);
                                }
                                else
                                {
                                    row[col.Name] = col.InnerText;
                                }
                            }
                            ds.Tables[CommandCenterAdaptorSharedInfo.RoleAssignment_Table].Rows.Add(row);
                        }
                        // Saved only when the file has assignments; otherwise the table stays
                        // empty after the earlier clear.
                        raDataControler.UpdateRA((uint)config.ProjectId, ds, CommandCenterAdaptorSharedInfo.RoleAssignment_Table);
                    }

                    // Runs even when the file had no roles, using whatever mapping the two caches
                    // produced.
                    quotaImportMgr.LinkAllRoles(roleImportMgr);

                }


            }
            finally
            {
                // Only the XmlTextReader is closed here; it exists only in role mode.
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }

        }
        #endregion

        #region Quota Importation
        /// <summary>
        /// Loads global quota, quota strata, quota settings and schedules from the structure file,
        /// then starts a threaded quota recomputation. Strata are replaced. The global quota row is
        /// updated in place, settings are merged by section and ident, and schedules are added to
        /// the unmodified rows that were filled. Nothing catches exceptions here, so a parse or
        /// conversion error reaches Execute, after any earlier saves.
        /// </summary>
        private void ImportQuotaSettings(string _structFileName)
        {
            bool hasEmptyFile = false;
            // GetStringParameter with a "" default means a missing parameter gives false rather
            // than an error.
            bool isRoleAssignmentMode = this.config.GetStringParameter(ImportTask.SAMPLE_ASSIGNMENT_MODE, "").Trim().Equals("ROLE");
            bool includeRolesInfo = this.config.GetBoolParameter(ImportTask.INCLUDEROLESINFO_PARAM, false);
            XmlDocument _doc;
            XmlTextReader xmlTextReader = null;
            if (!System.IO.File.Exists(_structFileName))
            {
                return;
            }

            StreamReader _sr = new StreamReader(_structFileName);

            if (_sr.BaseStream.Length <= 0)
            {
                hasEmptyFile = true;
            }
            try
            {
                xmlTextReader = new XmlTextReader(_sr);
                xmlTextReader.XmlResolver = null;

                _doc = new XmlDocument();

                if (!hasEmptyFile)
                {
                    _doc.Load(xmlTextReader);
                }

                //QUOTA GROUPS

                QuotasDefinition quotasDataControler = new QuotasDefinition();
                System.Data.DataSet quotasDS = new DataSet();
                // All three tables share one DataSet, and each is saved separately after the file
                // is read.
                quotasDataControler.FillGlobalQuotas((uint)config.ProjectId, quotasDS, CommandCenterAdaptorSharedInfo.GlobalQuotas_Table);
                quotasDataControler.FillQuotasSettings((uint)config.ProjectId, quotasDS, CommandCenterAdaptorSharedInfo.QuotaSettings_Table);
                quotasDataControler.FillStratum((uint)config.ProjectId, quotasDS, CommandCenterAdaptorSharedInfo.QuotasStratum_Table);

                XmlNodeList QuotaGlobalRows = null;
                XmlNodeList QuotaSettingsRows = null;
                XmlNodeList QuotaStratumRows = null;

                if (!hasEmptyFile)
                {
                    QuotaGlobalRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.QtGlobalQtXPathString);
                    QuotaSettingsRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.QtSettingsXPathString);
                    QuotaStratumRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.QtStratumXPathString);
                }

                // Existing strata are always deleted, so a file with no strata rows leaves the
                // project with none once UpdateStratum runs.
                Torrira.Common.Sql.Tools.DeleteAllRows(quotasDS.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table]);

                // Total used to derive strata percentages. It stays 0 when the global quota row is
                // new rather than updated, which makes every missing percentage 0.
                double totalQuota = 0;

                if (QuotaGlobalRows != null && QuotaGlobalRows.Count > 0)
                {
                    DataRow row = quotasDS.Tables[CommandCenterAdaptorSharedInfo.GlobalQuotas_Table].NewRow();
                    // Only the first global quota node is used; any others are ignored.
                    XmlNode globalQuotaRow = QuotaGlobalRows[0];
                    if (globalQuotaRow.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode col in globalQuotaRow.ChildNodes)
                        {
                            row[col.Name] = col.InnerText;
                        }
                        // An existing global row keeps every column except QtStratum and QtQuota.
                        // The cast requires QtQuota to be held as a double in this table.
                        if (quotasDS.Tables[CommandCenterAdaptorSharedInfo.GlobalQuotas_Table].Rows.Count > 0)
                        {
                            quotasDS.Tables[CommandCenterAdaptorSharedInfo.GlobalQuotas_Table].Rows[0]["QtStratum"] = row["QtStratum"];
                            quotasDS.Tables[CommandCenterAdaptorSharedInfo.GlobalQuotas_Table].Rows[0]["QtQuota"] = row["QtQuota"];
                            totalQuota = (double)row["QtQuota"];
                        }
                        else
                        {
                            // With no stored global row, the file row is added as it is and
                            // totalQuota stays 0.
                            quotasDS.Tables[CommandCenterAdaptorSharedInfo.GlobalQuotas_Table].Rows.Add(row);
                        }
                    }
                }

                // Strata are renumbered 1, 2, 3 in file order, ignoring the QtStratum values in
                // the file.
                int strat = 1;
                if (QuotaStratumRows != null && QuotaStratumRows.Count > 0)
                {

                    foreach (XmlNode QuotaStratumRow in QuotaStratumRows)
                    {
                        DataRow row = quotasDS.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].NewRow();
                        foreach (XmlNode col in QuotaStratumRow.ChildNodes)
                        {
                            if (col.Name.Equals("QtStratum"))
                            {
                                row[col.Name] = strat.ToString();
                            }
                            else if (col.Name.Equals("QtOnline") || col.Name.Equals("QtFrequence") || col.Name.Equals("QtUnused"))
                            {
                                // Online, frequency and unused counters start at "0" in the new
                                // strata.
                                row[col.Name] = "0";
                            }
                            else if (col.Name.Equals("QtGroup"))
                            {
                                // In role assignment mode the group is left empty, because strata
                                // are tied to roles through RoleId instead.
                                if (!isRoleAssignmentMode)
                                {
                                    row["QtGroup"] = col.InnerText;
                                }
                            }
                            else if (col.Name.Equals("RoleName"))
                            {
                                if (isRoleAssignmentMode && includeRolesInfo)
                                {
                                    // A lookup result of -1 leaves RoleId unset. Role lookup runs
                                    // only when roles were also imported, so the mapping built in
                                    // ImportRolesInfoSettings is available.
                                    int roleId = roleImportMgr.GetReplacedIdFromName(col.InnerText);
                                    if (roleId != -1)
                                    {
                                        row["RoleId"] = roleId;
                                    }
                                }
                            }
                            else if (col.Name.Equals("RoleCategory") || col.Name.Equals("RoleId"))
                            {
                                // Source role columns are dropped, because RoleId is set only from
                                // the RoleName lookup above.
                                continue;
                            }
                            else
                            {
                                row[col.Name] = col.InnerText;
                            }
                        }

                        // DBNull.ToString() is "", so a column that was never set counts as empty.
                        // Example: with totalQuota 1000 and QtQuota 250 the percentage is 250 /
                        // 1000 * 100 = 25.
                        if (string.IsNullOrEmpty(row["QtQuotaPercentage"].ToString()))
                        {
                            // Prevents division by zero. A zero stratum quota also gives 0 without
                            // dividing.
                            if (totalQuota == 0 || (double)row["QtQuota"] == 0)
                            {
                                row["QtQuotaPercentage"] = 0;
                            }
                            else
                            {
                                row["QtQuotaPercentage"] = ((double)row["QtQuota"]) / totalQuota * 100;
                            }
                        }
                        quotasDS.Tables[CommandCenterAdaptorSharedInfo.QuotasStratum_Table].Rows.Add(row);
                        strat++;
                    }
                }

                if (QuotaSettingsRows != null && QuotaSettingsRows.Count > 0)
                {

                    foreach (XmlNode QuotaSettingsRow in QuotaSettingsRows)
                    {
                        DataRow row = quotasDS.Tables[CommandCenterAdaptorSharedInfo.QuotaSettings_Table].NewRow();
                        foreach (XmlNode col in QuotaSettingsRow.ChildNodes)
                        {
                            if (col.Name.Equals("modified"))
                            {
                                // modified is stamped with the current UTC time rather than taken
                                // from the file.
                                row[col.Name] = DateTime.UtcNow;
                            }
                            else
                            {
                                row[col.Name] = col.InnerText;
                            }
                        }
                        // If Already exist Update it
                        DataRow[] result = quotasDS.Tables[CommandCenterAdaptorSharedInfo.QuotaSettings_Table].Select("INSSECTION = '" + row["INSSECTION"]?.ToString().Replace("'", "''") + "' AND INSIDENT = '" + row["INSIDENT"]?.ToString().Replace("'", "''") + "'");
                        if (result.Length > 0)
                        {
                            result[0]["INSVALUE"] = row["INSVALUE"];
                            result[0]["modified"] = DateTime.UtcNow;
                        }
                        else
                        {
                            quotasDS.Tables[CommandCenterAdaptorSharedInfo.QuotaSettings_Table].Rows.Add(row);
                        }
                    }

                }
                // Saves in the order global, settings, strata, then starts the recomputation,
                // which uses the project's questionnaire and therefore the strata just saved.
                quotasDataControler.UpdateGlobalQuotas((uint)config.ProjectId, quotasDS, CommandCenterAdaptorSharedInfo.GlobalQuotas_Table);
                quotasDataControler.UpdateQuotasSettings((uint)config.ProjectId, this.config.UserId, quotasDS, CommandCenterAdaptorSharedInfo.QuotaSettings_Table);
                quotasDataControler.UpdateStratum((uint)config.ProjectId, this.config.UserId, quotasDS, CommandCenterAdaptorSharedInfo.QuotasStratum_Table, true);
                QuotasCalculator.GenerateQuotasCalculationStoreProcAndRecomputeThreaded(this.config.UserId, this.config.ProjectId, QuestionnaireManager.GetQuestionnaireForProject(this.config.ProjectId), null);

                //SCHEDULES
                XmlNodeList schedules = null;

                if (!hasEmptyFile)
                {
                    // Schedules are read only from a non-empty file; otherwise the schedule block
                    // is skipped.
                    schedules = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.SchXPathString);
                }

                if (schedules != null && schedules.Count > 0)
                {
                    QuotasSchedule Schedulesrows = new QuotasSchedule();
                    // File schedules are added next to the rows that this fill loads, and nothing
                    // is deleted first.
                    Schedulesrows.FillSchedulesUnmodified((uint)config.ProjectId, quotasDS, CommandCenterAdaptorSharedInfo.Schedules_Table, true);
                    for (int i = 0; i < schedules.Count; i++)
                    {
                        DataRow row = quotasDS.Tables[CommandCenterAdaptorSharedInfo.Schedules_Table].NewRow();
                        foreach (XmlNode col in schedules[i].ChildNodes)
                        {
                            switch (col.Name)
                            {
                                case "SchNumber":
                                    // SchNumber is renumbered 1-based by position in the file.
                                    row[col.Name] = i + 1;
                                    break;
                                case "Schtime":
                                    // Only hour and minute are kept, placed on today's local date
                                    // with seconds at 0. A value of "18:30:45" becomes today at
                                    // 18:30:00. Text that DateTime.Parse rejects throws
                                    // FormatException, which fails the run in Execute.
                                    DateTime myschDate = DateTime.Parse(col.InnerText);
                                    row[col.Name] = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, myschDate.Hour, myschDate.Minute, 0);
                                    break;
                                default:
                                    row[col.Name] = col.InnerText;
                                    break;
                            }
                        }
                        quotasDS.Tables[CommandCenterAdaptorSharedInfo.Schedules_Table].Rows.Add(row);
                    }
                    // Saved with the user's time zone, which is also the zone used by the other
                    // time-based saves.
                    Schedulesrows.UpdateUnmodified(config.ProjectId, this.config.UserId, quotasDS, CommandCenterAdaptorSharedInfo.Schedules_Table, this.config.UserTimeZone);
                }
            }

            finally
            {
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }

        }

        /// <summary>
        /// Returns whether a current row has the given column equal to the value. An empty table
        /// returns false without building a filter. The value has its quotes doubled, so O'Brien
        /// becomes 'O''Brien', but the column name goes into the filter unchanged. DataTable.Select
        /// skips rows marked deleted.
        /// </summary>
        private bool IsInTable(System.Data.DataTable _dataTable, string _columnName, string _columnValue)
        {
            if (_dataTable.Rows.Count <= 0)
            {
                return false;
            }

            string expression = string.Format("{0} = '{1}'", _columnName, _columnValue?.Replace("'", "''"));
            if (_dataTable.Select(expression).Length > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends one row for each role node whose Name child is not already a current row in the
        /// table. The row also gets the node's first Category child, if there is one. Other
        /// children of the node are ignored, and nodes without a Name child add nothing.
        /// </summary>
        private void UpdateRoleFromXmlNodes(XmlNodeList _RoleFromXml, DataTable _RoleTable)
        {
            if (_RoleFromXml != null && _RoleFromXml.Count > 0)
            {
                foreach (XmlNode roleRow in _RoleFromXml)
                {
                    DataRow dr = null;
                    foreach (XmlNode col in roleRow.ChildNodes)
                    {
                        if (col.Name.Equals("Name") && !this.IsInTable(_RoleTable, "Name", col.InnerText))
                        {
                            dr = _RoleTable.NewRow();
                            dr["Name"] = col.InnerText;

                            foreach (XmlNode col_ in roleRow.ChildNodes)
                            {
                                if (col_.Name.Equals("Category"))
                                {
                                    dr["Category"] = col_.InnerText;
                                    break;
                                }
                            }
                        }
                    }

                    if (dr != null)
                    {
                        _RoleTable.Rows.Add(dr);
                        dr = null;
                    }
                }
            }
        }

        #endregion

        #region FieldOptions Importation

        /// <summary>
        /// Replaces all field options with those in the structure file. When the file has none, it
        /// inserts the defaults from InsertDefaultOptions instead. A malformed file throws during
        /// Load, before any data is touched, and the XmlException is swallowed.
        /// </summary>
        private void ImportFieldOptions(string _structFileName)
        {
            XmlTextReader xmlTextReader = null;

            if (!System.IO.File.Exists(_structFileName))
            {
                return;
            }

            StreamReader _sr = new StreamReader(_structFileName);

            // A zero-length file returns before any change, unlike the role and quota steps, which
            // still run on an empty file.
            if (_sr.BaseStream.Length <= 0)
            {
                return;
            }

            try
            {

                xmlTextReader = new XmlTextReader(_sr);
                xmlTextReader.XmlResolver = null;
                XmlDocument _doc = new XmlDocument();
                _doc.Load(xmlTextReader);

                FieldOption dpFieldOption = new FieldOption();
                DataSet ds = new DataSet();

                dpFieldOption.Fill((uint)config.ProjectId, config.UserTimeZone, ds, CommandCenterAdaptorSharedInfo.Cbt_FieldOptions_Table);
                // Existing options are marked deleted, so the saved result holds only file rows or
                // the default rows.
                Torrira.Common.Sql.Tools.DeleteAllRows(ds.Tables[CommandCenterAdaptorSharedInfo.Cbt_FieldOptions_Table]);
                XmlNodeList FieldOptionsRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.Cbt_FieldOptionsXPathString);

                if (FieldOptionsRows.Count > 0)
                {
                    foreach (XmlNode FieldOptionsRow in FieldOptionsRows)
                    {
                        DataRow row = ds.Tables[CommandCenterAdaptorSharedInfo.Cbt_FieldOptions_Table].NewRow();
                        foreach (XmlNode col in FieldOptionsRow.ChildNodes)
                        {
                            row[col.Name] = col.InnerText;
                        }
                        ds.Tables[CommandCenterAdaptorSharedInfo.Cbt_FieldOptions_Table].Rows.Add(row);
                    }
                }
                else
                {
                    // Happens only when the file parses but has no option rows.
                    this.InsertDefaultOptions(ds.Tables[CommandCenterAdaptorSharedInfo.Cbt_FieldOptions_Table]);
                }
                dpFieldOption.Update((uint)config.ProjectId, config.UserId, ds, CommandCenterAdaptorSharedInfo.Cbt_FieldOptions_Table);
            }
            catch (XmlException)
            {
                return;
            }
            finally
            {
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }
        }

        #endregion

        #region Special Fields Importation

        /// <summary>
        /// Copies each child of the matched nodes to a string page field of the working container
        /// on the directory server. The container id falls back to the project id.
        /// SAMPLEASSIGNMENTMODE is copied as it is. Every other field becomes "TRUE" when its text
        /// is "true" in any case and "FALSE" otherwise, so "True" gives "TRUE" and "yes" gives
        /// "FALSE".
        /// </summary>
        private void ImportSpecialFields(string _structFileName)
        {
            XmlTextReader xmlTextReader = null;

            if (!System.IO.File.Exists(_structFileName))
            {
                return;
            }

            StreamReader _sr = new StreamReader(_structFileName);

            if (_sr.BaseStream.Length <= 0)
            {
                return;
            }

            try
            {
                xmlTextReader = new XmlTextReader(_sr);
                xmlTextReader.XmlResolver = null;
                XmlDocument _doc = new XmlDocument();
                _doc.Load(xmlTextReader);
                XmlNodeList _SpecialFieldRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.Cbt_TblPagesXPathString);
                // No matching nodes means nothing to write, so the method returns without
                // contacting the directory server.
                if (_SpecialFieldRows != null && _SpecialFieldRows.Count <= 0)
                {
                    return;
                }
                if (_SpecialFieldRows != null)
                {
                    foreach (XmlNode _SpecialFields in _SpecialFieldRows)
                    {
                        foreach (XmlNode _SpecialField in _SpecialFields.ChildNodes)
                        {
                            // Each field gets its own client and its own StartModification and
                            // StopModification pair on the same container id.
                            DirectoryServerClient dsc = DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue);
                            dsc.StartModification((uint)config.GetIntParameter("WorkingContainer", config.ProjectId));
                            if (_SpecialField.Name == "SAMPLEASSIGNMENTMODE")
                            {
                                dsc.SetStringItemPageField((uint)config.GetIntParameter("WorkingContainer", config.ProjectId), 12000u, _SpecialField.Name, _SpecialField.InnerText);
                            }
                            else
                            {
                                dsc.SetStringItemPageField((uint)config.GetIntParameter("WorkingContainer", config.ProjectId), 12000u, _SpecialField.Name, _SpecialField.InnerText.ToLower() == "true" ? "TRUE" : "FALSE");
                            }
                            dsc.StopModification((uint)config.GetIntParameter("WorkingContainer", config.ProjectId));

                        }
                    }
                }
            }
            catch (XmlException)
            {
                return;
            }
            finally
            {
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }
        }

        #endregion

        #region Imported Fields Importation

        /// <summary>
        /// Replaces the project's imported field mapping with the rows in the structure file. When
        /// the file has no such rows, the method returns before saving, so the stored mapping stays
        /// as it was.
        /// </summary>
        private void ImportImportedFields(string _structFileName)
        {
            XmlTextReader xmlTextReader = null;

            if (!System.IO.File.Exists(_structFileName))
            {
                return;
            }

            StreamReader _sr = new StreamReader(_structFileName);

            if (_sr.BaseStream.Length <= 0)
            {
                return;
            }

            try
            {

                xmlTextReader = new XmlTextReader(_sr);
                xmlTextReader.XmlResolver = null;
                XmlDocument _doc = new XmlDocument();
                _doc.Load(xmlTextReader);

                DataTable _FieldMapping = ImportationFieldMapping.GetFieldMapping((uint)config.ProjectId).Tables[0];
                // The table is renamed to the shared table name before it is edited and saved.
                _FieldMapping.TableName = CommandCenterAdaptorSharedInfo.Cbt_ImportedFields_Table;
                // AcceptChanges removes the rows marked deleted and commits the table, so the rows
                // added from the file are its only pending changes.
                Torrira.Common.Sql.Tools.DeleteAllRows(_FieldMapping);
                _FieldMapping.AcceptChanges();
                XmlNodeList _ImportedFieldRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.Cbt_ImportedFieldsXPathString);
                if (_ImportedFieldRows != null && _ImportedFieldRows.Count <= 0)
                {
                    return;
                }
                if (_ImportedFieldRows != null)
                {
                    foreach (XmlNode _ImportedFields in _ImportedFieldRows)
                    {

                        DataRow dr = _FieldMapping.NewRow();
                        foreach (XmlNode col in _ImportedFields.ChildNodes)
                        {

                            // Each child element becomes the column of the same name, as text.
                            dr[col.Name] = col.InnerText;
                        }
                        _FieldMapping.Rows.Add(dr);
                    }
                }

                ImportationFieldMapping.SaveFieldMapping((uint)config.ProjectId, config.UserId, _FieldMapping, "");
            }
            catch (XmlException)
            {
                return;
            }
            finally
            {
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }
        }
        #endregion

        #region CallBack setting Importation

        /// <summary>
        /// Adds the built-in option rows used when the file has no field options. Each row is split
        /// into INSSECTION, INSIDENT and INSVALUE. The array holds 33 strings, so Length / 3 gives
        /// 11 rows.
        /// </summary>
        private void InsertDefaultOptions(DataTable _optionsTable)
        {
            int keyCol = 0;
            int nameCol = 1;
            int valCol = 2;
            // Values are kept as strings. The permanent message entries use the same $Q and $N
            // tokens that Execute's default map binds to resRespondent and ResPhone.
            string[,] defaultvalues =  {
													{"OPTIONS",	"ADD INTERVIWER",				"1"},
													{"OPTIONS",	"ALLOW LOWER CASE IN OPENEND",	"1"},
													{"OPTIONS",	"ALLOW REVIEW",					"1"},
													{"OPTIONS",	"ALLOWED BACKWARDS JUMPS",		"1"},
                                                    {"OPTIONS",	"DisableNextNavigationOnBrowse","1"},
													{"OPTIONS",	"CONFIRM ENTRY",				"0"},
													{"OPTIONS",	"DISPLAY ALIAS",				"1"},
													{"OPTIONS",	"PERMANENT MESSAGE",			"$Q $N"},
													{"OPTIONS",	"REVIEW OPEN ENDS",				"1"},
													{"MESSAGES","PERMANENT MESSAGE",			"Questionnaire ID:$Q" + "            " + "Phone:$N"},
                                                    {"PROJECT", "INITIAL SUP",                  "SUP"}
											};

            for (int i = 0; i < (defaultvalues.Length / 3); i++)
            {
                DataRow dr = _optionsTable.NewRow();
                dr["INSSECTION"] = defaultvalues[i, keyCol];
                dr["INSIDENT"] = defaultvalues[i, nameCol];
                dr["INSVALUE"] = defaultvalues[i, valCol];
                _optionsTable.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Parses the structure file once and passes the document to four steps in order: rules
        /// settings, standard rules, extended rules and shifts. Each step saves on its own. An
        /// invalid dialing mode therefore throws after the rules settings are already saved, and
        /// that exception, unlike an XmlException, reaches Execute.
        /// </summary>
        private void ImportCallBackSettings(string _structFileName)
        {
            if (!System.IO.File.Exists(_structFileName))
            {
                return;
            }

            StreamReader _sr = new StreamReader(_structFileName);

            // An empty file returns without touching any callback data.
            if (_sr.BaseStream.Length <= 0)
            {
                return;
            }
            XmlTextReader xmlTextReader = null;

            try
            {

                xmlTextReader = new XmlTextReader(_sr);
                xmlTextReader.XmlResolver = null;
                XmlDocument _doc = new XmlDocument();
                _doc.Load(xmlTextReader);

                this.ImportRulesSettings(_doc);
                this.ImportStandardRules(_doc);
                this.ImportExtendedRules(_doc);
                this.ImportShifts(_doc);
            }
            catch (XmlException)
            {
                return;
            }
            finally
            {
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }
        }

        /// <summary>
        /// Merges rules settings by INSSECTION and INSIDENT, overwriting INSVALUE on a match and
        /// adding the row otherwise. When the file has no settings rows, the stored settings are
        /// blanked instead. RULES/MAX WAVES and RULES/PRIORITY OF FRESH become "0", and every other
        /// row becomes "". The rows are updated, not deleted.
        /// </summary>
        private void ImportRulesSettings(XmlDocument _doc)
        {
            DataSet ds = new DataSet();
            CallBackRule rulesDataControler = new CallBackRule();
            XmlNodeList rulesSettingsRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.Cbr_Rules_SettingsXPathString);
            rulesDataControler.FillRulesSettings((uint)config.ProjectId, config.UserId, ds, CommandCenterAdaptorSharedInfo.Cbr_Rules_Settings_Table);
            if (rulesSettingsRows.Count > 0)
            {
                foreach (XmlNode rulesSettingsRow in rulesSettingsRows)
                {
                    DataRow row = ds.Tables[CommandCenterAdaptorSharedInfo.Cbr_Rules_Settings_Table].NewRow();

                    foreach (XmlNode col in rulesSettingsRow.ChildNodes)
                    {
                        row[col.Name] = col.InnerText;
                    }

                    // Quotes are doubled for the filter syntax; only INSVALUE is copied onto an
                    // existing row.
                    DataRow[] result = ds.Tables[CommandCenterAdaptorSharedInfo.Cbr_Rules_Settings_Table].Select("INSSECTION = '" + row["INSSECTION"]?.ToString().Replace("'", "''") + "' AND INSIDENT = '" + row["INSIDENT"]?.ToString().Replace("'", "''") + "'");
                    if (result.Length > 0)
                    {
                        result[0]["INSVALUE"] = row["INSVALUE"];
                    }
                    else
                    {
                        ds.Tables[CommandCenterAdaptorSharedInfo.Cbr_Rules_Settings_Table].Rows.Add(row);
                    }
                }
            }
            else
            {
                foreach (DataRow dr in ds.Tables[CommandCenterAdaptorSharedInfo.Cbr_Rules_Settings_Table].Rows)
                {
                    if (dr["INSSECTION"].ToString() == "RULES")
                    {
                        if (dr["INSIDENT"].ToString() == "MAX WAVES" || dr["INSIDENT"].ToString() == "PRIORITY OF FRESH")
                        {
                            dr["INSVALUE"] = "0";
                        }
                        else
                        {
                            dr["INSVALUE"] = "";
                        }
                    }
                    else
                    {
                        dr["INSVALUE"] = "";
                    }
                }
            }
            rulesDataControler.UpdateRulesSettings((uint)config.ProjectId, config.UserId, ds, CommandCenterAdaptorSharedInfo.Cbr_Rules_Settings_Table);

        }

        /// <summary>
        /// Replaces all standard callback rules with those in the file; a file with none leaves the
        /// project with none. RulNumber is renumbered 1..n in file order, and modified becomes the
        /// current UTC time. DialingMode is checked and translated, and a missing
        /// RestrictionOverride defaults to 0. Column names are matched ignoring case.
        /// </summary>
        private void ImportStandardRules(XmlDocument _doc)
        {
            DataSet ds = new DataSet();
            CallBackRule rulesDataControler = new CallBackRule();
            XmlNodeList standardRulesRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.Cbr_RulesXPathString);
            rulesDataControler.FillRules((uint)config.ProjectId, config.UserId, ds, "CallBackRule");
            Torrira.Common.Sql.Tools.DeleteAllRows(ds.Tables["CallBackRule"]);
            int i = 0;
            foreach (XmlNode standardRulesRow in standardRulesRows)
            {
                i++;
                DataRow row = ds.Tables["CallBackRule"].NewRow();
                foreach (XmlNode col in standardRulesRow.ChildNodes)
                {
                    if (col.Name.Equals("RulNumber", StringComparison.InvariantCultureIgnoreCase))
                    {
                        row[col.Name] = i.ToString();
                    }
                    else if (col.Name.Equals("modified", StringComparison.InvariantCultureIgnoreCase))
                    {
                        row[col.Name] = DateTime.UtcNow;
                    }
                    else if (col.Name.Equals("DialingMode", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var dialingMode = col.InnerText;

                        if (this.IsValidDialingMode(dialingMode))
                        {
                            row[col.Name] = this.TranslateDialingMode(dialingMode);
                        }
                        else
                        {
                            // An invalid mode stops the method before UpdateRules, so the deleted
                            // rules are not saved. The message is built from resource keys plus
                            // the offending value.
                            throw new Exception("##InvalidDialingMode## [##Global_Rules##]:" + dialingMode + "##InvalidDialingMode_PossibleValue##: 0, 3");
                        }
                    }
                    else
                    {
                        row[col.Name] = col.InnerText;
                    }

                }

                // A file row without RestrictionOverride would otherwise be saved as DBNull; it
                // gets 0 instead.
                if (row["RestrictionOverride"] == DBNull.Value)
                {
                    row["RestrictionOverride"] = 0;
                }
                ds.Tables["CallBackRule"].Rows.Add(row);
            }

            rulesDataControler.UpdateRules((uint)config.ProjectId, config.UserId, ds, "CallBackRule");
        }

        /// <summary>
        /// Replaces all extended callback rules, with the same column handling as
        /// ImportStandardRules. ExtNumber is renumbered 1..n. Existing rules are deleted before the
        /// row count is checked, so a file without extended rules clears them when
        /// UpdateExtendedRules runs.
        /// </summary>
        private void ImportExtendedRules(XmlDocument _doc)
        {
            DataSet ds = new DataSet();
            CallBackRule rulesDataControler = new CallBackRule();
            XmlNodeList extendedRulesRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.Cbr_ExtendedRulesXPathString);
            rulesDataControler.FillExtendedRules((uint)config.ProjectId, config.UserId, ds, CommandCenterAdaptorSharedInfo.Cbr_ExtendedRules_Table);
            Torrira.Common.Sql.Tools.DeleteAllRows(ds.Tables[CommandCenterAdaptorSharedInfo.Cbr_ExtendedRules_Table]);
            if (extendedRulesRows.Count > 0)
            {
                int i = 0;
                foreach (XmlNode extendedRulesRow in extendedRulesRows)
                {
                    i++;
                    DataRow row = ds.Tables[CommandCenterAdaptorSharedInfo.Cbr_ExtendedRules_Table].NewRow();
                    foreach (XmlNode col in extendedRulesRow.ChildNodes)
                    {
                        if (col.Name.Equals("ExtNumber", StringComparison.InvariantCultureIgnoreCase))
                        {
                            row[col.Name] = i.ToString();
                        }
                        else if (col.Name.Equals("modified", StringComparison.InvariantCultureIgnoreCase))
                        {
                            row[col.Name] = DateTime.UtcNow;
                        }
                        else if (col.Name.Equals("DialingMode", StringComparison.InvariantCultureIgnoreCase))
                        {
                            var dialingMode = col.InnerText;

                            if (this.IsValidDialingMode(dialingMode))
                            {
                                row[col.Name] = this.TranslateDialingMode(dialingMode);
                            }
                            else
                            {
                                throw new Exception("##InvalidDialingMode## [##Global_ExtendedRules##]:" + dialingMode + "##InvalidDialingMode_PossibleValue##: 0, 3");
                            }
                        }
                        else
                        {
                            row[col.Name] = col.InnerText;
                        }
                    }

                    if (row["RestrictionOverride"] == DBNull.Value)
                    {
                        row["RestrictionOverride"] = 0;
                    }

                    ds.Tables[CommandCenterAdaptorSharedInfo.Cbr_ExtendedRules_Table].Rows.Add(row);
                }
            }

            rulesDataControler.UpdateExtendedRules((uint)config.ProjectId, config.UserId, ds, CommandCenterAdaptorSharedInfo.Cbr_ExtendedRules_Table, null);
        }

        /// <summary>
        /// Replaces all shifts with those in the file and renumbers ShiShift 1..n in file order;
        /// other columns are copied as text. Fill and Update both take the user's time zone.
        /// </summary>
        private void ImportShifts(XmlDocument _doc)
        {
            DataSet ds = new DataSet();
            CallBackShift shiftsDataControler = new CallBackShift();
            shiftsDataControler.Fill((uint)config.ProjectId, ds, CommandCenterAdaptorSharedInfo.Cbs_Shifts_Table, config.UserTimeZone);
            Torrira.Common.Sql.Tools.DeleteAllRows(ds.Tables[CommandCenterAdaptorSharedInfo.Cbs_Shifts_Table]);
            XmlNodeList shiftsRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.Cbs_ShiftsXPathString);
            int i = 0;
            foreach (XmlNode shiftsRow in shiftsRows)
            {
                DataRow row = ds.Tables[CommandCenterAdaptorSharedInfo.Cbs_Shifts_Table].NewRow();
                i++;
                foreach (XmlNode col in shiftsRow.ChildNodes)
                {
                    row[col.Name] = col.Name.Equals("ShiShift") ? i.ToString() : col.InnerText;
                }

                ds.Tables[CommandCenterAdaptorSharedInfo.Cbs_Shifts_Table].Rows.Add(row);
            }

            shiftsDataControler.Update((uint)config.ProjectId, config.UserId, ds, CommandCenterAdaptorSharedInfo.Cbs_Shifts_Table, config.UserTimeZone);
        }

        /// <summary>
        /// Accepts an empty value and the exact strings "-1", "0", "3" and "8"; matching is
        /// ordinal, so " 3" or "5" is rejected. The result decides whether the rule import
        /// continues or throws.
        /// </summary>
        private bool IsValidDialingMode(string _dialingMode)
        {
            if (string.IsNullOrEmpty(_dialingMode) || new List<string>(new[] { "-1", "0", "3", "8" }).Contains(_dialingMode))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An empty value and "-1" become DBNull, so the column is stored as null. Any other
        /// accepted value, for example "3", is returned unchanged as a string.
        /// </summary>
        private object TranslateDialingMode(string _dialingMode)
        {
            if (string.IsNullOrEmpty(_dialingMode) || new List<string>(new[] { "-1"}).Contains(_dialingMode))
            {
                return DBNull.Value;
            }
            return _dialingMode;
        }

        #endregion

        #region Time Slots Importation

        /// <summary>
        /// Adds one counter row per matched node that has children; empty nodes are skipped. Rows
        /// are added to whatever the fill loaded, and nothing is deleted first. A malformed file is
        /// skipped through the swallowed XmlException.
        /// </summary>
        private void ImportTimeSlotsCounter(string _structFileName)
        {
            XmlTextReader xmlTextReader = null;

            if (!File.Exists(_structFileName))
            {
                return;
            }

            StreamReader _sr = new StreamReader(_structFileName);

            if (_sr.BaseStream.Length <= 0)
            {
                return;
            }

            try
            {

                xmlTextReader = new XmlTextReader(_sr);
                xmlTextReader.XmlResolver = null;
                XmlDocument _doc = new XmlDocument();
                _doc.Load(xmlTextReader);

                XmlNodeList tsCounterRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.Cbt_TimeSlotsCounterXPathString);
                DataSet ds = new DataSet();
                TimeSlotCounters counterDataControler = new TimeSlotCounters();
                counterDataControler.Fill((uint)config.ProjectId, ds, CommandCenterAdaptorSharedInfo.Cbt_TimeSlotCounter_Table, true);
                if (tsCounterRows != null)
                {
                    foreach (XmlNode tsCounterRow in tsCounterRows)
                    {
                        XmlNodeList tsCounters = tsCounterRow.ChildNodes;
                        if (tsCounters.Count > 0)
                        {
                            DataRow row = ds.Tables[CommandCenterAdaptorSharedInfo.Cbt_TimeSlotCounter_Table].NewRow();
                            foreach (XmlNode col in tsCounters)
                            {
                                row[col.Name] = col.InnerText;
                            }
                            ds.Tables[CommandCenterAdaptorSharedInfo.Cbt_TimeSlotCounter_Table].Rows.Add(row);
                        }
                    }
                }

                counterDataControler.Update((uint)config.ProjectId, ds, CommandCenterAdaptorSharedInfo.Cbt_TimeSlotCounter_Table, 0);
            }
            catch (XmlException)
            {
                return;
            }
            finally
            {
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }
        }

        /// <summary>
        /// Imports time slots in two saved phases. First the slot rows are added to the unmodified
        /// fill and saved with the user's time zone. Then time slot settings are merged by
        /// INSSECTION and INSIDENT and saved. Settings are filled before the slots and saved only
        /// after the slots are written.
        /// </summary>
        private void ImportTimeSlots(string _structFileName)
        {
            XmlTextReader xmlTextReader = null;

            if (!System.IO.File.Exists(_structFileName))
            {
                return;
            }

            StreamReader _sr = new StreamReader(_structFileName);

            if (_sr.BaseStream.Length <= 0)
            {
                return;
            }

            try
            {

                xmlTextReader = new XmlTextReader(_sr);
                xmlTextReader.XmlResolver = null;
                XmlDocument _doc = new XmlDocument();
                _doc.Load(xmlTextReader);

                XmlNodeList timeSlotsRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.Cbt_TimeSlotsXPathString);
                int xmlLine = 0;
                DataSet ds = new DataSet();
                Torrira.Data.CallBackTimeSlot timeSlotDataControler = new Torrira.Data.CallBackTimeSlot();
                timeSlotDataControler.FillTimeSlotSettings((uint)config.ProjectId, ds, CommandCenterAdaptorSharedInfo.Cbt_TimeSlotSettings_Table);
                timeSlotDataControler.FillUnmodified((uint)config.ProjectId, ds, CommandCenterAdaptorSharedInfo.Cbt_TimeSlots_Table, config.UserTimeZone, true);
                foreach (XmlNode timeSlotsRow in timeSlotsRows)
                {

                    XmlNodeList timeSlotsCols = timeSlotsRow.ChildNodes;
                    // Slot nodes with no children are skipped, so they add no empty rows.
                    if (timeSlotsCols.Count > 0)
                    {
                        xmlLine++;
                        DataRow row = ds.Tables[CommandCenterAdaptorSharedInfo.Cbt_TimeSlots_Table].NewRow();
                        foreach (XmlNode col in timeSlotsCols)
                        {
                            row[col.Name] = col.InnerText;
                        }

                        ds.Tables[CommandCenterAdaptorSharedInfo.Cbt_TimeSlots_Table].Rows.Add(row);
                    }
                }

                timeSlotDataControler.UpdateUnmodified(this.config.ProjectId, config.UserId, ds, CommandCenterAdaptorSharedInfo.Cbt_TimeSlots_Table, config.UserTimeZone);

                XmlNodeList tsSettingsRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.TSSettingsXPathString);
                if (tsSettingsRows != null && tsSettingsRows.Count > 0)
                {
                    foreach (XmlNode qtSettingRow in tsSettingsRows)
                    {
                        DataRow row = ds.Tables[CommandCenterAdaptorSharedInfo.Cbt_TimeSlotSettings_Table].NewRow();
                        foreach (XmlNode col in qtSettingRow.ChildNodes)
                        {
                            // modified is stamped with the current UTC time rather than read from
                            // the file.
                            if (col.Name.Equals("modified"))
                            {
                                row[col.Name] = DateTime.UtcNow;
                            }
                            else
                            {
                                row[col.Name] = col.InnerText;
                            }
                        }

                        // If Already exist Update it
                        DataRow[] result = ds.Tables[CommandCenterAdaptorSharedInfo.Cbt_TimeSlotSettings_Table].Select("INSSECTION = '" + row["INSSECTION"]?.ToString().Replace("'", "''") + "' AND INSIDENT = '" + row["INSIDENT"]?.ToString().Replace("'", "''") + "'");
                        if (result.Length > 0)
                        {
                            result[0]["INSVALUE"] = row["INSVALUE"];
                            result[0]["modified"] = DateTime.UtcNow;
                        }
                        else
                        {
                            ds.Tables[CommandCenterAdaptorSharedInfo.Cbt_TimeSlotSettings_Table].Rows.Add(row);
                        }
                    }
                }

                timeSlotDataControler.UpdateTimeSlotsSettings((uint)config.ProjectId, config.UserId, ds, CommandCenterAdaptorSharedInfo.Cbt_TimeSlotSettings_Table);
            }
            catch (XmlException)
            {
                return;
            }
            finally
            {
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }
        }

        /// <summary>
        /// Writes the first calendar node from the file onto the first row of the stored calendar.
        /// DAY1 to DAY7 default to "0" when missing. CALENDARFROM and CALENDARTO default to today
        /// at midnight in the sortable "s" pattern, yyyy-MM-ddTHH:mm:ss. With no calendar node,
        /// InsertInitialValue is called with "1" instead.
        /// </summary>
        private void ImportCalendar(string _structFileName)
        {
            XmlTextReader xmlTextReader = null;

            if (!System.IO.File.Exists(_structFileName))
            {
                return;
            }

            StreamReader _sr = new StreamReader(_structFileName);

            if (_sr.BaseStream.Length <= 0)
            {
                return;
            }

            try
            {

                xmlTextReader = new XmlTextReader(_sr);
                xmlTextReader.XmlResolver = null;
                XmlDocument _doc = new XmlDocument();
                _doc.Load(xmlTextReader);

                XmlNodeList CalendarRows = _doc.SelectNodes(CommandCenterAdaptorSharedInfo.CalendarXPathString);
                DataSet ds = new DataSet();
                CallBackCalendar calendarDataControler = new CallBackCalendar();
                calendarDataControler.Fill((uint)config.ProjectId, ds);
                if (CalendarRows.Count > 0)
                {

                    for (int i = 1; i <= 7; i++)
                    {
                        string Day = "DAY" + i.ToString();
                        // The XmlNode string indexer returns the first child element with that
                        // name, or null, which is what selects the default.
                        ds.Tables[CommandCenterAdaptorSharedInfo.Calendar_Table].Rows[0][Day] = CalendarRows[0][Day] != null ? CalendarRows[0][Day].InnerText : "0";
                    }

                    // Rows[0] assumes Fill returned at least one calendar row; with none, the
                    // indexer throws IndexOutOfRangeException.
                    ds.Tables[CommandCenterAdaptorSharedInfo.Calendar_Table].Rows[0]["CALENDARFROM"] = CalendarRows[0]["CALENDARFROM"] != null ? CalendarRows[0]["CALENDARFROM"].InnerText : System.DateTime.Today.ToString("s");
                    ds.Tables[CommandCenterAdaptorSharedInfo.Calendar_Table].Rows[0]["CALENDARTO"] = CalendarRows[0]["CALENDARTO"] != null ? CalendarRows[0]["CALENDARTO"].InnerText : System.DateTime.Today.ToString("s");
                    calendarDataControler.Update((uint)config.ProjectId, config.UserId, ds, null);
                }
                else
                {
                    calendarDataControler.InsertInitialValue((uint)config.ProjectId, config.UserId, "1");
                }

            }
            catch (XmlException)
            {
                return;
            }
            finally
            {
                if (xmlTextReader != null)
                {
                    xmlTextReader.Close();
                }
            }
        }


        #endregion

        #region Update References

        /// <summary>
        /// Runs SQL on the project database that replaces each rulinterviewer value equal to an
        /// agent's object name with that agent's k_id. Values that match no agent name stay as they
        /// are. Execute calls it after every settings import that has a structure file, even when
        /// callback rules were not imported. Any #systemDatabase# token is removed from each clause
        /// before execution.
        /// </summary>
        private void UpdateInterviewerIdReferencesForRules()
        {
            var refUpdateClause = new List<string>();
            refUpdateClause.Add(" update rules set rulinterviewer=agents.k_id from " +
                           " ( select a.k_id,o.name from tblAgents_View a inner join tblObjects_View o on a.k_id=o.k_id ) agents " +
                           " where agents.name=rulinterviewer " );
            foreach (string updateClause in refUpdateClause)
            {
                DataAccess.GetProjectDbClient(config.ProjectId).ExecuteNonQuery(updateClause.Replace("#systemDatabase#", string.Empty));
            }
        }

        #endregion

        #region Settings Importation

        /// <summary>
        /// Chooses the settings sections to import from boolean configuration flags, all defaulting
        /// to false. Roles and quotas also require that no interviewing web sessions are active,
        /// and this is checked again before each of the two. Role import comes before quota import
        /// so that strata can look up new role ids. Imported fields and special fields are always
        /// attempted, and each returns early on a missing or empty file.
        /// </summary>
        public void ImportProjectSettings(string _structureFileName)
        {
            if (!System.IO.File.Exists(_structureFileName))
            {
                return;
            }

            if (this.AssertNoAgentsInCurrentProject() && this.config.GetBoolParameter(ImportTask.INCLUDEROLESINFO_PARAM, false))
            {
                this.ImportRolesInfoSettings(_structureFileName);
            }

            if (this.AssertNoAgentsInCurrentProject() && this.config.GetBoolParameter("ImportQuotas", false))
            {
                this.ImportQuotaSettings(_structureFileName);
            }

            // The calendar is imported together with callback settings, from the same file.
            if (this.config.GetBoolParameter("ImportCallBackSettings", false))
            {
                this.ImportCallBackSettings(_structureFileName);
                this.ImportCalendar(_structureFileName);
            }

            // Time slots are saved before their counters.
            if (this.config.GetBoolParameter("ImportTimeSlots", false))
            {
                this.ImportTimeSlots(_structureFileName);
                this.ImportTimeSlotsCounter(_structureFileName);
            }

            if (this.config.GetBoolParameter("ImportFieldOptions", false))
            {
                this.ImportFieldOptions(_structureFileName);
            }

            this.ImportImportedFields(_structureFileName);
            this.ImportSpecialFields(_structureFileName);
        }
        #endregion

        /// <summary>
        /// Imports the respondents and, when a structure file is present, the project settings
        /// </summary>
        /// <param name="_sourceFileName"></param>
        /// <param name="_respondentImporter"></param>
        /// <param name="_config"></param>
        /// <param name="_observer"></param>
        public override void Execute(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            // The base call fills extractedFilesInfo, which is read below; Initialize runs later,
            // after the file selection.
            base.Execute(_sourceFileName, _respondentImporter, _config, _observer);

            if (null == this.roleImportMgr)
            {
                this.roleImportMgr = new RoleImportManager();
            }

            // Holds the .xml suffix, used both to pick the respondent file and to cut the
            // structure file name.
            string zipFileExtension = ImportTask.XMLFILE_EXTENSION;

            if (extractedFilesInfo.Count > 0)
            {
                // Sorting makes the choice repeatable: the first .xml entry in sort order that is
                // not a structure file is used.
                extractedFilesInfo.Sort();
            }

            foreach (string fileName in extractedFilesInfo)
            {
                // Both checks lowercase the name first. If no entry qualifies, the caller's
                // _sourceFileName is kept.
                bool isStructFile = fileName.ToLower().EndsWith(ImportTask.XMLSTRUCTUREFILE_EXTENTION);
                if (fileName.ToLower().EndsWith(zipFileExtension) && !isStructFile)
                {
                    _sourceFileName = fileName;
                    break;
                }
            }
            // LastIndexOf is case-sensitive, so a file picked as "Data.XML" gives -1. No structure
            // file name is then built, and no settings are imported.
            int indexofXMLFile = _sourceFileName.LastIndexOf(zipFileExtension);
            string Structure_FileName = string.Empty;
            if (indexofXMLFile > -1)
            {
                Structure_FileName = _sourceFileName.Substring(0, indexofXMLFile) + ImportTask.XMLSTRUCTUREFILE_EXTENTION;
            }
            // Settings import needs a derived name and an existing file on disk; otherwise only
            // respondents are imported.
            bool isStructureFileExists = Structure_FileName != string.Empty && File.Exists(Structure_FileName);

            Reader r = null;
            base.Initialize((DTSTaskConfiguration)_config, _observer);
            try
            {
                // With ImportAllFields, the configured map is discarded and rebuilt. Fixed tokens
                // come first, such as $Q to resRespondent and $N to ResPhone, followed by one
                // entry per question alias mapped to a column of the same name.
                if (_config.ImportAllFields)
                {
                    _config.ImportationDataMap.Clear();

                    // GENERATING A DEFAULT MAPPING THAT MATCHES WITH QUESTION'S NAMES
                    ArrayList questionsList = QuestionnaireManager.GetQuestionList(config.ProjectId);

                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$Q", "resRespondent"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$I", "ResIntervCall"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$IN", "ResIntervCallName"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$L", "ResLanguage"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$N", "ResPhone"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$G", "DialingMode"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$G", "DialingMode"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$MD", "ManualDialing"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$CLCA", "CyclePhoneNumber"));

                    foreach (DBQuestion question in questionsList)
                    {
                        _config.ImportationDataMap.Add(new DTSImportationDataMap(question.Alias
                                                                                , question.Alias));
                    }
                }

                r = new Reader(_sourceFileName, _config);

                // Respondents are imported before any settings, so a failure here skips the
                // settings import entirely.
                _respondentImporter.Execute(((DTSTaskConfiguration)_config).ProjectId, r, _config.ImportationDataMap, _config, _observer, true);

                // COLLECTING XML STRUCTURE FILE FOR PROJECT SETTINGS

                if (isStructureFileExists)
                {
                    // Interviewer references are rewritten only after settings import, so rules
                    // loaded from the file still carry interviewer names until then.
                    this.ImportProjectSettings(Structure_FileName);
                    this.UpdateInterviewerIdReferencesForRules();
                }
                observer.Success = true;
            }
            catch (Exception ex)
            {
                // Any exception, including invalid dialing modes and bad schedule times, is
                // recorded on the observer and not rethrown. Sections saved before the failure
                // stay saved.
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }

            // The role mapping is dropped after each run, and progress is set to 100 whether the
            // run succeeded or failed.
            roleImportMgr = null;
            observer.TerminatedOn = System.DateTime.Now;
            observer.ProgressPercentage = 100;
        }

        /// <summary>
        /// Gets a preview as Dataset on the specified datasource producing the preview dataset
        /// </summary>
        /// <param name="_sourceFileName"></param>
        /// <param name="_respondentImporter"></param>
        /// <param name="_config"></param>
        public override DataSet ExecutePreview(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
        {
            // Returns a preview of the respondent data without importing anything or reading the
            // structure file. For a .zip source it looks for the first extracted entry that ends
            // in ".xml" (case-sensitive) and does not contain "_structure.xml". Unlike Execute, it
            // does not sort the entries first.
            base.ExecutePreview(_sourceFileName, _respondentImporter, _config);

            if (null == this.roleImportMgr)
            {
                this.roleImportMgr = new RoleImportManager();
            }

            if (_sourceFileName.ToLower().EndsWith(ImportTask.ZIPFILE_EXTENSION))
            {
                if (extractedFilesInfo.Count > 0)
                {
                    int i = 0;
                    string fileName = extractedFilesInfo[i];

                    // If no entry qualifies, the loop stops at the last entry and uses it anyway.
                    // With entries "a_structure.xml" and "b.txt", the preview reads "b.txt".
                    while (!fileName.EndsWith(ImportTask.XMLFILE_EXTENSION) || fileName.Contains(ImportTask.XMLSTRUCTUREFILE_EXTENTION))
                    {
                        i++;
                        if (i >= extractedFilesInfo.Count)
                        {
                            break;
                        }

                        fileName = extractedFilesInfo[i];
                    }
                    _sourceFileName = fileName;
                }
                else
                {
                    // An archive with no extracted entries cannot be previewed; the message is a
                    // resource key.
                    throw new Exception("##SampleImportationEmptyArchiveFile##");
                }
            }

            System.Data.DataSet ds = null;
            Reader r = null;
            // Initialized without an observer because a preview reports no progress.
            base.Initialize((DTSTaskConfiguration)_config, null);
            try
            {
                // Builds the same kind of default map as Execute when all fields are imported, so
                // the preview shows the columns a real import would fill.
                if (_config.ImportAllFields)
                {
                    _config.ImportationDataMap.Clear();

                    // GENERATING A DEFAULT MAPPING THAT MATCHES WITH QUESTION'S NAMES
                    ArrayList questionsList = QuestionnaireManager.GetQuestionList(config.ProjectId);

                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$Q", "resRespondent"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$I", "ResIntervCall"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$L", "ResLanguage"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$N", "ResPhone"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$G", "DialingMode"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$MD", "ManualDialing"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$CLCA", "CyclePhoneNumber"));

                    foreach (DBQuestion question in questionsList)
                    {
                        _config.ImportationDataMap.Add(new DTSImportationDataMap(question.Alias
                                                                                , question.Alias));
                    }
                }

                r = new Reader(_sourceFileName, _config);
                ds = _respondentImporter.ExecutePreview(r, _config);
            }
            catch (Exception ex)
            {
                // Unlike Execute, failures are wrapped in DTSTaskException and rethrown to the
                // caller.
                throw new DTSTaskException(ex.Message, ex);
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
            return ds;
        }
        /// <summary>
        /// Returns true when the working container, which falls back to 0 here, has no active
        /// interviewing web sessions. Any exception while counting also returns true, so a failed
        /// check does not block the role and quota imports.
        /// </summary>
        protected bool AssertNoAgentsInCurrentProject()
        {
            try
            {
                var sDef = new SessionsDefinition();
                int wc = config.GetIntParameter("WorkingContainer", 0);
                if (sDef.GetActiveIntWebSessionCountForProject((uint)wc) > 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return true;
            }

        }
    }
}
