/*
 * Installs the program as a Windows service that runs under the LocalSystem account and starts
 * automatically. The constructor builds two installers: a process installer for the account and a
 * service installer for the name and start mode. Both are added to Installers, which the
 * installation tool runs. The service name and display name both come from a "/servicename="
 * argument on the installer's command line, with a fixed name as the fallback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Linq;

namespace Torrira.Task.ServerSrv
{
    /// <summary>
    /// Torrira Task Server installer
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        /// <summary>
        /// Designer variable
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectInstaller()
            : base()
        {
            // Builds and registers both child installers, so they are ready when the installation
            // tool runs this installer.
            InitializeComponent();
        }

        /// <summary>
        /// Cleanup any resorces
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Scans the process's own command-line arguments, not a parameter, for one that starts
        /// with "/servicename" (case-sensitive). Only the text between the first and second '=' is
        /// used, with surrounding double quotes trimmed: /servicename="Task Two" gives Task Two,
        /// and /servicename=a=b gives a.
        /// </summary>
        private void SetServicePropertiesFromCommandLine(ServiceInstaller serviceInstaller)
        { 
            string serviceName = "Torrira A4S Task Server"; // choose default name

            //if neccesary, override it
            string arg = Environment.GetCommandLineArgs().Where(s => s.StartsWith("/servicename")).FirstOrDefault();
            if (arg != null && arg.Contains('=') && arg.Split('=').Length >= 2)
                serviceName = arg.Split('=')[1].Trim('\"');

            // The same value is used for the internal name and the display name, so both change
            // together.
            serviceInstaller.ServiceName = serviceName;
            serviceInstaller.DisplayName = serviceName;
        }

        /// <summary>
        /// Initialize ServiceProcessInstaller and ServiceInstaller
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new ServiceProcessInstaller();
            this.serviceInstaller1 = new ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            SetServicePropertiesFromCommandLine(serviceInstaller1);
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            this.serviceInstaller1.AfterInstall += new InstallEventHandler(serviceInstaller1_AfterInstall);
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});

        }

        /// <summary>
        /// Initialize Installer with service service process and service
        /// </summary>
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;

        /// <summary>
        /// Registered after install but has an empty body, so nothing extra runs once installation
        /// finishes.
        /// </summary>
        private void serviceInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {
        }
    }
}
