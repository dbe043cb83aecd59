using System;
using System.Collections.Generic;
using System.Data;

namespace Torrira.Agent.UIHelper.DTO
{
    /// <summary>
    /// Class used to fill the list on the UI that holds the Cati module and Pronto Module couple
    /// </summary>
    public class ModuleDTO
    {

        #region public properties

        public string Id { get; set; }

        [DataTableSearchable]
        public int ProntoId { get; set; }
        /// <summary>
        /// The pronto/dialer name
        /// </summary>
        [DataTableSearchable]
        public string ProntoName { get; set; }

        /// <summary>
        /// Gets or sets the name of the server name.
        /// </summary>
        /// <value>The name of the server name.</value>
        public string ServerName { get; set; }


        /// <summary>
        /// Project ID
        /// </summary>
        public int ProjectId { get; set; }
        /// <summary>
        /// Project name
        /// </summary>
        [DataTableSearchable]
        public string ProjectName { get; set; }

        /// <summary>
        /// Pronto Module ID
        /// </summary>
        public int ProntoModuleId { get; set; }
        /// <summary>
        /// Pronto Module name
        /// </summary>
        [DataTableSearchable]
        public string ProntoModuleName { get; set; }

        /// <summary>
        /// Priority
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Cati module ID
        /// </summary>
        public int CatiId { get; set; }

        /// <summary>
        /// Cati module name
        /// </summary>
        public string CatiName { get; set; }

        /// <summary>
        /// Web Interviewing Number
        /// </summary>
        public int IntWebNo { get; set; }

        /// <summary>
        /// The id of the project into the server  (it can be different than ProjectId in case of Blend Project)
        /// </summary>
        public int RealProjectId { get; set; }
        /// <summary>
        /// The module type (cati only, paper, inbound, outbound, mobile CATI, ect...)
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// The sample assignment group value
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// The mode of sample assignment
        /// </summary>
        public int SampleAssignmentMode { get { return (int)SampleAssignmentModeEnum; } }

        /// <summary>
        /// The mode of sample assignment
        /// </summary>
        public SampleAssignmentMode SampleAssignmentModeEnum { get; set; }

        /// <summary>
        /// Indicates if the project type is associated with a full web module 
        /// </summary>
        public int AssProjType { get; set; }

        /// <summary>
        /// Indicates if the project is a advanced project
        /// </summary>
        public Boolean Advanced { get; set; }

        /// <summary>
        /// The group assigned to the cati module in the pronto module settings 
        /// </summary>
        public int ProntoIntGroup { get; set; }

        /// <summary>
        /// Identifies if the project without priority can show the group
        /// </summary>
        public bool ShowGroup { get; set; }

        /// <summary>
        /// Identifies if the project has a pronto with preview mode that satisfies all the filter conditions
        /// </summary>
        public bool HasPreviewPr { get; set; }

        /// <summary>
        /// The data is used to speed up the search in waves 3 ( we should not need to load pronto list if not cati only user is possible to use it for validation or to avoid some dead lock on db)
        /// </summary>
        public bool CatiOnly { get; set; }

        /// <summary>
        /// It represents the filter type ( Priority, No priority, or both)
        /// </summary>
        public int FilterType { get; set; }

        /// <summary>
        /// Identifies the Project asssigment priority 
        /// </summary>
        public int AgentAssignmentPriority { get; set; }

        #endregion

        #region private properties

        private string m_szLogPrefix = "";

