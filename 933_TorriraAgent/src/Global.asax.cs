/*
 * Hosts the ASP.NET application and session events for the agent web site. At start-up it logs
 * configuration and caches it in Application state. It also loads the telephony code mapping from
 * TelCodeMapping.config, checks the session-state service, the registry server number and the
 * messaging table, and can build the linguistic XML file from the database. Session_Start
 * refreshes several of those Application values, and Session_End hands an expired session to
 * Logout. Logout runs under a static lock and calls DirectoryServerLogout, then Signoff (the
 * sign-off request to the PH web service), then UserLoggedOff, which drops the agent from
 * AgentDataStore. CheckUser, called at login, uses AgentDataStore and the SecurityIPAgent flag to
 * decide whether another login for the same user is accepted.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Web.SessionState;
using System.Web.Routing;
using Torrira.Service;
using Torrira.Common.Logging;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;
using System.Web.Configuration;
using Torrira.Common.SessionID;
using System.ServiceProcess;
using System.Data;
using Torrira.Data.WebServices;

//-----------------------------------------------------
// Project 'SCPortal', DLL 'Torrira.Agent'
//-----------------------------------------------------
namespace Torrira.Agent
{
	/// <summary>
	/// The static fields are shared by every HttpApplication instance in the process.
	/// Application_Start fills them, and the static login and logout helpers read them later
	/// without needing an instance.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
        /// <summary>
        /// Defaults to false, and Application_Start replaces it with the SecurityIPAgent setting.
        /// CheckUser reads it to decide whether a login from a different IP, for a user already in
        /// AgentDataStore, is refused (true) or accepted (false).
        /// </summary>
        private static bool s_security_IPAgent = false;
        /// <summary>
        /// Defaults to true and is overwritten from LogoffOnSessionTimeout at start. When it is
        /// false, a Logout triggered by Session_End skips Signoff but still clears the directory
        /// server session and the AgentDataStore entry.
        /// </summary>
        private static bool m_bLogoffOnSessionTimeout = true;

        /// <summary>
        /// Keyed by the numeric code attribute from TelCodeMapping.config. Application_Start
        /// replaces it with a new empty dictionary before reading the file, so after a failed load
        /// it is empty rather than null.
        /// </summary>
        public static SortedDictionary<uint, ProntoCodes> MappedProntoCodes = null;
        /// <summary>
        /// Maps PROJECT, WAIT, PAUSE, WRAPUP and INCALL to their VisualCue-&lt;item&gt; settings.
        /// It stays empty when VisualCue is off.
        /// </summary>
        static public Dictionary<string,string> VisualCue;

        /// <summary>
        /// Full disk path of the linguistic XML file. It is set only when UseLinguisticFromXml is
        /// enabled, and GetResourcesPath returns it, so otherwise it stays an empty string.
        /// </summary>
        private static string m_linguisticXmlFile = String.Empty;

        /// <summary>
        /// Serializes Logout and DirectoryServerLogout across all sessions. Logout calls
        /// DirectoryServerLogout while holding this lock; a C# lock is re-entrant on the same
        /// thread, so the nested lock does not block.
        /// </summary>
        private static object m_Lock = new object();

        /// <summary>
        /// Instance field written by setTorriraAgentWebservice. It holds the proxy URL without a
        /// trailing slash.
        /// </summary>
        public string m_strTorriraAgentServiceProxy = null;

        static private TorriraSessionId m_TorriraSessionId = null;

        /// <summary>
        /// The order of steps matters. The logging block runs first and also sets the proxy field.
        /// The connection string goes to DataManager and to the linguistic loader before the
        /// application name is prefixed, while UpdatePrefs and the messaging check use the prefixed
        /// string. A stopped session-state service or a missing registry number throws, and the
        /// exception leaves Application_Start with the later steps not run.
        /// </summary>
        protected void Application_Start(Object sender, EventArgs e)
		{
            // Every start-up log line carries this process id, so output from different worker
            // processes can be told apart.
            int pid = Process.GetCurrentProcess().Id;

            m_TorriraSessionId = new TorriraSessionId();

            VxLogger.Instance.LogMessage(">>>>>>>>>Starting application<<<<<<<<<<<<<");
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}']  |Global.Application_Start - Starting Torrira Agent Web Server...",pid));

			VxLogger.Instance.LogMessage(">>>>>>>>>Application settings<<<<<<<<<<<<<");
            // These lines only log. Each value is read again further down where it is stored in
            // Application state or in a static field.
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - EnableMessaging         = {1} ", pid, ConfigService.Instance.GetBoolean("EnableMessaging",false)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - UseLinguisticFromXml    = {1} ", pid, ConfigService.Instance.GetString("UseLinguisticFromXml", "false")));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - LinguisticResourcesFile = {1} ", pid, ConfigService.Instance.GetString("LinguisticResourcesFile", "CostumLingResources.xml")));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - PublicWebServerAddress  = {1} ", pid, ConfigService.Instance.GetString("PublicWebServerAddress", "")));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - WaitPolling             = {1} ", pid, ConfigService.Instance.GetInt("WaitPolling",0)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - EnableClientLog         = {1} ", pid, ConfigService.Instance.GetBoolean("EnableClientLog",false)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - DefaultLanguage         = {1} ", pid, ConfigService.Instance.GetString("DefaultLanguage", "")));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - AvailableLanguages      = {1} ", pid, ConfigService.Instance.GetString("AvailableLanguages","")));

            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - ForceDisconnection      = {1} ", pid, ConfigService.Instance.GetBoolean("ForceDisconnection",false)));
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - AllowCallDelayInPreview          = {1} ", pid, ConfigService.Instance.GetBoolean("AllowCallDelayInPreview", false)));
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - AllowReconnection                = {1} ", pid, ConfigService.Instance.GetBoolean("AllowReconnection", false)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - SecurityIPAgent                  = {1} ", pid, ConfigService.Instance.GetBoolean("SecurityIPAgent",s_security_IPAgent)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - VisualCue                        = {1} ", pid, ConfigService.Instance.GetBoolean("VisualCue",false)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - DisplayAlert                     = {1} ", pid, ConfigService.Instance.GetBoolean("DisplayAlert",true)));
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - BackgroundColorOnDialpadTimeout  = {1} ", pid, ConfigService.Instance.GetString("BackgroundColorOnDialpadTimeout","")));
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - DialPadDialingTimeout            = {1} ", pid, ConfigService.Instance.GetInt("DialPadDialingTimeout", 0)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - DisplayNoMoreSampleMsg           = {1} ", pid, ConfigService.Instance.GetString("DisplayNoMoreSampleMsg","")));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - AdvanceLogTrace                  = {1} ", pid, ConfigService.Instance.GetBoolean("AdvanceLogTrace",false)));
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - CustomCallBack                   = {1} ", pid, ConfigService.Instance.GetBoolean("CustomCallBack", false)));

            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - CustomDialPad                    = {1} ", pid, ConfigService.Instance.GetBoolean("CustomDialPad",false)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - CustomAlert                      = {1} ", pid, ConfigService.Instance.GetBoolean("CustomAlert",true)));
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - ManualDialPadCloseButton         = {1} ", pid, ConfigService.Instance.GetBoolean("ManualDialPadCloseButton.enabled",true)));
            // Besides returning the URL for the log line, this call also sets
            // m_strTorriraAgentServiceProxy, which is copied into Application state later.
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - TorriraAgentWebServiceProxy        = {1} ", pid, setTorriraAgentWebservice()));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - ConsoleDebugEnable               = {1} ", pid, false));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - AllowGetMethodOnLogin            = {1} ", pid, ConfigService.Instance.GetBoolean("AllowGetMethodOnLogin",false)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - InboundWaitPage                  = {1} ", pid, ConfigService.Instance.GetString("InboundWaitPage", "InboundWaitPageDefault.htm")));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - LegalNoticePrefixFileName        = {1} ", pid, ConfigService.Instance.GetString("LegalNoticePrefixFileName", "")));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - PreventBack                      = {1} ", pid, ConfigService.Instance.GetBoolean("PreventBack",true)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - LogoffOnSessionTimeout           = {1} ", pid, ConfigService.Instance.GetBoolean("LogoffOnSessionTimeout",m_bLogoffOnSessionTimeout)));
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - AssignmentDialogTimeout          = {1} ", pid, ConfigService.Instance.GetInt("AssignmentDialogTimeout" , 10)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - MainLayout document              = {1} ", pid, ConfigService.Instance.GetString("MainLayout" , "FrameLayout.aspx")));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - SessionTimeoutEnable             = {1} ", pid, ConfigService.Instance.GetBoolean("SessionTimeoutEnable",false)));
			VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - SessionTimeoutDialogTimeout      = {1} ", pid, ConfigService.Instance.GetInt("SessionTimeoutDialogTimeout",10)));
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - A4SLoginPage                     = {1} ", pid, ConfigService.Instance.GetString("A4SLoginPage", "")));
            VxLogger.Instance.LogMessage(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");

            // Both calls receive raw configuration values. The connection string here is read
            // before the application name entry is added further down.
            ProjectGridManager.Create(ConfigService.Instance.GetString("TorriraSystem"));
			AgentDataStore.SetFrameLayoutDocument(ConfigService.Instance.GetString("MainLayout" , "FrameLayout.aspx"));

			// iStep records how far reading the mapping got: 1 before loading, 2 while loading the
			// file, 3 while walking its elements. It is written to the error log if reading fails.
			int iStep = 1;

            // Read code mapping codes

            try
            {
                MappedProntoCodes = new SortedDictionary<uint, ProntoCodes>();

                XmlDocument doctelmap = new XmlDocument();
                // With a null resolver the mapping file is parsed without fetching any external
                // DTD or entity.
                doctelmap.XmlResolver = null;
                VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}'] - Reading Pronto Mapping Codes", pid));

                iStep = 2;
                doctelmap.Load(this.Server.MapPath("~/TelCodeMapping.config"));

                XmlElement mappings = doctelmap.DocumentElement;

                iStep = 3;

                // Only direct children named mapping are used; other child nodes are ignored.
                foreach (XmlNode node in mappings.ChildNodes)
                {
                    // The try around each node means one bad mapping is logged and skipped while
                    // the remaining ones still load.
                    try
                    {
                        if (node.Name == "mapping")
                        {
                            uint code = 0;
                            // The result of TryParse is ignored, so a non-numeric code becomes 0.
                            // A missing code, name or value attribute makes the indexer return
                            // null, .Value then throws, and the node is skipped.
                            UInt32.TryParse(node.Attributes["code"].Value, out code);
                            String name = node.Attributes["name"].Value;
                            String value = node.Attributes["value"].Value;

                            // ProntoCodes is built field by field without new, which C# allows
                            // only for a struct. The dictionary therefore holds its own copy of
                            // the fields, while the localization dictionary inside is shared by
                            // reference.
                            ProntoCodes pc;
                            pc.code = code;
                            pc.mapped = value;
                            pc.localization = new SortedDictionary<String, String>();

                            foreach (XmlNode lv in node.ChildNodes)
                            {
                                // Each child must carry a local attribute, and its value is
                                // upper-cased, so 'en-us' and 'EN-US' collide. A duplicate key
                                // makes Add throw, and the whole mapping is dropped before it
                                // reaches the dictionary.
                                String key = lv.Attributes["local"].Value.ToUpper();
                                String val = lv.InnerText;
                                pc.localization.Add(key, val);
                            }

                            // A second mapping with the same code throws here and is logged, so
                            // the first one is kept. Two unparseable codes are both 0 and collide
                            // the same way.
                            MappedProntoCodes.Add(pc.code, pc);

                        }
                    }
                    catch(Exception ex)
                    {
                        VxLogger.Instance.LogMessage(String.Format("Pronto Mapping Codes generate an exception: '{0}'", ex.Message.ToString()));
                    }
                }

            }
            catch (Exception ex)
            {
                // Load failures and failures at the root level end up here. Mappings already added
                // stay in the dictionary, and start-up continues.
                VxLogger.Instance.LogError(String.Format("[Process Id: '{0}']  |Global.Application_Start: Got exception when reading XML Mapping codes.  Error: {1} Step: {2}", pid, ex.ToString(), iStep));
            }

            // For StateServer mode, make sure that the State service is running
            System.Configuration.Configuration currentConfiguration;

            // Opens the configuration of the virtual path /Torrira.Agent so the sessionState mode
            // set there can be checked.
            currentConfiguration = WebConfigurationManager.OpenWebConfiguration("/Torrira.Agent");

            if (currentConfiguration != null && currentConfiguration.SectionGroups["system.web"] != null)
            {
                SystemWebSectionGroup systemWebSectionGroup = (SystemWebSectionGroup)currentConfiguration.SectionGroups["system.web"];

                if (systemWebSectionGroup != null && systemWebSectionGroup.SessionState != null)
                {
                    SessionStateSection sessionStateSection = systemWebSectionGroup.SessionState;

                    if (sessionStateSection != null && SessionStateMode.StateServer == sessionStateSection.Mode)
                    {
                        VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}']  |Global.Application_Start: Checking ASPNET State Server...", pid));

                        bool bRunning = false;

                        // aspnet_state is the Windows service used by StateServer session mode.
                        ServiceController svcStateServer = new ServiceController("aspnet_state");

                        try
                        {
                            // Any error while querying the service, for example when it is not
                            // installed, leaves bRunning false, so it is treated like a stopped
                            // service.
                            bRunning = (ServiceControllerStatus.Running == svcStateServer.Status);
                        }
                        catch
                        {
                        }

                        if (!bRunning)
                        {
                            VxLogger.Instance.LogError(String.Format("[Process Id: '{0}']  |Global.Application_Start: ASPNET State server is not running.", pid));
                            // Throwing here ends Application_Start. VisualCue, the Application
                            // values, DataManager and everything else below are then not
                            // initialized.
                            throw new Exception("ASPNET State server is not running.");
                        }
                    }
                }

            }

            // Rebuilt on every start, and left empty unless VisualCue is true.
            VisualCue = new Dictionary<string, string>();

            if (ConfigService.Instance.GetBoolean("VisualCue",false))
            {                
                string baseKey = "VisualCue";

                string[] arrSkinItem = { "PROJECT", "WAIT", "PAUSE", "WRAPUP", "INCALL" };

                foreach (var item in arrSkinItem)
                {
                    // Example: the item WAIT reads the setting VisualCue-WAIT and gets an empty
                    // string when that setting is absent.
                    string key = baseKey + "-" + item;
                    string val = ConfigService.Instance.GetString(key, "");
                    VisualCue.Add(item, val);
                }
            }

            // The static fields are refreshed from configuration, with their current values as
            // defaults.
            m_bLogoffOnSessionTimeout = ConfigService.Instance.GetBoolean("LogoffOnSessionTimeout", m_bLogoffOnSessionTimeout);

            s_security_IPAgent = ConfigService.Instance.GetBoolean("SecurityIPAgent",s_security_IPAgent);
		    Application["SecurityIPAgent"] = s_security_IPAgent;
            Application["AllowReconnection"] = ConfigService.Instance.GetBoolean("AllowReconnection", false);
            Application["AllowCallDelayInPreview"] = ConfigService.Instance.GetBoolean("AllowCallDelayInPreview",false);                

            // Stored raw here. The application name entry may be prepended further down, after
            // DataManager and the linguistic loader have already used this value.
            Application["SqlCnxString"] = ConfigService.Instance.GetString("TorriraSystem");                            
            Application["VisualCue"] = ConfigService.Instance.GetBoolean("VisualCue",false);
            Application["DisplayAlert"] = ConfigService.Instance.GetBoolean("DisplayAlert",true);
            Application["LogEnable"] = ConfigService.Instance.GetBoolean("EnableClientLog",false);
            Application["BackgroundColorOnDialpadTimeout"] = ConfigService.Instance.GetString("BackgroundColorOnDialpadTimeout", "");
            Application["DialPadDialingTimeout"] = ConfigService.Instance.GetInt("DialPadDialingTimeout", 0);
            Application["CustomCallBack"] = ConfigService.Instance.GetBoolean("CustomCallBack", false);

            Application["CustomDialPad"] = ConfigService.Instance.GetBoolean("CustomDialPad",false);
            Application["CustomAlert"] = ConfigService.Instance.GetBoolean("CustomAlert",false);
            Application["ManualDialPadCloseButton"] = ConfigService.Instance.GetBoolean("ManualDialPadCloseButton.enabled",true);

            // Copies the field that setTorriraAgentWebservice filled during the logging above, so
            // that call has to stay before this line.
            Application["TorriraAgentWebServiceProxy"] = m_strTorriraAgentServiceProxy;
            Application["ConsoleDebugEnable"] = ConfigService.Instance.GetBoolean("ConsoleDebugEnable",false);
            Application["AllowGetMethodOnLogin"] = ConfigService.Instance.GetBoolean("AllowGetMethodOnLogin",false);
            Application["InboundWaitPage"] = ConfigService.Instance.GetString("InboundWaitPage", "InboundWaitPageDefault.htm");
            Application["PreventBack"] = ConfigService.Instance.GetBoolean("PreventBack", true);

		    Application["AssignmentDialogTimeout"] = ConfigService.Instance.GetInt("AssignmentDialogTimeout",10);
			Application["MainLayout"] = ConfigService.Instance.GetString("MainLayout","FrameLayout.aspx");
			Application["SessionTimeoutEnable"] = ConfigService.Instance.GetBoolean("SessionTimeoutEnable",false);
			Application["SessionTimeoutDialogTimeout"] = ConfigService.Instance.GetInt("SessionTimeoutDialogTimeout",10);
            Application["UseWorkstationNo"] = ConfigService.Instance.GetBoolean("UseWorkstationNo",false);

            // DataManager receives the connection string without the application name entry added
            // below.
            Torrira.Agent.Data.DataManager.Initialize(Application["SqlCnxString"].ToString());

		    //Manage linguistic from I2
			Application["UseLinguisticFromXml"] = false;
			// Both flags start false and are set to true only for an accepted value, so any other
			// text leaves XML linguistics off.
			ApplicationInformation.UseLinguisticsXMLFile = false;
			string useLinguisticFromXml = ConfigService.Instance.GetString("UseLinguisticFromXml","false");

            if (!string.IsNullOrEmpty(useLinguisticFromXml))
            {
                useLinguisticFromXml = useLinguisticFromXml.Trim().ToLower();

                // The accepted spellings, after trimming and lower-casing, are true, 1 and yes.
                // Example: ' YES ' enables it; 'on' does not.
                if (useLinguisticFromXml == "true" || useLinguisticFromXml == "1" || useLinguisticFromXml == "yes")
                {
                    Application["UseLinguisticFromXml"] = true;
                    ApplicationInformation.UseLinguisticsXMLFile = true;
                    // The path has to be set before LoadLinguisticRessources, which reads and
                    // writes m_linguisticXmlFile.
                    m_linguisticXmlFile = Server.MapPath("~/" + ConfigService.Instance.GetString("LinguisticResourcesFile","CostumLingResources.xml"));
					LoadLinguisticRessources();
                }
            }

            // Looks for an application name entry. The string is split on ';' and then on '=',
            // keeping only items with exactly one '='. The key compare ignores case but not
            // surrounding spaces.
            string[] items = Application["SqlCnxString"].ToString().Split(';');
            bool bFound = false;

            for (int i = 0; i < items.Length && !bFound; i++)
            {
                if (!string.IsNullOrEmpty(items[i]))
                {
                    string[] parts = items[i].Split('=');

                    if (parts.Length == 2 && string.Compare(parts[0], "application name", true) == 0)
                    {
                        bFound = true;
                        break;
                    }
                }
            }

            if (!bFound)
            {
                // Example: "Data Source=db;Initial Catalog=x" becomes "application
                // name=Torrira.Agent;Data Source=db;Initial Catalog=x". A string that already
                // names an application is left unchanged.
                Application["SqlCnxString"] = "application name=Torrira.Agent;" + Application["SqlCnxString"].ToString();
            }

            // UpdatePrefs gets the final string, including the application name entry;
            // Application_End stops it.
            UpdatePrefs.Instance.Start(Application["SqlCnxString"].ToString());

            // Check Interviewer  Web No in registry

            int localIntWebNo = 0;

            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}']  |Global.Application_Start: Checking IntWeb server number." , pid));

            uint internetServerNo = 0;
            // Relative to HKEY_LOCAL_MACHINE and opened read-only.
            string internetPath = "Software\\Torrira\\Interviewer Web\\6.0\\";

            try
            {
                // If the key does not exist, OpenSubKey returns null and the next line throws.
                // That exception is logged and rethrown below.
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(internetPath, false);
                object intWebServerNo = reg.GetValue("IntWebServerNo");

                // A missing value leaves internetServerNo at 0, and a value that is not an
                // unsigned integer is also set to 0.
                if (null != intWebServerNo && ! UInt32.TryParse(intWebServerNo.ToString(), out internetServerNo))
                {
                    internetServerNo = 0;
                }

                reg.Close();
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(String.Format("[Process Id: '{0}']  |Global.Application_Start: Got exception when reading local Interviewer Web No: {1}", pid, ex.ToString()));
                throw ex;
            }

            // 0 means no usable number, and start-up stops here with an exception.
            if (internetServerNo == 0)
            {
                Exception ex = new Exception("Could not find local Interviewer Web No");

                VxLogger.Instance.LogError(String.Format("[Process Id: '{0}']  |Global.Application_Start: {1}" , pid, ex.Message));
                throw ex;
            }

            // Stored boxed as uint, so code reading it back must unbox it as uint.
            Application["LocalIntWebNo"] = internetServerNo;

            // Determine if messaging is enabled
            localIntWebNo = 0;

            VxLogger.Instance.LogMessage("Checking messaging");

            Application["Messaging"] = false;
            Torrira.Common.DataAccessLayer.VxDbClient dbClient = new Torrira.Common.DataAccessLayer.VxDbClient(Common.DataAccessLayer.VxDbType.Sql, Application["SqlCnxString"].ToString());

            // Returns 1 when an AgentMessage table exists and 0 otherwise. localIntWebNo is reused
            // here only as the parse target.
            Object otab = dbClient.RetrieveScalar("IF OBJECT_ID('AgentMessage') IS NULL SELECT 0 ELSE SELECT 1");

            // Messaging becomes true only when the query result parses to 1.
            if (null != otab && DBNull.Value != otab && Int32.TryParse(otab.ToString(), out localIntWebNo) && 1 == localIntWebNo)
            {
                Application["Messaging"] = true;
            }

            // The configuration switch overrides the table check. Messaging needs both the table
            // and EnableMessaging set to true.
            if (!ConfigService.Instance.GetBoolean("EnableMessaging", false))
            {
                Application["Messaging"] = false;
            }

            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}']  |Global.Application_Start - Torrira Agent Web Server started.", pid));
        }

        /// <summary>
        /// Stops the UpdatePrefs worker started in Application_Start, logs why the host is shutting
        /// down, and passes that reason to DirectoryServerService. The pool name in the log is
        /// fixed text, not read from the host.
        /// </summary>
        protected void Application_End(Object sender, EventArgs e)
        {        
            UpdatePrefs.Instance.Stop();

            string appPool = "torrira.agent";
            ApplicationShutdownReason asr = System.Web.Hosting.HostingEnvironment.ShutdownReason;
            VxLogger.Instance.LogMessage(String.Format("[Process Id: '{0}']  |Global.Application_End - Torrira Agent Web Server stopped because {1} -- application pool: {2}", Process.GetCurrentProcess().Id,asr.ToString(),appPool));
            DirectoryServerService.Instance.EndApplication(asr);
        }

        /// <summary>
        /// Logs only the innermost exception of the last server error. It does not clear the error,
        /// so normal ASP.NET error handling still follows.
        /// </summary>
        protected void Application_Error(Object sender, EventArgs e)
        {
            HttpContext ctx = HttpContext.Current;

            if (ctx == null || ctx.Server == null)
            {
                return;
            }

            Exception exc = ctx.Server.GetLastError();

            // Example: an HttpUnhandledException wrapping a SqlException is logged as the
            // SqlException alone, with its own stack trace.
            while (exc != null && exc.InnerException != null)
            {
                exc = exc.InnerException;
            }

            if (exc != null)
            {
                VxLogger.Instance.LogError(String.Format("[Process Id: '{0}']  |Global.Application_Error -  Got exception: {1}", Process.GetCurrentProcess().Id, exc.ToString()));
            }
        }

        /// <summary>
        /// Runs for each new session and rewrites a set of Application values from ConfigService,
        /// so each new session overwrites the values stored at start-up under those keys.
        /// DisplayNoMoreSampleMsg, AdvanceLogTrace and A4SLoginPage are stored only here, not in
        /// Application_Start.
        /// </summary>
        protected void Session_Start(Object sender, EventArgs e)
        {
            // Reads the session cookie name from the sessionState section, for the log line only.
            string sessionCookieName = ((SessionStateSection)System.Configuration.ConfigurationManager.GetSection("system.web/sessionState")).CookieName;

            VxLogger.Instance.LogMessage(string.Format("{0}| sessionid: {1}| Global.Session_Start with url {2} - Session started. The session state name is {3}",
                System.Diagnostics.Process.GetCurrentProcess().Id, Session.SessionID, Request.Url, sessionCookieName));

            Application["AllowCallDelayInPreview"] = ConfigService.Instance.GetBoolean("AllowCallDelayInPreview",false);
            Application["VisualCue"] = ConfigService.Instance.GetBoolean("VisualCue",false);
            Application["DisplayAlert"] = ConfigService.Instance.GetBoolean("DisplayAlert",true);
            Application["LogEnable"] = ConfigService.Instance.GetBoolean("EnableClientLog",false);
            Application["DisplayNoMoreSampleMsg"] = ConfigService.Instance.GetString("DisplayNoMoreSampleMsg","");
            Application["AdvanceLogTrace"] = ConfigService.Instance.GetBoolean("AdvanceLogTrace",false);
            Application["BackgroundColorOnDialpadTimeout"] = ConfigService.Instance.GetString("BackgroundColorOnDialpadTimeout","");
            Application["DialPadDialingTimeout"] = ConfigService.Instance.GetInt("DialPadDialingTimeout",0);
            Application["CustomCallBack"] = ConfigService.Instance.GetBoolean("CustomCallBack",false);
            Application["CustomDialPad"] = ConfigService.Instance.GetBoolean("CustomDialPad",false);
            Application["CustomAlert"] = ConfigService.Instance.GetBoolean("CustomAlert",false);
            Application["ManualDialPadCloseButton"] = ConfigService.Instance.GetBoolean("ManualDialPadCloseButton.enabled",true);

            // This also resets m_strTorriraAgentServiceProxy on this application instance.
            Application["TorriraAgentWebServiceProxy"] = setTorriraAgentWebservice();
            Application["ConsoleDebugEnable"] = ConfigService.Instance.GetBoolean("ConsoleDebugEnable",false);
            Application["AllowGetMethodOnLogin"] = ConfigService.Instance.GetBoolean("AllowGetMethodOnLogin",false);
            Application["InboundWaitPage"] = ConfigService.Instance.GetString("InboundWaitPage", "InboundWaitPageDefault.htm");
            Application["PreventBack"] = ConfigService.Instance.GetBoolean("PreventBack", true);      

            Application["A4SLoginPage"] = ConfigService.Instance.GetString("A4SLoginPage", "");
        }

        /// <summary>
        /// Without a UserSession object there is nothing to sign off, and it returns early.
        /// Otherwise it tries to invalidate the cookies, then runs Logout with bSessionEnd true, so
        /// Signoff depends on LogoffOnSessionTimeout.
        /// </summary>
        protected void Session_End(Object sender, EventArgs e)
        {
            UserSession userSession = (UserSession)Session["UserSession"];

            if (null == userSession)
            {                
                VxLogger.Instance.LogMessage(String.Format("{0} | {1} Global.Session_End> User session already cleared...", Process.GetCurrentProcess().Id, Session.SessionID));
                return;
            }
            try
            {

                // The context checks keep cookie invalidation from running when no HTTP context is
                // available. A failure is logged and the logout still goes ahead.
                if (HttpContext.Current != null && HttpContext.Current.Request != null && HttpContext.Current.Response != null)
                {
                    InvalidateSessionCookies(HttpContext.Current.Request, HttpContext.Current.Response, Session);
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogMessage(String.Format("{0} | {1} Global.Session_End> Not able to validate session cookies.. message {2}",
                    Process.GetCurrentProcess().Id, Session.SessionID, ex.Message));
                VxLogger.Instance.LogMessage(String.Format("{0} | {1} Global.Session_End>  Stack {2}",
                    Process.GetCurrentProcess().Id, Session.SessionID, ex.StackTrace));
                    
            }

            VxLogger.Instance.LogMessage(String.Format("{0} | {1} Global.Session_End> Processing session logout",
                Process.GetCurrentProcess().Id , Session.SessionID));
        
            // "delay" is passed through Logout to Signoff as the drop-call mode of the sign-off
            // request.
            Logout(Session, "delay", true);
        }
	
		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{
		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{
			// Fires at the beginning of each request			
		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{
			// Fires after execution of HTTP Handler			
		}

        /// <summary>
        /// Reads TorriraAgentWebServiceProxy, with a default on the local host, stores it in the
        /// instance field and returns it. Only one trailing slash is removed: a value ending in
        /// '/webservice/' ends in '/webservice', while a value ending in '//' keeps one slash.
        /// </summary>
        private string setTorriraAgentWebservice()
        {
            m_strTorriraAgentServiceProxy = ConfigService.Instance.GetString("TorriraAgentWebServiceProxy", "http://127.0.0.1/torrira.agent.webservice");

            if (m_strTorriraAgentServiceProxy.EndsWith("/"))
                m_strTorriraAgentServiceProxy = m_strTorriraAgentServiceProxy.Remove(m_strTorriraAgentServiceProxy.Length - 1);

            return m_strTorriraAgentServiceProxy;
        }

        /// <summary>
        /// Returns 1 when the user has no AgentDataStore entry, after adding one. Returns 2 when
        /// the stored entry matches this IP or IP security is off, after calling
        /// AgentDataStore.Add. With SecurityIPAgent on and a different IP it returns 0 and adds
        /// nothing. After an exception it returns 1.
        /// </summary>
        public static int CheckUser(uint _userId, Object _oRemoteAddr, Object _oRemoteHost , string rawLoginRequest)
        {                        
            // The login details come from the static UserSession.UsrSession, not from the
            // parameters, so it must already hold the login being checked.
            String visitorIPAddress = UserSession.UsrSession.loginSession.getPrint();
            // Joins address and host with '/'; a null part becomes empty. Example: address A and a
            // null host give 'A/'.
            String szRemoteHostInfo = string.Format("{0}/{1}" , (null == _oRemoteAddr)? "" : _oRemoteAddr.ToString() , (null == _oRemoteHost)? "" : _oRemoteHost.ToString())    ;   

            AgentDataStore.AgentSessionInfo agentSession = new AgentDataStore.AgentSessionInfo(_userId , UserSession.UsrSession.loginSession.UserName , UserSession.UsrSession.loginSession.ContextName , _oRemoteAddr , UserSession.SessionId);            
            // step names the stage reached and is logged if an exception occurs.
            String step = "no error";

            try
            {
                step = "is exist...";
            	if (null != _oRemoteAddr) 
				{
                    UserSession.UsrSession.loginSession.ipAddress = _oRemoteAddr.ToString();
                }

				VxLogger.Instance.LogMessage(string.Format("{0} |Global.CheckUser> Logged User Id {1} from {2}  - LOGIN AGENT",visitorIPAddress,_userId,szRemoteHostInfo));
                
                AgentDataStore.AgentJarInfo agentJarInfo = AgentDataStore.Get(_userId);

                if (null == agentJarInfo)
                {                    
                    step = "adding...";
                    AgentDataStore.Add(agentSession);
                    return 1;
                }

                // If the stored entry has the same IP, the login is treated as a return after a
                // session that was not closed, and it is accepted without looking at
                // SecurityIPAgent.
                if (agentJarInfo.isIpAddress(agentSession.m_szIpAddress))
                {                                                    
                    step = "no security..";
                    VxLogger.Instance.LogMessage(string.Format("{0}|Global.CheckUser> Logged User Id from ip adresse {1} - The agent signed in before but did not close his session properly", visitorIPAddress, agentSession.m_szIpAddress));
                    AgentDataStore.Add(agentSession);
                    return 2;
                }

                step = "validate..";

                int iRet = 0;

                if (s_security_IPAgent == false)
                {
                    iRet = 2;                    
                    AgentDataStore.Add(agentSession);
                    VxLogger.Instance.LogWarning(String.Format("{0} |Global.CheckUser> No validation on IP address accept user log-in User Id {1}, from {2}, previous IP {3} " , visitorIPAddress, _userId, szRemoteHostInfo, agentSession.m_szIpAddress));
                }
                else
                {
                    VxLogger.Instance.LogWarning(string.Format("{0} |Global.CheckUser> Logged User Id {1} from {2} already logged from : {3} - LOG IN DENIED",visitorIPAddress,_userId,szRemoteHostInfo, agentSession.m_szIpAddress));
                }
                return iRet;  
            }
            catch (Exception ex)
            {
                // On any exception the session is reported to AgentDataStore.Exception, and the
                // method falls through to return 1, which accepts the login.
                AgentDataStore.Exception(agentSession);
                VxLogger.Instance.LogError(String.Format("{0} |Global.CheckUser>, UserId {1} -- step {2} -- Got exception: {3}" , visitorIPAddress , _userId, step, ex.Message));
            }            
            return  1;
        }

        /// <summary>
        /// Delegates to SessionFixation, built from the given session, request and response; its
        /// InvalidateSession does the cookie work.
        /// </summary>
        public static void InvalidateSessionCookies(HttpRequest request, HttpResponse response,HttpSessionState Session)
        {
            SessionFixation secureSession = new SessionFixation(Session, request, response);
            secureSession.InvalidateSession();
        }
        /// <summary>
        /// Clears the directory server handle and guid on the user's ServerSession. Then, if
        /// DirectoryServerService has a client for this HTTP session id, it logs that client out
        /// and removes it. The handle is cleared even when no client is found, and errors are
        /// logged, not thrown.
        /// </summary>
        public static void DirectoryServerLogout(UserSession userSession , string szSessionId)
        {
            lock (m_Lock)
            {
                string step = "begin";

                try
                {
                    step = "getting directory server client";

                    if (null != DirectoryServerService.Instance)
                    {
                        string szInfo = "unknown-agent| ";

                        if (null != userSession)
                        {
                            szInfo = userSession.loginSession.getPrint();

                            if (null != userSession.ServerSession)
                            {
                                VxLogger.Instance.LogMessage(string.Format("{0}Global.DirectoryServerLogout> Cleaning directory server session handle for session guid {1}", szInfo, userSession.ServerSession.DirSrvSessionGuid));                                 
                                userSession.ServerSession.DirSrvHandle      = null;
                                userSession.ServerSession.DirSrvSessionGuid = "";
                            }
                        }

                        DirectoryServer.DirectoryServerClient dirClient = DirectoryServerService.Instance.GetDirectoryServer(szSessionId, false);

                        if (null != dirClient)
                        {
                            step = "login out the agent";

                            VxLogger.Instance.LogMessage(string.Format("{0}Global.DirectoryServerLogout> logout directory server agent -- http session {1} ",szInfo, szSessionId));                            
                            // Logout is sent before RemoveDirectoryServer. If Logout throws, the
                            // client stays registered and the error is logged.
                            dirClient.Logout();                                                        
                            DirectoryServerService.Instance.RemoveDirectoryServer(szSessionId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogError(String.Format("{0} |Global.DirectoryServerLogout> caught an exception {1} -- step {2}", szSessionId , ex.Message, step));
                    VxLogger.Instance.LogError(String.Format("{0} |Global.DirectoryServerLogout> stack trace {1}", szSessionId, ex.StackTrace));
                }
            }
        }
		/// <summary>
		/// Runs a full logout for one HTTP session in this order: directory server, telephony
		/// sign-off, then AgentDataStore removal. An exception at any stage is logged with the step
		/// name, and the later stages are skipped.
		/// </summary>
		public static void Logout(System.Web.SessionState.HttpSessionState Session , string szDropCall = "delay" , bool bSessionEnd = false)
        {
            UserSession userSession = (UserSession)Session["UserSession"];
            string step = "beginning";

            lock (m_Lock)
            {
                try
                {                                       
                    step = "getting directory server client";

                    DirectoryServerLogout(userSession, Session.SessionID);

                    step = "Sending signoff request ...";

                    // Explicit logouts (bSessionEnd false) always sign off. A session timeout
                    // signs off only when LogoffOnSessionTimeout is true.
                    if (!bSessionEnd || m_bLogoffOnSessionTimeout)
                    {
                        // The error string returned by Signoff is discarded here.
                        Signoff(userSession, Session.SessionID, szDropCall);
                    }

                    UserLoggedOff(Session.SessionID);
                }
                catch (Exception ex)
                {
                    VxLogger.Instance.LogError(String.Format("{0} |Global.Logout> caught an exception {1} -- step {2}", Session.SessionID , ex.Message, step));
                    VxLogger.Instance.LogError(String.Format("{0} |Global.Logout> stack trace {1}",Session.SessionID, ex.StackTrace));
                }
            }
		}

		/// <summary>
		/// Sends the agent sign-off to the PH web service. It returns an empty string on success or
		/// when nothing needs sending, and a resource key token when the reply reports a failure. A
		/// request goes out only when the user is signed on and AgentDataStore holds this user
		/// under the same session id.
		/// </summary>
		public static string Signoff(UserSession userSession ,string szSessionId , string szDropCall = "delay")
		{
            string strError = string.Empty;
            String szVisitorInfo = "";

            try
			{                                
                if (null == userSession || null == userSession.ServerSession)
                {                    
                    VxLogger.Instance.LogMessage(string.Format("sessionid:{0}| Global.Signoff> This agent is not signed in ( no user session ) ... no need to send logged out request to the telephony server", szSessionId));
                    return strError;
                }

                szVisitorInfo = userSession.loginSession.getPrint();
                
                if (!userSession.loginSession.isSignedOn())
                {
                    VxLogger.Instance.LogMessage(String.Format("{0}Global.Signoff> This agent is not signed in ... no need to send logged out request to the telephony server", szVisitorInfo));
					return strError;
				}

                UInt32 userId = userSession.loginSession.getUserId();

                AgentDataStore.AgentJarInfo agentInfo = AgentDataStore.Get(userId);

                // The stored session id must equal szSessionId. Otherwise another session owns
                // this agent's entry, and no request is sent.
                if (null == agentInfo || agentInfo.m_AgentSession.m_szSessionId != szSessionId)
                {
                    if (null != agentInfo)
                    {
                        VxLogger.Instance.LogMessage(string.Format("sessionid:{0}| Global.Signoff> Wrong session id --  Session.SessionId - {1} !=  Agent session id - {2}.  No logoff message will sent to telephony server", szSessionId,szSessionId, agentInfo.m_AgentSession.m_szSessionId));
                    }
                    else
                    {
                        VxLogger.Instance.LogMessage(string.Format("sessionid:{0}| Global.Signoff> Information does not exist for agent id {1}. No logoff will be sent to telephony" ,szSessionId, userId));
                    }
					return strError;
				}

                // The URL is read again from configuration, trailing slash included, instead of
                // being taken from the trimmed Application value.
                PHService m_PH = new PHService(ConfigService.Instance.GetString("TorriraAgentWebServiceProxy", "http://127.0.0.1/torrira.agent.webservice"));

                VxLogger.Instance.LogMessage(String.Format("{0}Global.Signoff>  proceeding with the signoff request to {1} . DropCall: {2}", szVisitorInfo, m_PH.Url, szDropCall));
                String szResult = m_PH.AgentSignOff(userSession.loginSession.getUserId(), userSession.loginSession.getWorkStationId(), szSessionId, szDropCall);
                
                // Any reply that contains OK counts as success and marks the agent as signed off
                // locally.
                if (szResult.IndexOf("OK") >= 0)
                {                                        
                    userSession.loginSession.SignedOn(false);
					VxLogger.Instance.LogMessage(string.Format("{0}Global.Signoff>  signoff is successful : {1}",szVisitorInfo,szResult));
					return strError;
                }
                
				VxLogger.Instance.LogMessage(string.Format("{0}Global.Signoff>  signoff failed : {1}",szVisitorInfo,szResult));
                // A failed reply is split on ';' and its second field becomes the token. Example:
                // 'ERR;AGENT-BUSY' gives '##PH_AGENT_BUSY##', and a reply with no ';' gives
                // '##PH_BadProntoAnswer##'.
                string[] parts = szResult.Split(';');

                if (parts.Length < 2)
                {
                    return "##PH_BadProntoAnswer##";
                }

                strError = "##PH_" + parts[1].Replace('-','_') + "##";                
			}
            catch (Exception ex)
            {
                // Exceptions are logged, and the method returns an empty string, the same value it
                // returns on success.
                VxLogger.Instance.LogError(String.Format("{0}Global.Signoff>  caught an exception when sending soap signoff request : {1}", szVisitorInfo, ex.Message));
                VxLogger.Instance.LogError(String.Format("{0}Global.Signoff> stack : {1}", szVisitorInfo, ex.StackTrace));
            }            
			return strError;
		}
		/// <summary>
		/// Removes the current user's AgentDataStore entry. The user comes from the static
		/// UserSession.UsrSession, not from szSessionId, which appears only in log lines.
		/// </summary>
		public static void UserLoggedOff(string szSessionId = "")
        {
			if (null == UserSession.UsrSession || null == UserSession.UsrSession.loginSession)
            {
                VxLogger.Instance.LogMessage(String.Format("{0} |Global.UserLoggedOff> no need to delete agent information for this session {1} ",szSessionId,szSessionId));
				return ;
			}

            UInt32 userId           = UserSession.UsrSession.loginSession.UserId;
            String visitorIPAddress = UserSession.UsrSession.loginSession.getPrint();

            try
            {
                VxLogger.Instance.LogMessage(String.Format("{0}Global.UserLoggedOff> Removing agent information from id {1}", visitorIPAddress, userId));
                AgentDataStore.Remove(userId);
            }
            catch(Exception ex)
            {
                VxLogger.Instance.LogError(String.Format("{0}Global.UserLoggedOff>  UserId {1} - Got exception: {2}" , visitorIPAddress,userId,ex.Message));
            }            
		}

		/// <summary>
		/// Path of the linguistic XML file, or an empty string when UseLinguisticFromXml is off.
		/// </summary>
		public static string GetResourcesPath()
        {
            return m_linguisticXmlFile;
        }

		/// <summary>
		/// Builds a Torrira/KEY/LANG document from the PH_ resources in the database. It either
		/// writes that document as the custom file or merges it into an existing file. Errors are
		/// logged and leave the file as it was.
		/// </summary>
		private void LoadLinguisticRessources()
		{
			Torrira.Common.DataAccessLayer.VxDbClient dbClient = null;
			DataSet ds = null;
			string query = string.Empty;
            string cnxString = string.Empty;

			try 
			{
                // Uses the connection string held in Application state at the moment
                // Application_Start calls this method.
                cnxString = Application["SqlCnxString"].ToString();
				// Gets our datasource object
                dbClient = new Torrira.Common.DataAccessLayer.VxDbClient(Common.DataAccessLayer.VxDbType.Sql, cnxString);

				// If the datasource is not empty we do our stuffs here
				if (dbClient != null)
				{
					// All keys from linguistic begins with the string PH_
					string keyPrefix = "PH_";

					// Gets informations as Key, Language and User Value, separated by cariage return
					Torrira.Common.DataAccessLayer.VxDbParameter[] dbParams = 
							new Torrira.Common.DataAccessLayer.VxDbParameter[] {new Torrira.Common.DataAccessLayer.VxDbParameter(Common.DataAccessLayer.VxDbType.Sql , "@nvcKeyPrefix" , keyPrefix) };
    				// The stored procedure gets the PH_ prefix as its parameter. Only its first
    				// result table is read, and that table must have ResourceKey, ResourceValue
    				// and Language columns.
    				ds = dbClient.ExecuteStoredProc("VX_sp_GetLinguisticResourcesByKeyPrefix",dbParams);

					// We check that we get some data
					if (ds != null)
					{
						// Gets an XmlDocument instance for our linguistic
						XmlDocument noeudXhtml = new XmlDocument();

						// adding the Declaration with encoding of the document
						XmlDeclaration nline = noeudXhtml.CreateXmlDeclaration("1.0", "utf-8", null);
						noeudXhtml.AppendChild(nline);

						// adding the root node door
						XmlElement nelem = noeudXhtml.CreateElement("", "Torrira", "");
						// Root element "Torrira". UpdateCustomLingResources relies on this name
						// when merging.
						noeudXhtml.AppendChild(nelem);

                        // Gets data from the datasource in the loop
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes Torrira/KEY/LANG with the value as text. Example:
                            // rows (PH_OK, en-US, 'Ok') and (PH_OK, fr-FR, null) give
                            // <PH_OK><en-US>Ok</en-US><fr-FR>PH_OK</fr-FR></PH_OK>. A later row
                            // with the same key and language is ignored.
                            foreach (DataRow tmpDs in ds.Tables[0].Rows)
                            {
                                // Gets the resource key, the resource value (or key if value is null) and the language
                                string strResourceKey = tmpDs["ResourceKey"].ToString().Trim();
                                string strResourceValue;
                                if (tmpDs["ResourceValue"] != null && tmpDs["ResourceValue"] != DBNull.Value)
                                {
                                    strResourceValue = tmpDs["ResourceValue"].ToString().Trim();
                                }
                                else
                                {
                                    strResourceValue = strResourceKey;
                                }
                                // Keys and languages become element names and XPath steps. A value
                                // that is not a valid XML name throws, and the outer catch is
                                // reached before anything is saved.
                                string strLang = tmpDs["Language"].ToString().Trim();

                                // We check if the node exist in the xmlDocument;
                                string xmlPath = "Torrira/" + strResourceKey + "/" + strLang;
                                XmlNode xmlNodeCheck = noeudXhtml.SelectSingleNode(xmlPath);

                                // If not, we create an intermediate node and the returned language node
                                if (xmlNodeCheck == null)
                                {
                                    // If the resource key node doesn't exist we add it.
                                    if (noeudXhtml.SelectSingleNode("Torrira/" + strResourceKey) == null)
                                    {
                                        XmlNode racine = noeudXhtml.SelectSingleNode("Torrira");
                                        XmlNode torrira = noeudXhtml.CreateNode(XmlNodeType.Element, strResourceKey, "");
                                        racine.AppendChild(torrira);
                                        noeudXhtml.SelectSingleNode("Torrira/" + strResourceKey);
                                    }

                                    // Add the Language node 
                                    xmlNodeCheck = noeudXhtml.CreateNode(XmlNodeType.Element, strLang, "");
                                    noeudXhtml.SelectSingleNode("Torrira/" + strResourceKey).AppendChild(xmlNodeCheck);

                                    // at last we add the value
                                    XmlNode xmlValue;
                                    xmlValue = noeudXhtml.CreateNode(XmlNodeType.Text, strResourceValue, "");
                                    xmlValue.Value = strResourceValue;
                                    xmlNodeCheck.AppendChild(xmlValue);
                                }
                            }
                        }

						// Test if the Custom Linguistic Resources File exist
						if (System.IO.File.Exists(m_linguisticXmlFile))
						{
							UpdateCustomLingResources(noeudXhtml);
						}
						else
						{
							noeudXhtml.Save(m_linguisticXmlFile);
						}
					}
					else
					{
						Torrira.Common.Logging.VxLogger.Instance.LogError(String.Format("[Process Id: '{0}'] [SessionId: '{1}']  |Global.LoadLinguisticRessources - Unable to query resources  from database.",Process.GetCurrentProcess().Id, Session.SessionID));
					}
				
				}
			}
			catch (Exception ex)
			{
				string s = ex.Message;
				// Log de l'erreur
				Torrira.Common.Logging.VxLogger.Instance.LogError(String.Format("[Process Id: '{0}'] [SessionId: '{1}']  |Global.LoadLinguisticRessources - Got exception: {2}.",Process.GetCurrentProcess().Id, Session.SessionID, ex.ToString()));
			}
            finally
            {
                // The client is disposed whatever the outcome.
                if (dbClient != null) 
                {
                    dbClient.Dispose();
                    dbClient = null;
                }
            }
		}

		/// <summary>
		/// Merges the database document into the existing file. Key elements missing from the file
		/// are copied whole, and for keys already there only missing language children are added.
		/// Values already in the file are never replaced. Example: the file has PH_OK/en-US 'Okay'
		/// and the database has PH_OK/en-US 'Ok' plus PH_OK/fr-FR; the result keeps 'Okay' and
		/// gains fr-FR.
		/// </summary>
		private void UpdateCustomLingResources(XmlDocument _xmlDocSource)
		{
			XmlTextReader reader = null;
			string sNodeToCheck = string.Empty;
			
			try 
			{ 
			
				// Load the XmlDocument
				reader = new XmlTextReader(m_linguisticXmlFile);
				// With no resolver, external references are not fetched. With whitespace handling
				// set to None, whitespace-only text is dropped and is not written back by Save.
				reader.XmlResolver = null;
				reader.WhitespaceHandling = WhitespaceHandling.None;
				reader.MoveToContent();

				// Load the document
				XmlDocument noeudDestination = new XmlDocument();
				noeudDestination.Load(reader);
				// The reader is closed before the same file is saved below.
				reader.Close();

				// We will gets mainly the rootnode for our destination document;
				// We get too selected nodes from each document
					
				XmlNode rootDest  = noeudDestination.SelectSingleNode("Torrira");
				XmlNode nodeSource = _xmlDocSource.SelectSingleNode("Torrira");
					
				// Just to be sure. If one of those nodes equals to null the .save method is executed
				if (nodeSource == null || rootDest == null)
				{ 
					_xmlDocSource.Save(m_linguisticXmlFile);
				}

				// if not, we continue
				else
				{
					// For each node coming from the original I2 database (KEY),
					// We import all of those in our destination Document if not exist.
					// In some case the KEY exist but not the VALUE (ex: en-US).
					// We check for those cases also 
					foreach (XmlNode n1 in nodeSource) 
					{
						int count = n1.ChildNodes.Count;
						// We select the node in the destination document
						XmlNode node = noeudDestination.SelectSingleNode(rootDest.Name + "/" + n1.Name);

						// If the node does´nt exist, we import it
						if (node == null)
						{
							node = noeudDestination.ImportNode(n1, true);
							rootDest.AppendChild(node);
						}
							
						// If the node exist, we need to check is there are LANGUAGES couples (ex: en-US) 
						// who exist in source document but not in destination document
						else
						{
							foreach (XmlNode n2 in n1) 
							{
								XmlNode node2 = noeudDestination.SelectSingleNode(rootDest.Name + "/" + n1.Name + "/" + n2.Name);
								if (node2 == null)
								{
									node2 = noeudDestination.ImportNode(n2, true);
									node.AppendChild(node2);
								}
							}
						}
					}
					//finally we save our document destination
					noeudDestination.Save(m_linguisticXmlFile);
				}
			}
			catch (Exception ex)
			{
				string myExcep = ex.Message;
				Torrira.Common.Logging.VxLogger.Instance.LogError(String.Format("[Process Id: '{0}'] [SessionId: '{1}']  |Global.UpdateCustomLingResources - Got exception: {2}.", Process.GetCurrentProcess().Id, Session.SessionID, ex.ToString()));
			}
			return;
		}

	}
}
