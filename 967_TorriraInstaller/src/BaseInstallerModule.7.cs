/*
 * Removes and configures the web module's IIS hosting and prepares its multimedia storage. The IIS
 * methods open a ServerManager, work on the first site and save their edits with CommitChanges
 * before disposal. The multimedia methods read the media root from the global config key
 * A4S_SurveyMultimediaPhysicalPath and pass it to MultimediaHelper, with ContextHelper supplying
 * client ids from the database. The deletion helpers clear file attributes before deleting, and
 * they keep configuration files and a few named files so an update can overwrite the rest of the
 * install directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Security.AccessControl;
using System.ServiceProcess;
using System.Security.Principal;
using System.Web.Configuration;

using Torrira.Installer.Helpers;
using Torrira.Installer.EnvironmentConfig;
using Microsoft.Web.Administration;
namespace Torrira.Installer
{
    public partial class BaseInstallerModule : IInstallerModule
    {
        #region IInstallerService implementation
        /// <summary>
        /// Maps /media under the first application of the first IIS site to the configured physical
        /// path. Nothing is written when a virtual directory with that path already exists, so a
        /// later change to the configured path does not update an existing mapping.
        /// </summary>
        protected void CreateMediaVirtualFolders()
        {
            using (var serverManager = new ServerManager())
            {
                var application = serverManager.Sites[0].Applications[0];
                if (application != null)
                {
                    string mediaPathName = "/media";
                    // The lookup ignores case, so an existing /Media also blocks adding the entry.
                    VirtualDirectory virtualDirectory = application.VirtualDirectories.FirstOrDefault(vd => vd.Path.Equals(mediaPathName, StringComparison.OrdinalIgnoreCase));
                    if (virtualDirectory == null)
                    {
                        application.VirtualDirectories.Add(mediaPathName, TorriraEnvironmentConfig.GetGlobalConfig(moduleName, "A4S_SurveyMultimediaPhysicalPath", "").ConfigValue.Trim());
                        serverManager.CommitChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Removes the application /WebSiteName and the application pool named PoolName from the
        /// first IIS site. A missing application or pool is reported as an Error step, but the
        /// other removal still goes ahead.
        /// </summary>
        protected void DeleteWebSite()
        {
            using (var serverManager = new ServerManager())
            {
                var appPool = GetPoolByName(serverManager);

                //assumes we are always runing on default website
                var site = serverManager.Sites[0];  

                // The path match is ordinal and case-sensitive: for WebSiteName Survey the code
                // looks for /Survey, and an application registered as /survey would not be found.
                var application = site.Applications.FirstOrDefault(s => s.Path.Equals(GetIISPathName()));
                if (application != null)
                {
                    site.Applications.Remove(application);
                } else
                {
                    DoVerboseStep(this, string.Format("Could not remove application. Path '{0}' is not found. Type : '{1}'",
                        GetIISPathName(), "WebAPI"), InstallationProcessState.Error, InstallationHealthState.Error, true);
                }

                if (appPool != null)
                {
                    serverManager.ApplicationPools.Remove(appPool);
                } else
                {
                    DoVerboseStep(this, string.Format("Could not remove application pool. AppPool named '{0}' is not found. Type : '{1}'", 
                        PoolName, "WebAPI"), InstallationProcessState.Error, InstallationHealthState.Error, true);
                }

                // Commits whatever was found and removed; when neither existed, the server
                // configuration stays as it was.
                serverManager.CommitChanges();
            }
        }

        /// <summary>
        /// Deletes a directory tree depth-first: the files at this level, then each subdirectory by
        /// recursion, then the directory itself. Any exception ends work on the current level and
        /// is swallowed, so the method never reports failure and may leave part of the tree behind.
        /// </summary>
        protected void DeleteDirectory(string directoryPath)
        {
            try
            {
                File.SetAttributes(directoryPath, FileAttributes.Normal);

                var files = Directory.GetFiles(directoryPath);
                var directories = Directory.GetDirectories(directoryPath);
                foreach (var file in files)
                {
                    DeleteFile(file);
                }
                foreach (var directory in directories)
                {
                    DeleteDirectory(directory);
                }
                // Directory.Delete without the recursive flag needs an empty directory. If a file
                // or child directory could not be removed, this call throws, and the catch leaves
                // the directory in place.
                Directory.Delete(directoryPath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets attributes to Normal first because File.Delete refuses read-only files;
        /// exceptions from either call reach the caller.
        /// </summary>
        protected void DeleteFile(string file)
        {
            File.SetAttributes(file, FileAttributes.Normal);
            File.Delete(file);
        }

        /// <summary>
        /// Returns the first pool whose name equals PoolName exactly (ordinal, case-sensitive), or
        /// null when none matches.
        /// </summary>
        private ApplicationPool GetPoolByName(ServerManager iisManager)
        {
            return
                iisManager.ApplicationPools.FirstOrDefault(
                    pool => pool.Name.Equals(PoolName));
        }

        private String GetIISPathName()
        {
            return (string.Format("/{0}", WebSiteName));
        }

        #endregion

        /// <summary>
        /// Creates the media root with its Thumbcache and Default subfolders, then copies the
        /// shared default images into Default. With ApplicationDirectory C:\App the template path
        /// is C:\App\ClientDatabase\MultimediaTemplate\, which MultimediaHelper rewrites to the
        /// MultimediaDefault folder for this copy.
        /// </summary>
        public bool CopyDefaultMultimediaDirectoryAndFiles()
        {
            string multimediaDefaultDir = string.Format(@"{0}\ClientDatabase\MultimediaTemplate\", ApplicationDirectory);
            string originPath = TorriraEnvironmentConfig.GetGlobalConfig(moduleName, "A4S_SurveyMultimediaPhysicalPath", "").ConfigValue.Trim();

            var multimediaHelper = new MultimediaHelper(multimediaDefaultDir, originPath, this);
            this.DoVerboseStep(this, "Copying Multimedia Default folder images", InstallationProcessState.Processing, InstallationHealthState.Good,true);
            multimediaHelper.CreateMultimediaDirectories();

            var importDefaultFolderResult = multimediaHelper.ImportDefaultFolder(); 


            // Only the import result is returned; an exception from creating the directories
            // propagates instead.
            return importDefaultFolderResult;            
        }

        /// <summary>
        /// Copies the template folder into a folder for each client id read from the Evsano
        /// database, using user id 0. Returns false when the template folder is missing or any
        /// client copy fails; an empty client list gives true.
        /// </summary>
        public bool UpdateMultimediaDirectoryAndFiles()
        {
            string multimediaDefaultDir = string.Format(@"{0}\ClientDatabase\MultimediaTemplate\", ApplicationDirectory);
            string originPath = TorriraEnvironmentConfig.GetGlobalConfig(moduleName, "A4S_SurveyMultimediaPhysicalPath", "").ConfigValue.Trim();
            
            var multimediaHelper = new MultimediaHelper(multimediaDefaultDir, originPath, this);
            var ctx = new ContextHelper();
            return multimediaHelper.UpdateMediaFiles(ctx.GetClientIdList(), 0);
        }

        /// <summary>
        /// Checks that media exist for the first client id. With root X:\media and client 7, both
        /// X:\media and X:\media\7 must exist and the latter must hold at least one top-level file;
        /// subfolders alone do not count.
        /// </summary>
        public bool VerifyMultimediaFiles()
        {
            string originPath = TorriraEnvironmentConfig.GetGlobalConfig(moduleName, "A4S_SurveyMultimediaPhysicalPath", "").ConfigValue.Trim();
            var ctx = new ContextHelper();
            // HasClient runs the client query and caches its result, then GetClientId queries
            // again for the id itself.
            var clientId  = ctx.HasClient ? ctx.GetClientId() : 0;
            
            if (clientId > 0)
            {
                var clientPath = Path.Combine(originPath, clientId.ToString());
                return Directory.Exists(originPath) && Directory.Exists(clientPath) && Directory.GetFiles(clientPath).Any();
            }
       
            // With no client in the database there is nothing to verify, so the check passes.
            return true;
            
        }

        #region File and Directories Management

        /// <summary>
        /// Deletes all files but the ones end by (*.config and evsano.saas.dll)
        /// </summary>
        public void DeleteAllFilesButConfigAndLogs()
        {
            DoVerboseStep(this, "DeleteAllFilesButConfigAndLogs of " + ApplicationDirectory, InstallationProcessState.Processing, InstallationHealthState.Good,true);
            // Walks the whole tree and deletes every file except those ending in .config,
            // evsano.saas.dll, .log or stackify.json, compared in lower case. Directories are left
            // in place even when emptied.
            if (Directory.Exists(ApplicationDirectory))
            {
                // since we work with reference to a custom .net assembly 'evsano.saas.dll',
                // even if we keep the exact same website installation package, the app will recycle each time the user logs-in and log-out
                // this because of the file change/creation DateTime of the assembly

                var files = Directory.GetFiles(ApplicationDirectory, "*.*", SearchOption.AllDirectories).Where(file => !file.ToLower().EndsWith(".config") && !file.ToLower().EndsWith("evsano.saas.dll") && !file.ToLower().EndsWith(".log") && !file.ToLower().EndsWith("stackify.json"));
                foreach (var file in files)
                {
                    // A file that cannot be deleted is skipped without notice, and the loop
                    // continues.
                    try
                    {
                        DeleteFile(file);
                    }
                    catch
                    {
                    }
                }
            }
            DoVerboseStep(this, "DeleteAllFilesButConfigAndLogs of " + ApplicationDirectory + " Done!", InstallationProcessState.Processing, InstallationHealthState.Good, true);
        }

        /// <summary>
        /// Deletes all files but the ones end by (*.config and evsano.saas.dll)
        /// </summary>
        public void DeleteAllFilesButConfigAndCustomFiles()
        {
            DoVerboseStep(this, "DeleteAllFilesButConfigAndCustomFiles of " + ApplicationDirectory, InstallationProcessState.Processing, InstallationHealthState.Good, true);
            #region preserve A4Survey directory
            // All the work is done by the recursive DeleteFileA4SurveyFiles, starting at the
            // install directory.
            DeleteFileA4SurveyFiles(ApplicationDirectory);
            #endregion
            DoVerboseStep(this, "DeleteAllFilesButConfigAndCustomFiles of " + ApplicationDirectory + " Done!", InstallationProcessState.Processing, InstallationHealthState.Good, true);
        }

        /// <summary>
        /// Deletes all A4Survey files but the ones end by (*.config and evsano.saas.dll)
        /// </summary>
        public void DeleteFileA4SurveyFiles(string _folder)
        {
            if (!Directory.Exists(_folder))
                return;

            // A subfolder whose path ends with app_data, in any case, is skipped along with its
            // whole subtree; other subfolders are cleaned before the files at this level.
            var folders = Directory.GetDirectories(_folder).Where(folder => !folder.EndsWith("app_data", StringComparison.InvariantCultureIgnoreCase));
            foreach (var folder in folders)
                DeleteFileA4SurveyFiles(folder);

            // since we work with reference to a custom .net assembly 'evsano.saas.dll',
            // even if we keep the exact same website installation package, the app will recycle each time the user logs-in and log-out
            // this because of the file change/creation DateTime of the assembly
            // SECOND : since we work with security certificates, we must prevent them from overriding
            var files = Directory.GetFiles(_folder).Where(file => !file.EndsWith(".config", StringComparison.InvariantCultureIgnoreCase) &&
                                                                  !file.EndsWith("evsano.saas.dll", StringComparison.InvariantCultureIgnoreCase) &&
                                                                  !file.EndsWith(".cer", StringComparison.InvariantCultureIgnoreCase) && 
                                                                  !file.ToLower().EndsWith("stackify.json"));

            // Unlike DeleteAllFilesButConfigAndLogs, this filter deletes .log files and keeps .cer
            // files. A failure on one file is swallowed, and the remaining files are still tried.
            foreach (var file in files)
            {
                try
                {
                    DeleteFile(file);
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}
