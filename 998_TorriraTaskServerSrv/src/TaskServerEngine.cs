/*
 * Brings the Task Server up and down. It loads DLLs from a TaskLibrary folder beside the
 * executable, registers a TCP remoting channel on the configured port, and then publishes
 * TaskManager as a well-known singleton named TaskManager. StartServer runs these three steps in
 * that order. If one of them throws, it logs the error and unregisters any channel already
 * created. StopServer asks the running TaskManager instance to stop and then unregisters the
 * channel, which is the only state kept between the start and stop calls.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Collections;
using System.Reflection;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;

using Torrira.Task.BaseLib;
using Torrira.Common.Logging;

namespace Torrira.Task.ServerSrv
{
	/// <summary>
	/// The core of the Task Server.
	/// </summary>
	public class TaskServerEngine 
	{
        /// <summary>
        /// Set by StartServer and reset to null once unregistered, so the start failure path and
        /// StopServer each unregister it at most once.
        /// </summary>
        private TcpChannel serverChannel;

		/// <summary>
		/// Class constructor.
		/// </summary>
		internal TaskServerEngine()
		{
		}

		// StartServer
        // This method is called when the service is started 

		internal void StartServer()
		{
            try
			{
                TaskServerEngine.LoadTasksAssembly(); // Load needed assemblies first
                this.serverChannel = this.RegisterChannel();
                this.Start_TaskManager();
            }
            catch (Exception ex)
			{
                VxLogger.Instance.LogError("Task Server Engine failed to start", ex);
                // Start_TaskManager catches its own errors, so this path is reached by failures
                // while loading assemblies or creating the channel; unregistering releases the
                // channel before a later start.
                if (this.serverChannel != null)
				{
					ChannelServices.UnregisterChannel(this.serverChannel);
                    this.serverChannel = null;
				}
			}
		}

        /// <summary>Registers the <see cref="TaskManager"/> as a well-known singleton remoting service</summary>
        internal void Start_TaskManager()
		{
			try
			{
                // When disabled, the channel stays registered but no object is published on it.
                if (!TaskServerConfig.IsEnabledTasksManagerService)
                {
                    VxLogger.Instance.LogMessage("Task Server Engine :  Task  Manager is disabled by config, start omitted.\r\n");
                }
                else
                {
                    VxLogger.Instance.LogMessage("--- Registering  Remote Task Manager Service");
                    // In Singleton mode all remote calls share one TaskManager object, which
                    // remoting creates on the first call.
                    RemotingConfiguration.RegisterWellKnownServiceType(typeof(TaskManager), "TaskManager", WellKnownObjectMode.Singleton);
                }
			}
            catch (Exception ex)
			{
                VxLogger.Instance.LogError("Task Server Engine failed to start Task Manager", ex);
			}
		}

        internal TcpChannel RegisterChannel()
        {
            int port = TaskServerConfig.ServerPort;

            // Create the server channel.
            Hashtable ht = new Hashtable();
            // The channel's property bag sets only the listening port, e.g. 8065 when ServerPort
            // has no configured value.
            ht["port"] = port;

            BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
            provider.TypeFilterLevel = TypeFilterLevel.Full;
            BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();

            VxLogger.Instance.LogMessage("--- Creating TCP channel port: " + port.ToString());
            // The channel gets both a client and a server binary formatter sink, so it can listen
            // on the port and also make outgoing calls.
            TcpChannel clientserverChannel = new TcpChannel(ht, clientProvider, provider);

            VxLogger.Instance.LogMessage("--- Registering  channel");
            ChannelServices.RegisterChannel(clientserverChannel);

            return clientserverChannel;
      }



		internal void StopServer()
		{
            VxLogger.Instance.LogMessage("--- Stoping Server");
            
            // When Instance is null, the method logs and returns without reaching the channel code
            // below.
            if (TaskManager.Instance != null)
			{
                VxLogger.Instance.LogMessage("--- Sending Stop message to the TaskManager");
				TaskManager.Instance.StopTaskManager();
			}
			else
			{
                VxLogger.Instance.LogMessage("--- TaskManager not running, server stoped");
                return;
			}
     

            VxLogger.Instance.LogMessage("--- Unregistering Channel");

            if (this.serverChannel != null)
			{
				ChannelServices.UnregisterChannel(this.serverChannel);
                this.serverChannel = null;
			}
            VxLogger.Instance.LogMessage("--- Server Stoped");
		}

        // Loads all assemblies that can be handled into the '\TaskLibrary' directory
        internal static void LoadTasksAssembly()
        {
            // The folder sits next to the executing assembly: for an assembly in D:\App it is
            // D:\App\TaskLibrary.
            string dllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\TaskLibrary";
            // Adding the folder to the private probing path lets Load below find assemblies there
            // by their simple name.
            AppDomain.CurrentDomain.AppendPrivatePath(dllPath);
            DirectoryInfo dirInf = null;
            // A missing folder is created, so a first run finds it empty and loads nothing.
            if (Directory.Exists(dllPath))
                dirInf = new DirectoryInfo(dllPath);
            else
                dirInf = Directory.CreateDirectory(dllPath);
            
            foreach (FileInfo fi in dirInf.GetFiles())
            {
                string dllFile = fi.Name;
                // The suffix test uses the lower-cased name, so it does not depend on the case of
                // the extension.
                if (dllFile.ToLower().EndsWith("dll"))
                {
                    try
                    {
                        // Strips the extension to get the assembly name, e.g. Reports.dll becomes
                        // Reports, which Load then resolves through probing.
                        dllFile = dllFile.Replace(".dll", "");
                        VxLogger.Instance.LogMessage("Loading assembly " + dllFile);
                        Console.WriteLine("Loading assembly " + dllFile);
                        AppDomain.CurrentDomain.Load(dllFile);
                    }
                    catch (Exception ex)
                    {
                        // A file that fails to load is logged and skipped, and the loop goes on
                        // with the remaining files.
                        VxLogger.Instance.LogError("Warning! Error Loading assembly", ex);
                        Console.WriteLine("Error Loading assembly " + dllFile);
                    }
                }
            }
        }
    }
}
