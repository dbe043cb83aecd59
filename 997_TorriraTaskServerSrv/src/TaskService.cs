/*
 * Entry point and Windows service wrapper for the task server. Main checks for a /p or -p switch.
 * With it, the service object's OnStart is called directly as a console app that waits for a key
 * press or Ctrl+C. Without it, the object is handed to the service control manager. Constructing
 * the service configures names, settings, logging and data access before the engine is created.
 * OnStart and OnStop then start and stop the engine's threads.
 */
using System;
using System.ServiceProcess;
using Torrira.Task.Business;
using Torrira.Diagnostic;
using System.Configuration;
using Torrira.Business.DataProcessing;
using Torrira.StateManagement;
using Evsano.Framework.Configuration;
using Evsano.Framework;
using Evsano.Data;

namespace Torrira.Task.ServerSrv
{
    /// <summary>
    /// Torrira Server Service Main
    /// </summary>
    public class TaskService : ServiceBase
    {
        /// <summary>
        /// Set in Main so the static Ctrl+C handler can reach the running instance.
        /// </summary>
        private static TaskService taskService = null; 
        /// <summary>
        /// Ends the console-mode wait loop in OnStart once OnStop has run.
        /// </summary>
        private static bool haveToStop = false;

        /// <summary>
        /// Designer variable
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The task server engine
        /// </summary>
        private TaskServerEngine taskServerEngine;

        /// <summary>
        /// The applica name
        /// </summary>
        public static string applicationName = "Torrira.Task.Server";
        public static bool isConsoleMode = false;

        #region Constructeur
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskService()
        {
            // Required designer variable   
            InitializeComponent();
            // Created after InitializeComponent, so settings, logging and data contexts are set up
            // before the engine exists.
            taskServerEngine = new TaskServerEngine();
        }
        #endregion

        #region Start service as console or windows service
        /// <summary>
        /// Start service as console or windows service
        /// </summary>
        /// <param name="_args"></param>
        private static void Main(string[] _args)
        {
            // for argument "/p" or "-p", console mode is enabled.
            if (_args != null)
            {
                for (int i = 0; i < _args.Length; i++)
                {
                    string param = _args[i];
                    // Matched case-insensitively, so /P and -P also enable console mode.
                    if (param.ToLower() == "/p" || param.ToLower() == "-p")
                    {
                        Console.WriteLine("Starting TaskServer in console mode");
                        isConsoleMode = true;
                    }
                }
            }
            taskService = new TaskService(); 
            taskService.CanShutdown = true;
            taskService.CanStop = true;
            if (isConsoleMode)
            {
                // The handler does not set Cancel on the event arguments, so the process still
                // ends after it returns; OnStop first joins the engine's threads.
                Console.CancelKeyPress += new ConsoleCancelEventHandler(CancelKeyPressed);
                // Runs on the main thread and blocks in OnStart's read loop until a stop.
                taskService.OnStart(null);
            }
            else
            {
                // Blocks until the service control manager stops the service, calling OnStart and
                // OnStop on its own.
                ServiceBase.Run(new ServiceBase[] { taskService });
            }
        }
        #endregion

        #region CancelKeyPressed()
        /// <summary>
        /// Stop engine if user abort console window.
        /// </summary>
        /// <param name="_obj">Sender</param>
        /// <param name="_arg">ConsoleCancelEventArgs</param>
        private static void CancelKeyPressed(object _obj, ConsoleCancelEventArgs _arg)
        {
            try
            {
                // Ctrl+C or Ctrl+Break
                taskService.OnStop();
            }
            catch (Exception e)
            {
                Console.WriteLine("[!] An error occured while stoping the TaskServerEngine.");
                Console.WriteLine(e);
                Torrira.Diagnostic.Logger.Error(e, "Error Stoping the server");
            }
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Most initialization runs only when the CentralConfiguration connection string is
        /// non-empty. The order matters: settings and the state provider come before the logger and
        /// the data contexts, which take the provider's context, context info and session.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Torrira A4S Task Server";
            //Initialize BLmanager
            BLManager.Initialize(TaskService.applicationName);

            string centralConfigString = ConfigurationManager.ConnectionStrings["CentralConfiguration"].ToString();
            if (!string.IsNullOrEmpty(centralConfigString))
            {
                //Initialize Application Config
                ConfigManager.ApplicationConfig = new DBConfigService(centralConfigString, applicationName);

                //Initialize Application state provider
                ApplicationStateProvider.Initialize(new ThreadStateProvider(), new ThreadContextInfoProvider(), new ThreadStateProvider());
                EFDataManager.Initialize(ApplicationStateProvider.Context);

                //Initialize Logger
                Logger.Initialize(Evsano.Framework.Application.TaskServer);

                DTSManager.Initialize(applicationName);

                SitesInfo.Initialize(ApplicationStateProvider.ContextInfo);
                DataContext.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.ContextInfo, ApplicationStateProvider.Session, applicationName);
                MultiModeContext.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.ContextInfo, ApplicationStateProvider.Session, applicationName);
            }
            ApplicationInformation.ResourceManager = new Torrira.Globalization.ResourceManager(DataContext.Config.EvsanoDBConnectionString);
        }
        #endregion
        #region Dispose()
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region  OnStart()
        protected override void OnStart(string[] args)
        {
            try
            {
                Logger.Info("----------------------------------------------------\r\nTorrira Task Server\r\nStarting Task Server...");
                if (isConsoleMode == true) { Console.WriteLine("Torrira Task Server"); Console.WriteLine("\n Starting Task Server..."); }
                taskServerEngine.StartServer();
                Logger.Info("--- Task Server started");
                if (isConsoleMode == true) { Console.WriteLine("--- Task Server started"); }
                // Wait until user is asked to close the server or process is terminated

                if (isConsoleMode == true)
                {
                    // Console.Read waits for input (Enter on a line-buffered console). The
                    // following OnStop sets haveToStop, so the loop normally runs once.
                    while (haveToStop == false)
                    {
                        Console.Read();
                        OnStop(); // stop server
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occured while initialising the TaskServerEngine.");
                Console.WriteLine(e);
                Logger.Error(e, "Error Starting the server");
                // Joins any engine threads already started before the failure.
                taskServerEngine.StopServer();
            }
        }
    #endregion
    #region OnStop()
        protected override void OnStop()
        {
            try
            {
                taskServerEngine.StopServer();
            }
            catch (Exception e)
            {
                Console.WriteLine("[!] An error occured while stoping the TaskServerEngine.");
                Console.WriteLine(e);
                Logger.Error(e, "Error Stoping the server");
            }
            // Set even when StopServer threw, so the console wait loop still ends.
            haveToStop = true;
        }
        #endregion
    }
}
