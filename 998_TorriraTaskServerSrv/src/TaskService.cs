/*
 * Hosts the task server engine either as a Windows service or, when started with /p or -p, as a
 * console program. Main picks the mode. In console mode Main calls OnStart itself, and OnStart
 * then blocks, polling the static haveToStop flag every 100 ms until a Ctrl+C handler runs OnStop,
 * which sets the flag. In service mode the service control manager calls OnStart and OnStop, and
 * OnStart returns once the engine has started. Both modes hand the real work to the one
 * TaskServerEngine each service instance creates.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;

using Torrira.Task.BaseLib;
using Torrira.Task.ServerSrv;
using Torrira.Common.Logging;

namespace Torrira.Task.ServerSrv
{
	/// <summary>
	/// Windows service hosting the Task Server.
	/// </summary>
	public class TaskService : System.ServiceProcess.ServiceBase
	{
		private System.ComponentModel.Container components = null;
        private TaskServerEngine taskServerEngine;
        /// <summary>
        /// Set by Main before any instance exists; OnStart reads it to decide whether to write to
        /// the console and whether to block.
        /// </summary>
        public static bool isConsoleMode;
        /// <summary>
        /// Assigned only in console mode, so the static Ctrl+C handler can reach the running
        /// instance.
        /// </summary>
        static TaskService taskService;
        /// <summary>
        /// Ends the console-mode wait in OnStart; OnStop sets it after its try block, so even a
        /// stop that fails releases the wait.
        /// </summary>
        static bool haveToStop = false;

		public TaskService()
		{
			InitializeComponent();

			this.taskServerEngine = new TaskServerEngine();
		}

		// The main entry point for the process
		static void Main(string[] _args)
		{
            
            if (_args != null)
            {
                for (int i = 0; i < _args.Length; i++)
                {
                    // Arguments are compared case-insensitively and may appear anywhere in the
                    // list, e.g. /P or -p.
                    if (_args[i].ToLower() == "/p" || _args[i].ToLower() == "-p")
                    {
                        System.Console.WriteLine("Starting TaskServer in console mode");
                        isConsoleMode = true;
                    }
                }
            }


            if (isConsoleMode)
            {
                // The handler is hooked before OnStart because in console mode OnStart does not
                // return until haveToStop is set.
                System.Console.CancelKeyPress += new ConsoleCancelEventHandler(CancelKeyPressed);

                taskService = new TaskService();

                isConsoleMode = true;
                taskService.OnStart(null);
            }
            else
            {
                System.ServiceProcess.ServiceBase[] ServicesToRun = new System.ServiceProcess.ServiceBase[] { new TaskService() };

                // Run hands control to the service control manager and returns only when the
                // services have stopped.
                System.ServiceProcess.ServiceBase.Run(ServicesToRun);
            }

		}

        private static void CancelKeyPressed(object _obj, ConsoleCancelEventArgs _arg)
        {
            try
            {
                // OnStop catches its own errors too; this extra catch keeps any exception from
                // leaving the event handler.
                taskService.OnStop();
            }
            catch (Exception ex)
            {
                Console.WriteLine("[!] An error occured while stoping the TaskServerEngine.");
                Console.WriteLine(ex);
                VxLogger.Instance.LogError("Error Stoping the server", ex);
            }
        }

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			// 
			// TaskServer
			// 

			this.ServiceName = "Torrira Task Server";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
 
		/// <summary>
		/// Set things in motion so your service can do its work.
		/// </summary>
		protected override void OnStart(string[] args)
		{
            try
			{
                Torrira.Common.Logging.VxLogger.Instance.LogMessage("----------------------------------------------------\r\nTorrira Task Server\r\nStarting Task Server...");

                if (isConsoleMode)
                {
                    Console.WriteLine("Torrira Task Server");
                    Console.WriteLine("\n[i] Starting Task Server...");
                }
				
				this.taskServerEngine.StartServer();

                Torrira.Common.Logging.VxLogger.Instance.LogMessage("--- Task Server started");
                if (isConsoleMode)
                    Console.WriteLine("--- Task Server started");

                if (isConsoleMode)
                    while (!haveToStop)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
			}
			catch (Exception e)
            {
                Console.WriteLine("[!] An error occured while initialising the TaskServerEngine.");
                Console.WriteLine(e);
                Torrira.Common.Logging.VxLogger.Instance.LogError("Error Starting the server",e);
                // StartServer logs and catches its own failures, so this path covers errors raised
                // elsewhere in OnStart; StopServer then tears down whatever did start.
                this.taskServerEngine.StopServer();
			}
        }
 
        /// <summary>
        /// Stop this service.
        /// </summary>
        protected override void OnStop()
        {
            try
			{
				
				this.taskServerEngine.StopServer();
			}
			catch (Exception e)
            {
                Console.WriteLine("[!] An error occured while stoping the TaskServerEngine.");
                Console.WriteLine(e);
                Torrira.Common.Logging.VxLogger.Instance.LogError("Error Stoping the server", e);
			}
            haveToStop = true;
        }
	}
}
