/*
 * Registers the program as a Windows service that starts automatically and runs under the
 * NetworkService account. The constructor builds a service installer and a process installer, sets
 * their properties and adds both to Installers. The service name is read from a /servicename=value
 * argument given to the installing process, with a built-in default when none is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Torrira.EmailManagement.Server
{
    /// <summary>
    /// This class is invoked at the time when service is getting installed.
    /// At the time of installation uses need to execute the installutil.exe provided by Microsoft and 
    /// provide serverbinary path as the parameter.
    /// </summary>
    [RunInstaller(true)]
    public class EMInstaller : Installer
    {
        private IContainer components = null;
        private ServiceInstaller serviceInstaller1;
        private ServiceProcessInstaller serviceProcessInstaller1;
       

        public EMInstaller()
        {
            InitializeComponent();
        }

        #region InstallerMethods

        private void serviceInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {
           
        }  
        private void serviceProcessInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {
        }
        
        #endregion
        #region Helpers

        /// <summary>
        /// Takes the first argument beginning with /servicename and uses the text after its first
        /// '=', with quotes trimmed. For example, /servicename="Mail A" gives Mail A. Text after a
        /// second '=' is dropped.
        /// </summary>
        private void SetServicePropertiesFromCommandLine(ServiceInstaller serviceInstaller)
        {
            string servicename = "Torrira Email Server";
            string cmdl = Environment.GetCommandLineArgs().Where((string s) => s.StartsWith("/servicename")).FirstOrDefault();
            if (cmdl != null && cmdl.Contains('=') && cmdl.Split('=').Length >= 2)
            {
                string[] svn = cmdl.Split('=');
                servicename = svn[1].Trim('"');
            }
            // The same value is used as both the internal and the display name, so the installed
            // service is listed under the name that was passed in.
            serviceInstaller.ServiceName = servicename;
            serviceInstaller.DisplayName = servicename;
        }
        #endregion
        #region Component Designer generated code
       
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            //
            //serviceInstaller1
            //
            this.serviceInstaller1.Description = "This Torrira service is used for sending email invitations/notifications and handle bounce backs";
            this.SetServicePropertiesFromCommandLine(this.serviceInstaller1);
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            this.serviceInstaller1.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.serviceInstaller1_AfterInstall);
            //
            //serviceProcessInstaller1
            //
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.NetworkService;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            this.serviceProcessInstaller1.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.serviceProcessInstaller1_AfterInstall);
            //
            // EMInstaller
            //
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceInstaller1,
            this.serviceProcessInstaller1});

        }

       

        #endregion
    }
}
