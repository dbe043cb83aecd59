/*
 * Identifies who started a task: the machine, the application name from configuration, the user
 * and the project. GetEncripted turns it into an encoded encrypted string, and the three-argument
 * constructor rebuilds it from that string. Both directions use BinaryFormatter and
 * CriptographyManager, and must use the same key and IV.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Torrira.Common.Logging;
using Torrira.Service;

namespace Torrira.Task.BaseLib
{
    [Serializable]
    public class TaskPassport : ITaskPassport
    {
        private string machineName;
        private string applicationName;
        private string userId;
        private string projectId;

        public TaskPassport()
        {
        }

        /// <summary>
        /// Reads the machine name and the AppName configuration value at construction time. A null
        /// or empty project id is replaced by a new random Guid string, so two such passports do
        /// not share a project.
        /// </summary>
        public TaskPassport(string _userId, string _projectId)
        {
            machineName = Environment.MachineName;

            applicationName = ((IConfiguration)ConfigService.Instance).GetString("AppName");
            userId = _userId;
            projectId = string.IsNullOrEmpty(_projectId) ? Guid.NewGuid().ToString() : _projectId;
        }

        public TaskPassport(string EncriptedTaskPassport, string _IV, string _Key)
        {
            try
            {
                CriptographyManager criptographyManager = new CriptographyManager(_Key, _IV);
                MemoryStream stream = new MemoryStream(criptographyManager.DecryptDataDES_FromHTMLSafe(EncriptedTaskPassport));
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new TaskSerializationBinder();
                // If the payload is a TaskInfo rather than a TaskPassport, the cast yields null
                // and the next line throws; after logging, every field stays null.
                TaskPassport taskPassport = formatter.Deserialize(stream) as TaskPassport;
                machineName = taskPassport.MachineId;
                applicationName = taskPassport.ApplicationId;
                userId = taskPassport.UserId;
                projectId = taskPassport.ProjectId;
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Failed to initialize TaskPassport from emcripted value.", ex);
            }
        }

        public string MachineId
        {
            get
            {
                return machineName;
            }
        }

        public string ApplicationId
        {
            get
            {
                return applicationName;
            }
        }

        public string UserId
        {
            get
            {
                return userId;
            }
        }

        public string ProjectId
        {
            get
            {
                return projectId;
            }
        }

        /// <summary>
        /// Takes the IV first but passes the key first to CriptographyManager. Errors are logged
        /// and return an empty string.
        /// </summary>
        public string GetEncripted(string _IV, string _Key)
        {
            string returnString = string.Empty;
            try
            {
                CriptographyManager criptographyManager = new CriptographyManager(_Key, _IV);
                MemoryStream stream = new MemoryStream();
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, this);
                returnString = criptographyManager.EncriptDataDES_HTMLSafe(stream);
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Failed to encript TaskPassport.", ex);
            }
            return returnString;
        }
    }
}
