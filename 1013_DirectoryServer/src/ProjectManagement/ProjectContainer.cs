/*
 * Represents a project container item in the directory server: it reads the container's page of
 * kind 12000 into fields, links the interviewer project named there to a ProjectDatabase and
 * exposes per-mode collections of deployments. CreateContainer builds a new container group, its
 * interviewer project and their pages, then loads the result. SaveSettings writes the edited
 * fields back inside a StartModification/StopModification pair, and Delete drops the project
 * database before deleting the item. The mode getters build their objects lazily, first reloading
 * the shared dsKindAndTypes rows that mode objects read through DatasetKindAndTypes when loading
 * deployments, as ProjectModeA4S does.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using Torrira.Common.Collections;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.Logging;

namespace DirectoryServer.ProjectManagement
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    public class ProjectContainer : VxGroup, IVxProjectContainer
    {
        /// <summary>
        /// Field names on the container's kind 12000 page; LoadProjectDatabase reads them and
        /// SaveSettings writes most of them back, so renaming a key must change both sides.
        /// </summary>
        private const string PAGEFIELD_SAMPLEASSIGNMENTMODE = "SAMPLEASSIGNMENTMODE";
        private const string PAGEFIELD_ENABLECAMI = "EnableCAMI";
        private const string PAGEFIELD_ENABLECAPI = "EnableCAPI";
        private const string PAGEFIELD_ENABLECATI = "EnableCATI";
        private const string PAGEFIELD_ENABLECAWI = "EnableCAWI";
        private const string PAGEFIELD_ENABLEPRONTO = "EnablePronto";
        private const string PAGEFIELD_ENABLEMANUALDIALING = "EnableManualDialing";
        private const string PAGEFIELD_ENABLEA4S = "EnableA4S";
        private const string PAGEFIELD_NOTE = "Note";
        private const string PAGEFIELD_PUBLISHINMARKETSIGHT = "PublishInMarketSight";
        private const string PAGEFIELD_MARKETSIGHTDATASETID = "MarketSightDatasetId";

        /// <summary>
        /// Id of the interviewer project item whose kind 10008 page holds SqlServerId and
        /// QuestionnaireId; it is filled from the container page or, in CreateContainer, by
        /// CreateProject through ref.
        /// </summary>
        private uint _interviewerProjectId;

        /// <summary>
        /// Pending questionnaire id; SaveSettings compares it with the database's questionnaire and
        /// writes it to the interviewer project only when they differ.
        /// </summary>
        private uint _questionnaireId;
        private uint _ownerCompanyId;
        private bool _enableCATI;
        private bool _enableCAPI;
        private bool _enableCAWI;
        private bool _enableCAMI;
        private bool _enablePronto;
        private bool _enableManualDialing;
        private bool _isQuotaRecalculationRequired;
        private string _sampleAssignmentMode;
        private string _note;
        private bool _publishInMarketSight;
        private string _marketSightDatasetId;
        private ProjectDatabase _database;
        private ProjectModeCAPI _modeCAPI;
        private ProjectModeCATI _modeCATI;
        private ProjectModeCAWI _modeCAWI;
        private ProjectModeA4S _modeA4S;
        private ProjectModeCAMI _modeCAMI;
        private ProjectModePronto _modePronto;
        private ProjectModePronto _modeManual;
        private ProjectModeACD _modeACD;
        private ProjectModeACD _modeManualAcd;
        /// <summary>
        /// Active kind/type rows last loaded for this container; every lazy mode getter and
        /// ResetActiveModeCache replace it, so its contents follow the most recent load.
        /// </summary>
        private DataSet dsKindAndTypes;
        private readonly bool _loadAllModules;

        public ProjectContainer() : this(null, 0)
        { }

        /// <summary>
        /// When the item has neither page kind 12000 nor 11013, Load is called with ParentID, so
        /// the fields come from the parent item; the parameterless constructor passes a null client
        /// and id 0.
        /// </summary>
        public ProjectContainer(DirectoryServerClient dirsrvclient, uint id) : base(dirsrvclient, id)
        {
            if (!HasKind(12000) && !HasKind(11013))
            {
                Load(dirsrvclient, ParentID);
            }
        }

        public override void Load(DirectoryServerClient _dirSrvC, uint id)
        {
            // An id of 0 skips loading entirely and leaves every field at its default, which is
            // the state of a container that CreateContainer has yet to fill.
            if (id > 0)
            {
                base.Load(_dirSrvC, id);
                // The two loaders query the directory server by ID, so they run after base.Load.
                LoadProjectDatabase();
                LoadSettings();
            }
        }

        private void LoadSettings()
        {
            _ownerCompanyId = dirsrvclient.GetParentCompanyId(ID);
        }

        private void LoadProjectDatabase()
        {
            // Missing fields fall back to the given defaults: false for the flags, "GROUP" for the
            // sample assignment mode, an empty string for the note and dataset id, and 0 for the
            // interviewer project id. Convert.ToBoolean ignores case, so it reads both the
            // lowercase "true" that SaveSettings writes and the "True" that
            // IsQuotaRecalculationRequired writes.
            ISortedListEx project = dirsrvclient.GetItemPageProperties(ID, 12000);

            _interviewerProjectId = (uint)project["InterviewerProjectId", 0];
            _enableCATI = Convert.ToBoolean(project[PAGEFIELD_ENABLECATI, bool.FalseString]);
            _enableCAPI = Convert.ToBoolean(project[PAGEFIELD_ENABLECAPI, bool.FalseString]);
            _enableCAWI = Convert.ToBoolean(project[PAGEFIELD_ENABLECAWI, bool.FalseString]);
            _enableCAMI = Convert.ToBoolean(project[PAGEFIELD_ENABLECAMI, bool.FalseString]);
            _enablePronto = Convert.ToBoolean(project[PAGEFIELD_ENABLEPRONTO, bool.FalseString]);
            _enableManualDialing = Convert.ToBoolean(project[PAGEFIELD_ENABLEMANUALDIALING, bool.FalseString]);
            EnableA4S = Convert.ToBoolean(project[PAGEFIELD_ENABLEA4S, bool.FalseString]);


            _publishInMarketSight = Convert.ToBoolean(project[PAGEFIELD_PUBLISHINMARKETSIGHT, bool.FalseString]);
            _marketSightDatasetId = project[PAGEFIELD_MARKETSIGHTDATASETID, ""];

            _sampleAssignmentMode = project[PAGEFIELD_SAMPLEASSIGNMENTMODE, "GROUP"];

            _isQuotaRecalculationRequired = Convert.ToBoolean(project["IsQuotaRecalculationRequired", bool.FalseString]);

            _note = project[PAGEFIELD_NOTE, string.Empty];

            // With no interviewer project (id 0), Database stays null and the questionnaire id
            // keeps its current value, 0 on a fresh object; Delete and SaveSettings then skip
            // their database steps.
            if (_interviewerProjectId != 0)
            {
                _database = new ProjectDatabase(dirsrvclient, _interviewerProjectId);
                if (_database.Questionnaire() != null)
                {
                    _questionnaireId = _database.Questionnaire().ID;
                }
            }
        }

        private void LoadActiveModes()
        {
            dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID);
            ResetProjectTypes();
        }

        private void ResetProjectTypes()
        {
            // System project groups get no CATI, CAWI, A4S, CAPI or CAMI mode here; those fields
            // stay null until a getter builds them lazily.
            if (!(this is SystemProjectGroup))
            {
                _modeCATI = new ProjectModeCATI(this);
                _modeCAWI = new ProjectModeCAWI(this);
                _modeA4S = new ProjectModeA4S(this);
                _modeCAPI = new ProjectModeCAPI(this);
                _modeCAMI = new ProjectModeCAMI(this);
            }
            _modeACD = new ProjectModeACD(this, (uint)CProjectSettingsEnum.PStype.PS_ACD);
            _modePronto = new ProjectModePronto(this, false, (uint)CProjectSettingsEnum.PStype.PS_PRONTO, 12004);
            _modeManualAcd = new ProjectModeACD(this, (uint)CProjectSettingsEnum.PStype.PS_ACD);
            _modeManual = new ProjectModePronto(this, false, (uint)CProjectSettingsEnum.PStype.PS_PRONTO, 12004);
        }

        public void ResetActiveModeCache(bool resetProjects = false)
        {
            // Passes true as the extra argument to LoadActiveModes. Existing mode objects are kept
            // unless resetProjects is set, in which case ResetProjectTypes builds new ones over
            // the reloaded rows.
            dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID, true);
            if (resetProjects)
            {
                ResetProjectTypes();
            }
        }

        public void CreateContainer(DirectoryServerClient _dirSrvC, string _name, uint _sqlServerId, uint _qid, uint _parentId)
        {
            // The group is created first so its ID can parent the interviewer project. If any
            // later step throws, the catch deletes the group so no half-built container remains,
            // then logs the error and rethrows.
            IVxGroup groupNew = _dirSrvC.CreateGroup(_parentId, _name, 12000);
            try
            {
                // CreateProject fills _interviewerProjectId through ref; the page writers and Load
                // below depend on that value. The project is created with page kind 10008.
                _dirSrvC.CreateProject(_name, groupNew.ID, new uint[] { 10008 }, new uint[] { 1 }, ref _interviewerProjectId);

                CreateInterviewerPages(_dirSrvC, _interviewerProjectId, _sqlServerId, _qid);
                CreateContainerPage(_dirSrvC, groupNew, _interviewerProjectId);
                // Reads back the pages just written, so the fields, Database and owner company
                // reflect the new container.
                Load(_dirSrvC, groupNew.ID);
            }
            catch (Exception e)
            {
                _dirSrvC.DeleteItem(groupNew.ID, true);
                VxLogger.Instance.LogError(e);
                throw e;
            }
        }
        private uint CreateInterviewerPages(DirectoryServerClient _dirSrvC, uint _interviewerProjId, uint _sqlServerId, uint _qid)
        {
            // Page fields are written only when StartModification returns 0; any other result goes
            // back to the caller with nothing written and the item state unchanged.
            uint result = _dirSrvC.StartModification(_interviewerProjId);
            if (result == 0)
            {
                try
                {
                    _dirSrvC.SetStringItemPageField(_interviewerProjId, 10008, "SqlServerId", _sqlServerId.ToString());
                    _dirSrvC.SetStringItemPageField(_interviewerProjId, 10008, "QuestionnaireId", _qid.ToString());
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    _dirSrvC.StopModification(_interviewerProjId);
                }

                // set state of project to enabled or production as per parent's setting
                _dirSrvC.SetItemState(_interviewerProjId, _dirSrvC.GetItemState(ParentID));
            }
            return result;
        }
        public uint CreateVersionPage(DirectoryServerClient _dirSrvC, uint _interviewerProjId)
        {
            string version = "";
            VxDbClient vxclient = null;
            try
            {
                vxclient = new VxDbClient(VxDbType.Sql, _dirSrvC.GetProjectConnectionString((int)_interviewerProjId));
                // Reads the highest value in the TorriraDbVersion table of the database named
                // Torrira_Project_ plus the interviewer project id. Because this query runs before
                // StartModification, a failure here leaves the directory item untouched.
                version = vxclient.RetrieveScalar(string.Format("SELECT MAX([Version]) FROM [Torrira_Project_{0}].[dbo].[TorriraDbVersion]", _interviewerProjId)).ToString();
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(e);
                throw e;
            }
            finally
            {
                if (vxclient != null)
                {
                    vxclient.Dispose();
                    vxclient = null;
                }
            }
            uint result = _dirSrvC.StartModification(_interviewerProjId);
            if (result == 0)
            {
                try
                {
                    _dirSrvC.SetStringItemPageField(_interviewerProjId, 10008, "CurrentDBVersion", version);
                }
                catch (Exception e)
                {
                    VxLogger.Instance.LogError(e);
                    throw e;
                }
                finally
                {
                    _dirSrvC.StopModification(_interviewerProjId);
                }
            }

            return result;
        }
        public uint CreateContainerPage(DirectoryServerClient _dirSrvC, IVxGroup _container, uint _interviewerProjId)
        {
            // Returns the StartModification result; StopModification runs in finally, so the item
            // is released even when the write throws.
            uint result = _dirSrvC.StartModification(_container.ID);
            try
            {
                _dirSrvC.SetStringItemPageField(_container.ID, 12000, "InterviewerProjectId", _interviewerProjId.ToString());
            }
            catch (Exception e)
            {
                VxLogger.Instance.LogError(e);
                throw e;
            }
            finally
            {
                _dirSrvC.StopModification(_container.ID);
            }

            return result;
        }

        public void Delete()
        {
            DirectoryServerClient dsc = GetDirectoryServerClient();
            // Without a Database, only the directory item is deleted.
            if (Database != null)
            {
                IVxSQLServer server = Database.SQLServer;
                // The database name follows the Torrira_Project_ pattern plus the database id,
                // matching the name CreateVersionPage queries. It is used unquoted in the SQL
                // below.
                string dbName = "Torrira_Project_" + Database.ID.ToString();

                // Connects to master because SQL Server cannot drop a database that the current
                // connection is using.
                string connection = server.SqlServer.GetConnectionString("master", true);
                VxDbClient vxClient = new VxDbClient(VxDbType.Sql, connection);
                // SINGLE_USER WITH ROLLBACK IMMEDIATE rolls back and disconnects other sessions so
                // the DROP that follows is not blocked by open connections. The DB_ID guard turns
                // both statements into no-ops when the database does not exist.
                vxClient.ExecuteNonQuery($"IF DB_ID('{dbName}') IS NOT NULL ALTER DATABASE {dbName} SET SINGLE_USER WITH ROLLBACK IMMEDIATE");
                vxClient.ExecuteQuery($"IF DB_ID('{dbName}') IS NOT NULL DROP DATABASE {dbName}");
            }
            dsc.DeleteItem(ID, true);
        }

        public void SaveSettings()
        {
            DirectoryServerClient client = GetDirectoryServerClient();

            // A nonzero StartModification result skips every page write. Flags are stored as
            // lowercase "true"/"false". Errors during the writes are logged but not rethrown, so
            // the caller sees no failure.
            uint result = client.StartModification(ID);
            if (result == 0)
            {
                try
                {
                    client.SetStringItemPageField(ID, 12000, PAGEFIELD_ENABLECATI, EnableCATI.ToString().ToLower());
                    client.SetStringItemPageField(ID, 12000, PAGEFIELD_ENABLECAPI, EnableCAPI.ToString().ToLower());
                    client.SetStringItemPageField(ID, 12000, PAGEFIELD_ENABLECAWI, EnableCAWI.ToString().ToLower());
                    client.SetStringItemPageField(ID, 12000, PAGEFIELD_ENABLECAMI, EnableCAMI.ToString().ToLower());
                    client.SetStringItemPageField(ID, 12000, PAGEFIELD_ENABLEPRONTO, EnablePronto.ToString().ToLower());
                    client.SetStringItemPageField(ID, 12000, PAGEFIELD_ENABLEA4S, EnableA4S.ToString().ToLower());
                    client.SetStringItemPageField(ID, 12000, PAGEFIELD_ENABLEMANUALDIALING, EnableManualDialing.ToString().ToLower());

                    client.SetStringItemPageField(ID, 12000, PAGEFIELD_NOTE, Note);

                    client.SetStringItemPageField(ID, 12000, PAGEFIELD_PUBLISHINMARKETSIGHT, PublishInMarketSight.ToString().ToLower());
                    client.SetStringItemPageField(ID, 12000, PAGEFIELD_MARKETSIGHTDATASETID, MarketSightDatasetId);
                }
                catch (Exception e)
                {
                    VxLogger.Instance.LogError(e);
                }
                finally
                {
                    client.StopModification(ID);
                }
            }

            // Only when the id set through QuestionnaireId differs from the loaded database's
            // questionnaire is QuestionnaireId rewritten on the interviewer project's 10008 page.
            // Database is then rebuilt from the interviewer project after that write.
            if (_database != null && _database.Questionnaire() != null && _questionnaireId != _database.Questionnaire().ID)
            {
                result = client.StartModification(_interviewerProjectId);
                if (result == 0)
                {
                    try
                    {
                        client.SetStringItemPageField(_interviewerProjectId, 10008, "QuestionnaireId", _questionnaireId.ToString());
                    }
                    catch (Exception e)
                    {
                        VxLogger.Instance.LogError(e);
                    }
                    finally
                    {
                        client.StopModification(_interviewerProjectId);
                    }
                }
                _database = new ProjectDatabase(dirsrvclient, _interviewerProjectId);
            }
            // Building ProjectModeA4S has side effects and the object is not kept. Its constructor
            // creates the container's 12008 settings page when that page is missing and an
            // interviewer project exists, then saves the A4S deployments.
            if (EnableA4S)
            {
                var mode = new ProjectModeA4S(this);
            }
        }

        public ProjectDatabase Database
        {
            get { return _database; }
        }
        public DataSet DatasetKindAndTypes
        {
            get { return dsKindAndTypes; }
        }
        public uint QuestionnaireId
        {
            get { return _questionnaireId; }
            // Only changes the field; SaveSettings carries the value to the interviewer project.
            set { _questionnaireId = value; }
        }
        public uint InterviewerProjectId
        {
            get { return _interviewerProjectId; }
        }
        public bool EnableCATI
        {
            get { return _enableCATI; }
            set { _enableCATI = value; }
        }
        public bool EnableCAPI
        {
            get { return _enableCAPI; }
            set { _enableCAPI = value; }
        }
        public bool EnableCAWI
        {
            get { return _enableCAWI; }
            set { _enableCAWI = value; }
        }
        public bool EnableCAMI
        {
            get { return _enableCAMI; }
            set { _enableCAMI = value; }
        }
        public bool EnablePronto
        {
            get { return _enablePronto; }
            set { _enablePronto = value; }
        }
        public bool EnableManualDialing
        {
            get { return _enableManualDialing; }
            set { _enableManualDialing = value; }
        }

        /// <summary>
        /// An auto-property, unlike the other flags; LoadProjectDatabase sets it through this
        /// setter and SaveSettings persists it.
        /// </summary>
        public bool EnableA4S { get; set; }

        public string SampleAssignmentMode
        {
            get { return _sampleAssignmentMode; }
            set { _sampleAssignmentMode = value; }
        }
        public bool PublishInMarketSight
        {
            get { return _publishInMarketSight; }
            set { _publishInMarketSight = value; }
        }
        public string MarketSightDatasetId
        {
            get { return _marketSightDatasetId; }
            set { _marketSightDatasetId = value; }
        }
        public bool IsQuotaRecalculationRequired
        {
            get
            {
                return _isQuotaRecalculationRequired;
            }
            set
            {
                // Unlike the other setters, this one persists at once: the field changes first,
                // then the value is written as "True" or "False" to the kind 12000 page when
                // StartModification returns 0.
                _isQuotaRecalculationRequired = value;
                DirectoryServerClient client = GetDirectoryServerClient();
                try
                {
                    uint result = client.StartModification(ID);
                    if (result == 0)
                    {
                        client.SetStringItemPageField(ID, 12000, "IsQuotaRecalculationRequired", _isQuotaRecalculationRequired.ToString());
                    }
                }
                catch (Exception e)
                {
                    VxLogger.Instance.LogError(e);
                }
                finally
                {
                    client.StopModification(ID);
                }
            }
        }
        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                // Only changes the field; SaveSettings writes the note to the container page.
                _note = value;
            }
        }
        public uint OwnerCompanyId
        {
            // Set by LoadSettings from the directory server's parent company lookup for this ID.
            get { return _ownerCompanyId; }
        }
        public ProjectModeCATI CatiProjects
        {
            get
            {
                //lazy loading of modes
                if (_modeCATI == null)
                {
                    // Each lazy getter first replaces dsKindAndTypes with rows filtered to its
                    // mode's PStype, then builds the mode, so afterwards DatasetKindAndTypes holds
                    // only that filter's rows.
                    dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID, (uint)CProjectSettingsEnum.PStype.PS_CATI);
                    _modeCATI = new ProjectModeCATI(this);
                }

                return _modeCATI;
            }
        }

        public ProjectModeCAPI CapiProjects
        {
            get
            {
                //lazy loading of modes
                if (_modeCAPI == null)
                {
                    dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID, (uint)CProjectSettingsEnum.PStype.PS_CAPI);
                    _modeCAPI = new ProjectModeCAPI(this);
                }

                return _modeCAPI;
            }
        }

        public ProjectModeCAWI CawiProjects
        {
            get
            {
                //lazy loading of modes
                if (_modeCAWI == null)
                {
                    dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID, (uint)CProjectSettingsEnum.PStype.PS_CATI); // same as Cati kind and type
                    _modeCAWI = new ProjectModeCAWI(this);
                }
                return _modeCAWI;
            }
        }

        public ProjectModeA4S A4SProjects
        {
            get
            {
                //lazy loading of modes
                if (_modeA4S == null)
                {
                    dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID, (uint)CProjectSettingsEnum.PStype.PS_A4S);
                    _modeA4S = new ProjectModeA4S(this);
                }

                return _modeA4S;
            }
        }

        public ProjectModeCAMI CamiProjects
        {
            get
            {
                //lazy loading of modes
                if (_modeCAMI == null)
                {
                    dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID, (uint)CProjectSettingsEnum.PStype.PS_CATI); // same as Cati kind and type
                    _modeCAMI = new ProjectModeCAMI(this);
                }

                return _modeCAMI;
            }
        }

        public ProjectModePronto ProntoProjects
        {
            get
            {
                //lazy loading of modes
                if (_modePronto == null)
                {
                    dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID, (uint)CProjectSettingsEnum.PStype.PS_PRONTO);
                    _modePronto = new ProjectModePronto(this, false, (uint)CProjectSettingsEnum.PStype.PS_PRONTO, 12004);
                }

                return _modePronto;
            }
        }

        public ProjectModePronto SystemProjects
        {
            get
            {
                //lazy loading of modes
                if (_modePronto == null)
                {
                    dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID, (uint)CProjectSettingsEnum.PStype.PS_PRONTO);
                    // Passes true as the second argument, where ProntoProjects passes false.
                    _modePronto = new ProjectModePronto(this, true, (uint)CProjectSettingsEnum.PStype.PS_PRONTO, 12004);
                }

                return _modePronto;
            }
        }

        public ProjectModePronto ManualProjects
        {
            get
            {
                //lazy loading of modes
                if (_modeManual == null)
                {
                    dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID, (uint)CProjectSettingsEnum.PStype.PS_PRONTO_MANUAL);
                    // Manual dialing uses PS_PRONTO_MANUAL with page kind 12009, where Pronto uses
                    // PS_PRONTO with 12004.
                    _modeManual = new ProjectModePronto(this, false, (uint)CProjectSettingsEnum.PStype.PS_PRONTO_MANUAL, 12009);
                }

                return _modeManual;
            }
        }

        public ProjectModeACD AcdManualProjects
        {
            get
            {
                //lazy loading of modes
                if (_modeManualAcd == null)
                {
                    dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID, (uint)CProjectSettingsEnum.PStype.PS_ACD_MANUAL);
                    // Manual ACD deployments are filtered by PS_ACD_MANUAL rather than PS_ACD.
                    _modeManualAcd = new ProjectModeACD(this, (uint)CProjectSettingsEnum.PStype.PS_ACD_MANUAL);
                }

                return _modeManualAcd;
            }
        }

        public ProjectModeACD ACDProjects
        {
            get
            {
                //lazy loading of modes
                if (_modeACD == null)
                {
                    dsKindAndTypes = DirectoryServerClient.DirSrvSqlProvider.LoadActiveModes(dirsrvclient, ID, (uint)CProjectSettingsEnum.PStype.PS_ACD);
                    _modeACD = new ProjectModeACD(this, (uint)CProjectSettingsEnum.PStype.PS_ACD);
                }

                return _modeACD;
            }
        }
        public DateTime LastModification
        {
            get
            {

                //only used by system containers: do not cache
                DateTime lmd = DateTime.MinValue;
                // Reads this item's Modification column from tblObjects on every call; a null
                // result leaves DateTime.MinValue, and errors are logged and rethrown.
                string query = "SELECT Modification FROM tblObjects WHERE k_id = " + ID.ToString();
                VxDbClient db;
                try
                {

                    db = new VxDbClient(VxDbType.Sql, dirsrvclient.SqlConnectionString);

                    object temp = db.RetrieveScalar(query);
                    if (temp != null)
                    {
                        lmd = (DateTime)temp;
                    }
                    return lmd;
                }
                catch (Exception e)
                {
                    VxLogger.Instance.LogError(e);
                    throw e;
                }
            }
        }
    }
}