        #endregion


        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleDTO"/> class.
        /// </summary>
        /// <param name="szLogPrefix">The sz log prefix.</param>
        public ModuleDTO(string szLogPrefix)
        {
            m_szLogPrefix = szLogPrefix;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleDTO"/> class.
        /// </summary>
        public ModuleDTO()
        {
            m_szLogPrefix = "";
        }

        /// <summary>
        /// Sets the log prefix.
        /// </summary>
        /// <param name="szPrefix">The sz prefix.</param>
        public void setLogPrefix(string szPrefix)
        {
            m_szLogPrefix = szPrefix;
        }

        #endregion

        #region private methods        


        /// <summary>
        /// Gets the Prefix used by the logs
        /// </summary>
        /// <returns></returns>
        private string LogPrefix()
        {
            return m_szLogPrefix;
        }

        /// <summary>
        /// Logs the prefix.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns></returns>
        private string LogPrefix(string userName, int userId)
        {
            return string.Format("[Agent '{0}' (Id. {1})] - ", userName, userId);
        }

        /// <summary>
        /// Logs the debug.
        /// </summary>
        /// <param name="szMessage">The sz message.</param>
        /// <param name="args">The arguments.</param>
        private void LogDebug(string szMessage, params object[] args)
        {
            // Returns before formatting so the string.Format cost is only paid when debug logging
            // is enabled.
            if (!Torrira.Common.Logging.VxLogger.Instance.IsDebugEnabled)
                return;
            string message = string.Format(szMessage, args);
            Torrira.Common.Logging.VxLogger.Instance.LogDebug(m_szLogPrefix + message);
        }

        /// <summary>
        /// Logs the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="userId">The user identifier.</param>
        private void LogMessage(string message, string userName, uint userId)
        {
            // userName and userId are not used. Only the instance prefix is added to the message.
            Torrira.Common.Logging.VxLogger.Instance.LogMessage(m_szLogPrefix + message);
        }

        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="message">The message.</param>
        private void LogError(string message)
        {
            Torrira.Common.Logging.VxLogger.Instance.LogError(m_szLogPrefix + message);
        }


        /// <summary>
        /// Eligible only when the page type is 0 or 3 and the mode is group. Because GetModuleMode
        /// treats anything except "ROLE" as group, an empty mode counts as eligible.
        /// </summary>
        private bool ProjectIsEligibleToShowGroup(int _pageType, string _sampleAssignementMode)
        {
            return ((3 == _pageType) ||
                (0 == _pageType)) &&
                IsGroupMode(GetModuleMode(_sampleAssignementMode));
        }

        private bool IsRoleMode(SampleAssignmentMode _currentMode)
        {
            return _currentMode == Torrira.Agent.UIHelper.DTO.SampleAssignmentMode.SampleAssignmentModeRole;
        }

        private bool IsGroupMode(SampleAssignmentMode _currentMode)
        {
            return _currentMode == Torrira.Agent.UIHelper.DTO.SampleAssignmentMode.SampleAssignmentModeGroup;
        }

        private SampleAssignmentMode GetModuleMode(string _sampleAssignmentMode)
        {
            // The comparison is exact and case-sensitive. Every other value, null included, maps
            // to group mode.
            return (_sampleAssignmentMode == "ROLE") ? Torrira.Agent.UIHelper.DTO.SampleAssignmentMode.SampleAssignmentModeRole : Torrira.Agent.UIHelper.DTO.SampleAssignmentMode.SampleAssignmentModeGroup;
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Construct the Module DTO from the DataRow
        /// </summary>
        /// <param name="dr">The data row that contains the information.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="prontoNoFromSession">The pronto no from session.</param>
        /// <param name="connectionString"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public IEnumerable<ModuleDTO> Convert(DataRow dr, string userName, uint userId, int prontoNoFromSession, string connectionString, string language)
        {
            List<ModuleDTO> tmp = new List<ModuleDTO>();
            Torrira.Resources.Translator.Translator translator = new Torrira.Resources.Translator.Translator(connectionString);

            object o = null;
            bool blendOn = false;

            //check if the columns exists, so the db is updated to extract project blend tables
            if (dr.Table.Columns.Contains("AssociatedModuleId") && dr.Table.Columns.Contains("AssociatedProjectId"))
            {
                blendOn = true;
                LogMessage("Blend feature supported", userName, userId);
            }

            uint projectId = 0;

            ModuleDTO mod = new ModuleDTO(m_szLogPrefix);

            // A ProjectId that is missing, not a uint, or 0 yields an empty list rather than an
            // exception.
            if (!uint.TryParse(dr["ProjectId"].ToString(), out projectId) || projectId == 0)
            {
                return tmp;
            }

            int prontoNo = 0;
            int priority = 0;
            int type = 0;

            //extract the values

            ///priority
            o = dr["ProntoPriority"];
            // A null, DBNull or unparsable ProntoPriority leaves priority at 0, and the row is
            // then treated as having no priority.
            if (o != null && o != DBNull.Value) if (!int.TryParse(o.ToString(), out priority)) priority = 0;
            mod.Priority = priority;

            // Only one of HasPreviewPr or ShowGroup is set for each row: a positive priority sets
            // HasPreviewPr, zero or negative sets ShowGroup. Neither is read back from this
            // instance here.
            if (priority > 0)
            {
                //Project with priority and preview mode
                if (!HasPreviewPr)
                {
                    // type is still 0 here because ProntoModuleType is parsed further down, so the
                    // page-type test sees 0 and the result depends only on the assignment mode.
                    mod.HasPreviewPr = ProjectIsEligibleToShowGroup(type, dr["SampleAssignementMode"].ToString());
                }
            }
            else
            {
                //project without priority it's selectable for all the mode
                if (!ShowGroup) //Is not needed to check all the project without priority if we have already a project that could be displayed
                {
                    mod.ShowGroup = ProjectIsEligibleToShowGroup(type, dr["SampleAssignementMode"].ToString());
                }
            }

            if (!int.TryParse(dr["ProntoModuleType"].ToString(), out type)) { type = 0; }
            mod.Type = type;

            ///pronto
            o = dr["ProntoNo"];
            if (!int.TryParse(o.ToString(), out prontoNo)) { return tmp; }
            // A row for a different dialer than the session's is dropped. A 0 on either side means
            // no restriction, so rows with no dialer always pass.
            if (prontoNo != 0 && prontoNoFromSession != 0 && prontoNo != prontoNoFromSession) { return tmp; }

            mod.ProntoId = prontoNo;


            //"##PH_NoDialer##"="No dialer"
            //"##PH_ManualDialer##"="Manual dialer"
            //"##PH_Dialer##"="Dialer"
            switch ((dr["DialerType"] == DBNull.Value ? "" : dr["DialerType"].ToString()).ToLower())
            {
                case "":
                    mod.ProntoName = translator.GetStringTranslated("##PH_NoDialer##", language);
                    break;
                case "manual":
                    // Example: if the translation is "Manual dialer" and prontoNo is 4, this gives
                    // " Manual dialer#4" with a leading space.
                    mod.ProntoName = string.Format(" {0}#{1}", translator.GetStringTranslated("##PH_ManualDialer##", language), prontoNo);
                    break;
                case "automatic":
                    mod.ProntoName = string.Format(" {0}#{1}", translator.GetStringTranslated("##PH_Dialer##", language), prontoNo);
                    break;
            }

            int prontoModuleId = 0;
            int catiModuleId = 0;

            //should not be null if the code is exicuted, but check if they push a newer core without an update database 
            int webno = 0;

            //load pronto module if the role is enabled. If it is not, the module id is zero
            if (prontoNo != 0)
            {
                o = dr["ProntoModuleId"];
                if (o != null && o != DBNull.Value)
                {
                    if (!int.TryParse(o.ToString(), out prontoModuleId)) prontoModuleId = 0;
                    mod.ProntoModuleId = prontoModuleId;
                }

                o = dr["ProntoModuleName"];
                if (o != null && o != DBNull.Value)
                    mod.ProntoModuleName = o.ToString();
            }

            //Load cati information
            o = dr["CatiModuleId"];
            if (o != null && o != DBNull.Value)
            {
                if (!int.TryParse(o.ToString(), out catiModuleId)) catiModuleId = 0;
                mod.CatiId = catiModuleId;
            }

            o = dr["CatiModuleName"];
            if (o != null && o != DBNull.Value)
                mod.CatiName = o.ToString();

            //Load the webn number
            o = dr["IntWebNo"];
            if (o != null && o != DBNull.Value)
            {
                if (!int.TryParse(o.ToString(), out webno)) webno = 0;
                mod.IntWebNo = webno;
            }

            LogDebug("Project:{0}; Cati Module {1}:{2}; Pronto Module {3}:{4}; Pronto NO:{5}",
                            projectId, mod.CatiName, catiModuleId, mod.ProntoModuleName, prontoModuleId, prontoNo);

            //set the server project isd for this module configuration
            mod.RealProjectId = (int)projectId;

            //if it is a blend platform try to load the real project id
            if (7 == type)
            {
                if (blendOn)
                {
                    // Reset to 0 so that, if both associated columns are empty, the module ends up
                    // with RealProjectId 0.
                    mod.RealProjectId = 0; //this force the setting. If the value is not overwritten, the software will not display it. (i.e. a project that it's not running)

                    //update the value of the project id that will be send ot the server
                    if (dr["AssociatedProjectId"].ToString().Length != 0)
                        mod.RealProjectId = System.Convert.ToInt32(dr["AssociatedProjectId"]);
                    //update the value of the module id that will be send ot the server
                    if (dr["AssociatedModuleId"].ToString().Length != 0)
                        mod.RealProjectId = System.Convert.ToInt32(dr["AssociatedModuleId"]);

                    //hybrid case
                    if (dr.Table.Columns.Contains("AssociatedProjectType"))
                    {
                        if (dr["AssociatedProjectType"].ToString().Length != 0)
                            mod.AssProjType = System.Convert.ToInt32(dr["AssociatedProjectType"]);
                    }
                    else
                    {
                        LogError("Blend Project: but the store proc. do not extract the associated Project Type - If it an Hybrid Project, role will not be supported!");
                    }

                }
                else
                {
                    //in this case the project will not be visualize.
                    LogError("Blend Project; but the store proc. do not extract the associated Project Id - Update the store proc");
                    return tmp;
                }
            }

            // Any value other than exactly "ROLE", including an empty one or "role", becomes group
            // mode.
            mod.SampleAssignmentModeEnum = GetModuleMode(dr["SampleAssignementMode"].ToString());

            mod.ProjectId = (int)projectId;

            // Convert.ToInt32 throws on DBNull, so ProntoIntGroup must be present in every row.
            mod.ProntoIntGroup = System.Convert.ToInt32(dr["ProntoIntGroup"]);

            // The single-row overload shows "0" for eligible modules, while the table overload
            // uses ProntoIntGroup. The trailing semicolon is an empty statement.
            mod.Group = (ProjectIsEligibleToShowGroup(type, dr["SampleAssignementMode"].ToString())) ? "0" : "N/A"; ;

            // True unless Advance is DBNull or its text is exactly "0". A non-numeric string such
            // as "false" also gives true.
            mod.Advanced = System.Convert.ToBoolean(!DBNull.Value.Equals(dr["Advance"]) && dr["Advance"].ToString() != "0");

            o = dr["ProjectName"];

            if (o != null && o != DBNull.Value)
                mod.ProjectName = o.ToString();

            // The single-row overload always marks the module as not cati-only.
            mod.CatiOnly = false;

            // Example: project 12, pronto module 0, cati 5 gives "12_0_5". This id is also the key
            // used to look up user-edited group values.
            mod.Id = String.Format("{0}_{1}_{2}", mod.ProjectId, mod.ProntoModuleId, mod.CatiId);

            tmp.Add(mod);

            return tmp;
        }

        /// <summary>
        /// Construct the list of Module DTO from the DataTable
        /// </summary>
        /// <param name="dt">The data table that contains the information.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="prontoNoFromSession">The pronto no from session.</param>
        /// <param name="catiOnly">Indicates if the user is cati only.</param>
        /// <param name="filterType">The priority filter.</param>
        /// <param name="connectionString"></param>
        /// <param name="language"></param>
        /// <param name="moduleModifiedGroupValue">The group values modified by the user, by module id.</param>
        /// <returns></returns>
        public IEnumerable<ModuleDTO> Convert(DataTable dt, string userName, uint userId, int prontoNoFromSession, bool catiOnly, FilterTypes filterType, string connectionString, string language, Dictionary<string, string> moduleModifiedGroupValue)
        {
            List<ModuleDTO> tmp = new List<ModuleDTO>();
            Torrira.Resources.Translator.Translator translator = new Torrira.Resources.Translator.Translator(connectionString);

            object o = null;
            bool blendOn = false;

            //check if the columns exists, so the db is updated to extract project blend tables
            if (dt.Columns.Contains("AssociatedModuleId") && dt.Columns.Contains("AssociatedProjectId"))
            {
                blendOn = true;
                LogMessage("Blend feature supported", userName, userId);
            }

            foreach (DataRow dr in dt.Rows)
            {
                uint projectId = 0;

                ModuleDTO mod = new ModuleDTO(m_szLogPrefix);

                if (!uint.TryParse(dr["ProjectId"].ToString(), out projectId) || projectId == 0)
                    continue;

                int prontoNo = 0;
                int priority = 0;
                int type = 0;

                //priority
                o = dr["ProntoPriority"];
                if (o != null && o != DBNull.Value) if (!int.TryParse(o.ToString(), out priority)) priority = 0;
                mod.Priority = priority;

                //apply the priority filter
                if (filterType != default(FilterTypes) && filterType == FilterTypes.Priority && priority == 0)
                    continue;
                if (filterType != default(FilterTypes) && filterType == FilterTypes.NoPriority && priority != 0)
                    continue;

                if (priority > 0)
                {
                    //Project with priority and preview mode
                    if (!HasPreviewPr)
                    {
                        // type is still 0 here, the same as in the single-row overload, because
                        // ProntoModuleType is parsed below.
                        mod.HasPreviewPr = ProjectIsEligibleToShowGroup(type, dr["SampleAssignementMode"].ToString());
                    }
                }
                else
                {
                    //project without priority it's selectable for all the mode
                    if (!ShowGroup)
                    {
                        mod.ShowGroup = ProjectIsEligibleToShowGroup(type, dr["SampleAssignementMode"].ToString());
                    }
                }

                if (!int.TryParse(dr["ProntoModuleType"].ToString(), out type)) { type = 0; }
                mod.Type = type;

                //pronto
                o = dr["ProntoNo"];
                if (!int.TryParse(o.ToString(), out prontoNo)) continue;
                if (prontoNo != 0 && prontoNoFromSession != 0 && prontoNo != prontoNoFromSession) continue;

                mod.ProntoId = prontoNo;

                switch ((dr["DialerType"] == DBNull.Value ? "" : dr["DialerType"].ToString()).ToLower())
                {
                    case "":
                        mod.ProntoName = translator.GetStringTranslated("##PH_NoDialer##", language);
                        break;
                    case "manual":
                        mod.ProntoName = string.Format(" {0}#{1}", translator.GetStringTranslated("##PH_ManualDialer##", language), prontoNo);
                        break;
                    case "automatic":
                        mod.ProntoName = string.Format(" {0}#{1}", translator.GetStringTranslated("##PH_Dialer##", language), prontoNo);
                        break;
                }

                int prontoModuleId = 0;
                int catiModuleId = 0;
                int webno = 0;

                //load pronto module if the role is enabled. If it is not, the module id is zero
                if (prontoNo != 0)
                {
                    o = dr["ProntoModuleId"];
                    if (o != null && o != DBNull.Value)
                    {
                        if (!int.TryParse(o.ToString(), out prontoModuleId)) prontoModuleId = 0;
                        mod.ProntoModuleId = prontoModuleId;
                    }

                    o = dr["ProntoModuleName"];
                    if (o != null && o != DBNull.Value)
                        mod.ProntoModuleName = o.ToString();
                }

                //Load cati information
                o = dr["CatiModuleId"];
                if (o != null && o != DBNull.Value)
                {
                    if (!int.TryParse(o.ToString(), out catiModuleId)) catiModuleId = 0;
                    mod.CatiId = catiModuleId;
                }

                o = dr["CatiModuleName"];
                if (o != null && o != DBNull.Value)
                    mod.CatiName = o.ToString();

                //Load the webn number
                o = dr["IntWebNo"];
                if (o != null && o != DBNull.Value)
                {
                    if (!int.TryParse(o.ToString(), out webno)) webno = 0;
                    mod.IntWebNo = webno;
                }

                //set the server project id for this module configuration
                mod.RealProjectId = (int)projectId;

                LogDebug("Project:{0}; Cati Module {1}:{2}; Pronto Module {3}:{4}; Pronto NO:{5}",
                                projectId, mod.CatiName, catiModuleId, mod.ProntoModuleName, prontoModuleId, prontoNo);

                //if it is a blend platform try to load the real project id
                if (7 == type)
                {
                    if (!blendOn)
                    {
                        //in this case the project will not be visualize.
                        LogError("Blend Project; but the store proc. do not extract the associated Project Id - Update the store proc");
                        continue;
                    }

                    // Same order as the single-row overload: a non-empty AssociatedModuleId
                    // overrides AssociatedProjectId.
                    mod.RealProjectId = 0;

                    if (dr["AssociatedProjectId"].ToString().Length != 0)
                        mod.RealProjectId = System.Convert.ToInt32(dr["AssociatedProjectId"]);
                    if (dr["AssociatedModuleId"].ToString().Length != 0)
                        mod.RealProjectId = System.Convert.ToInt32(dr["AssociatedModuleId"]);

                    //hybrid case
                    if (!dt.Columns.Contains("AssociatedProjectType"))
                    {
                        LogError("Blend Project: but the store proc. do not extract the associated Project Type - If it an Hybrid Project, role will not be supported!");
                    }
                    else if (dr["AssociatedProjectType"].ToString().Length != 0)
                    {
                        mod.AssProjType = System.Convert.ToInt32(dr["AssociatedProjectType"]);
                    }
                }

                mod.SampleAssignmentModeEnum = GetModuleMode(dr["SampleAssignementMode"].ToString());

                mod.ProjectId = (int)projectId;

                mod.ProntoIntGroup = System.Convert.ToInt32(dr["ProntoIntGroup"]);

                string group = "N/A";

                // Id must be built before the group lookup below because it is the dictionary key.
                // It depends on ProntoModuleId and CatiId having already been set.
                mod.Id = String.Format("{0}_{1}_{2}", mod.ProjectId, mod.ProntoModuleId, mod.CatiId);

                //the group value modified by the user wins over the one in the pronto module settings
                if (ProjectIsEligibleToShowGroup(type, dr["SampleAssignementMode"].ToString()))
                {
                    group = mod.ProntoIntGroup.ToString();
                    // A user-edited value replaces the dialer setting and is trimmed. Ineligible
                    // modules always show "N/A", whatever is in the dictionary.
                    if (moduleModifiedGroupValue != null && moduleModifiedGroupValue.ContainsKey(mod.Id))
                        group = moduleModifiedGroupValue[mod.Id].Trim();
                }

                mod.Group = group;

                mod.Advanced = System.Convert.ToBoolean(!DBNull.Value.Equals(dr["Advance"]) && dr["Advance"].ToString() != "0");

                o = dr["ProjectName"];
                if (o != null && o != DBNull.Value)
                    mod.ProjectName = o.ToString();

                mod.CatiOnly = catiOnly;

                tmp.Add(mod);
            }

            return tmp;
        }


        #endregion
    }
}
