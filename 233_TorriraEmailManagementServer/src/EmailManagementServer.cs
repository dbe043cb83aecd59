/*
 * Runs the email and SMS server either as a Windows service or, when /p or -p is passed, as a
 * console process. Construction sets up configuration, logging, state providers, the data context
 * and the business layer in a fixed order. OnStart then creates and starts four watchers: email
 * sending, email status, SMS sending and SMS status. In process mode OnStart blocks and polls a
 * stop flag, which OnStop sets when Ctrl+C is pressed, and then signals and joins the watchers. In
 * service mode OnStart returns as soon as the watchers have started.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Configuration;
using Torrira.EmailManagement.Business;
using Torrira.EmailManagement.Task.Sender;
using Torrira.EmailManagement.Task.Receiver;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Torrira.StateManagement;
using Torrira.Globalization;
using System.Reflection;
using Torrira.Diagnostic;

namespace Torrira.EmailManagement.Server
{
    /// <summary>
    /// Main thread and project class for the service
    /// This class listens for service start and stop message which are fired by the Operating system
    /// Upon initial starting it starts the email and SMS sender and status watcher tasks
    /// </summary>
    public class EmailManagementServer : ServiceBase
    {
        static EmailManagementServer emailServer = null;

        public static string applicationName = "Torrira.EmailManagement.Server";

        public bool isProcess;

        /// <summary>
        /// Set only by OnStop. It is read by the polling loop in OnStart, which runs only in
        /// process mode.
        /// </summary>
        bool haveToStop;

        const int THEAD_SLEEP_TIME = 1000;

        EmailTaskWatcher emailSenderWatcher;
        EmailStatusWatcher emailReceiverWatcher;

        SMSTaskWatcher smsSenderWatcher; 
        SMSStatusWatcher smsStatusWatcher;


        private IContainer components = null;

        public EmailManagementServer(bool isProcess = false)
        {
            this.InitializeComponent();

            this.isProcess = isProcess;
        }

        static void Main(string[] _args)
        {
            try
            {
                bool isC = false;

                if (_args != null)
                {
                    for (int i = 0; i < _args.Length; i++)
                    {
                        // The match ignores case and the switch may appear anywhere among the
                        // arguments.
                        if (_args[i].ToLower() == "/p" || _args[i].ToLower() == "-p")
                            isC = true;
                    }
                }

                emailServer = new EmailManagementServer(isC);

                if (isC)
                {
                    LogMessage("Running [" + applicationName + "] as a process.");

                    // Sends Ctrl+C to OnStop so that the polling loop below can see the stop
                    // request.
                    Console.CancelKeyPress += CancelKeyPressed;

					// In process mode this call does not return until a stop is requested.
					emailServer.OnStart(null);
				}
                else
                {
                    LogMessage("Running [" + applicationName + "] as a service.");
                    // ServiceBase.Run hands control to the service control manager, which then
                    // calls OnStart and OnStop.
                    Run(new ServiceBase[] { emailServer });
                }
            }
            catch (Exception ex)
            {
                // Failures during construction also arrive here, such as configuration or database
                // setup errors, and Main then returns.
                LogError(ex, "Error Starting the server.");
            }
        }

        static void CancelKeyPressed(object _obj, ConsoleCancelEventArgs _arg)
        {
            try
            {
                emailServer.OnStop();
            }
            catch (Exception ex)
            {
                LogError(ex, "Error Stoping the server.");
            }
        }

        /// <summary>
        /// The order matters. The data context is built from the state providers, so those are
        /// created first, and the ResourceManager reads DataContext.Config, so it comes after
        /// DataContext.Initialize. The database configuration service and the logger are set up
        /// only when the connection string is non-empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Email Management Server";

            string sConStr = ConfigurationManager.ConnectionStrings["CentralConfiguration"].ToString();

            if (!string.IsNullOrEmpty(sConStr))
            {
                ConfigManager.ApplicationConfig = new DBConfigService(sConStr, applicationName);
                Logger.Initialize(Application.EmailServer);
            }

            ApplicationStateProvider.Initialize(new ThreadStateProvider(), new ThreadContextInfoProvider(), new ThreadStateProvider());
            SitesInfo.Initialize(ApplicationStateProvider.ContextInfo);

            DataContext.Initialize(ApplicationStateProvider.Context, ApplicationStateProvider.ContextInfo, 
                                   ApplicationStateProvider.Session, applicationName);
            bool enableLicenseChecking = ConfigManager.ApplicationConfig.GetBoolean("EnableLicenseChecking", false);
            ResourceManager resourceManager = new ResourceManager(DataContext.Config.EvsanoDBConnectionString);
            ApplicationInformation.ResourceManager = resourceManager;
            BLManager.Initialize(applicationName, resourceManager, enableLicenseChecking);
        }

        protected override void OnStart(string[] args)
        {
            LogMessage(string.Format("Starting " + applicationName + " version {0}"
                                            , Assembly.GetExecutingAssembly().GetName().Version));

            emailSenderWatcher = new EmailTaskWatcher();
            emailSenderWatcher.Execute();

            emailReceiverWatcher = new EmailStatusWatcher();
            emailReceiverWatcher.Execute();

            smsSenderWatcher = new SMSTaskWatcher();
            smsSenderWatcher.Execute();

            smsStatusWatcher = new SMSStatusWatcher();
            smsStatusWatcher.Execute();


            if (this.isProcess)
            {

                while (true)
                {
                    if (haveToStop)
                    {
                        System.Threading.Thread.Sleep(THEAD_SLEEP_TIME);

                        // Every watcher is signalled before any is joined, so they shut down
                        // together rather than one after another.
                        emailSenderWatcher.InvokeOnStopTask();
                        emailReceiverWatcher.InvokeOnStopTask();
                        smsSenderWatcher.InvokeOnStopTask();
                        smsStatusWatcher.InvokeOnStopTask();

                        emailSenderWatcher.Join();
                        emailReceiverWatcher.Join();
                        smsSenderWatcher.Join();
                        smsStatusWatcher.Join();
                        break;
                    }
                    // Polls once every 1000 ms. Together with the extra sleep above, a stop begins
                    // about one to two seconds after the flag is set.
                    System.Threading.Thread.Sleep(THEAD_SLEEP_TIME);
                }
                LogMessage("Stopped.");
            }
        }

        /// <summary>
        /// Only sets the flag. The watchers are stopped and joined by the loop in OnStart.
        /// </summary>
        protected override void OnStop()
        {
            LogMessage("Stop message received.");
            haveToStop = true;
        }

        /// <summary>
        /// Each message goes to both the console and the Logger, with the application name as a
        /// prefix.
        /// </summary>
        public static void LogMessage(string _msg)
        {
            Console.WriteLine(string.Format(applicationName + ": {0}", _msg));
            Logger.Info(string.Format(applicationName + ": {0}", _msg));
        }

        public static void LogError(Exception _ex, string _msg)
        {
            Console.WriteLine(string.Format(applicationName + ": {0} \r\n {1}", _msg, _ex));
            Logger.Error(_ex, _msg);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
