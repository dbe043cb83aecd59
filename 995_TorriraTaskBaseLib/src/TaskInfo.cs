/*
 * Carries a task's identity, progress, owner and timestamps between the task server and its
 * clients. As a MarshalByRefObject it reaches remoting callers as a proxy whose lifetime the lease
 * override limits. Being Serializable lets GetEncripted turn it, via BinaryFormatter and
 * CriptographyManager, into an encoded encrypted string. The string-taking constructor reverses
 * that, accepting either a serialized TaskInfo or a TaskPassport, with TaskSerializationBinder
 * limiting which types the formatter may create. The other constructors fill fields from raw
 * values or from an ITask plus a passport.
 */
using System;
using System.IO;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Torrira.Common.Logging;

namespace Torrira.Task.BaseLib
{
    [Serializable]
    public class TaskInfo : MarshalByRefObject, ITaskInfo, ITaskPassport
    {
        protected Guid taskID;
        protected Guid taskLogId;

        protected string taskName;
        protected int progress;
        protected string userId;
        protected string projectId;
        protected DateTime createdOn;

        protected string taskConfigXml;
 
        protected string machineId = string.Empty;
        protected string applicationId = string.Empty;

        /// <summary>
        /// A _taskID that is not a valid Guid string throws at the first assignment. After the
        /// error is logged every field keeps its default, so Id is Guid.Empty and Name is null.
        /// </summary>
        public TaskInfo(string _taskID, string _taskName, int _progress, string _userId, string _projectId, DateTime _createdOn)
        {
            try
            {
                taskID = new Guid(_taskID);
                ReferenceTaskId = new Guid(_taskID);
                taskName = _taskName;
                progress = _progress;
                userId = _userId;
                projectId = _projectId;
                createdOn = _createdOn;
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Failed to initialize TaskInfo.", ex);
            }
        }

        public TaskInfo(Guid _taskID, string _taskName, string _projectId, string _applicationId, string _mashineId, int _progress, string _userId, DateTime _createdOn)
        {
            taskID = _taskID;
            ReferenceTaskId = _taskID;
            taskName = _taskName;
            progress = _progress;
            userId = _userId;
            projectId = _projectId;
            createdOn = _createdOn;

            applicationId = _applicationId;
            machineId = _mashineId;
        }

        /// <summary>
        /// Same as the previous constructor, but also keeps the configuration XML later returned by
        /// TaskConfigXml.
        /// </summary>
        public TaskInfo(Guid _taskID, string _taskName, string _projectId, string _applicationId, string _mashineId, int _progress, string _userId, DateTime _createdOn, string taskConfigXml)
        {
            taskID = _taskID;
            ReferenceTaskId = _taskID;
            taskName = _taskName;
            progress = _progress;
            userId = _userId;
            projectId = _projectId;
            createdOn = _createdOn;

            applicationId = _applicationId;
            machineId = _mashineId;

            this.taskConfigXml = taskConfigXml;
        }

        /// <summary>
        /// Builds a result record rather than a live task. Name stays null, Progress stays 0,
        /// TaskStatus is set to 1 and the result text goes into TaskResultMessage.
        /// </summary>
        public TaskInfo(Guid _taskID, string _projectId, string _applicationId, string _mashineId,
            string _userId, DateTime _createdOn, string _taskResult, Guid _taskLogId)
        {
            taskID = _taskID;
            ReferenceTaskId = _taskID;
            userId = _userId;
            projectId = _projectId;
            createdOn = _createdOn;

            applicationId = _applicationId;
            machineId = _mashineId;
            TaskStatus = 1;
            TaskResultMessage = _taskResult;

            taskLogId = _taskLogId;
        }

        public TaskInfo()
        {

        }

        /// <summary>
        /// Decrypts with the given key and IV, then deserializes. A TaskInfo payload supplies the
        /// task fields but not the machine, application, configuration or log id. A TaskPassport
        /// payload supplies only the owner fields. The two types are unrelated, so at most one
        /// branch runs. A wrong key, a disallowed type or any other failure is logged and leaves
        /// the fields at their defaults.
        /// </summary>
        public TaskInfo(string EncriptedObject, string _IV, string _Key)
        {
            try
            {
                CriptographyManager criptographyManager = new CriptographyManager(_Key, _IV);
                MemoryStream stream = new MemoryStream(criptographyManager.DecryptDataDES_FromHTMLSafe(EncriptedObject));
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new TaskSerializationBinder();
                object deObj = formatter.Deserialize(stream);
                if (deObj is TaskInfo)
                {
                    TaskInfo taskInfo = deObj as TaskInfo;
                    taskID = taskInfo.Id;
                    ReferenceTaskId = taskInfo.ReferenceTaskId;
                    taskName = taskInfo.Name;
                    progress = taskInfo.Progress;
                    userId = taskInfo.UserId;
                    projectId = taskInfo.ProjectId;
                    createdOn = taskInfo.CreatedOn;
                }
                if (deObj is TaskPassport)
                {
                    TaskPassport taskPassport = deObj as TaskPassport;
                    userId = taskPassport.UserId;
                    projectId = taskPassport.ProjectId;
                    machineId = taskPassport.MachineId;
                    applicationId = taskPassport.ApplicationId;
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Failed to initialize TaskInfo from encripted object.", ex);
            }
        }

        /// <summary>
        /// Only the passport's user and project are copied; MachineId and ApplicationId stay empty
        /// strings.
        /// </summary>
        public TaskInfo(ITask _task, ITaskPassport _passport, DateTime _createdOn)
        {
            try
            {
                taskID = _task.Id;
                ReferenceTaskId = _task.ReferenceTaskId;
                taskName = _task.Name;
                progress = _task.Progress;
                userId = _passport.UserId;
                projectId = _passport.ProjectId;
                createdOn = _createdOn;
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Failed to initialize TaskInfo.", ex);
            }
        }

        public Guid Id
        {
            get { return taskID; }
            set { taskID = value; }
        }
        public Guid ReferenceTaskId { get; set; }
        public bool IsWebApi { get; set; }
        public string ConfigXML { get; set; }
        public string ProjectName { get; set; }
        public string Name
        {
            get { return taskName; }
        }

        public int Progress
        {
            get { return progress; }
        }
        public int TaskStatus { get; set; }
        public string UserId
        {
            get { return userId; }
        }

        public string ProjectId
        {
            get { return projectId; }
        }

        public string ApplicationId
        {
            get { return applicationId; }
        }

        public string MachineId
        {
            get { return machineId; }
        }

        public DateTime CreatedOn
        {
            get { return createdOn; }
        }
        public string TaskConfigXml
        {
            get
            {
                return taskConfigXml;
            }
        }

        public Guid TaskLogId
        {
            get
            {
                return taskLogId;
            }
        }

        /// <summary>
        /// Formats the id in parentheses, then the name, three spaces and the progress in brackets;
        /// a task named Export at 50 ends in ") Export   [50]".
        /// </summary>
        public override string ToString()
        {
            return "(" + taskID.ToString() + ") " + taskName + "   [" + progress.ToString() + "]";
        }

        public string TaskResultMessage { get; set; }

        /// <summary>
        /// Lease times can only be changed while the lease is still Initial, hence the check. The
        /// remote object lives 3 minutes at first, each call extends its remaining time to at least
        /// 3 seconds, and a sponsor asked for renewal has 3 seconds to answer.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.FromMinutes(3);
                lease.SponsorshipTimeout = TimeSpan.FromSeconds(3);
                lease.RenewOnCallTime = TimeSpan.FromSeconds(3);
            }
            return lease;
        }

        /// <summary>
        /// Two TaskInfo objects are equal when their Id values match, whatever the other fields
        /// hold. Any other object falls back to the base comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            TaskInfo ti = obj as TaskInfo;
            if (ti != null)
                return Id.Equals(ti.Id);
            return base.Equals(obj);
        }

        /// <summary>
        /// Serializes every field of this instance, including auto-property backing fields, and
        /// encrypts the result into the encoded string that the string-taking constructor reads.
        /// The IV comes first here, while CriptographyManager takes the key first. Failures are
        /// logged and produce an empty string.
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
                VxLogger.Instance.LogError("Failed to encript TaskInfo.", ex);
            }
            return returnString;
        }
    }

    /// <summary>
    /// Limits BinaryFormatter to Guid and to types assignable to TaskInfo or TaskPassport; Guid is
    /// listed because the serialized task fields include Guid values. A type that cannot be
    /// resolved, or any other type, throws SerializationException, which the calling constructors
    /// catch and log.
    /// </summary>
    internal sealed class TaskSerializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Joins the type name and assembly name into an assembly-qualified name, so the type
            // is looked up in the assembly the stream names.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null && (type == typeof(Guid) || typeof(TaskInfo).IsAssignableFrom(type) || typeof(TaskPassport).IsAssignableFrom(type)))
                return type;
            throw new SerializationException("Type not allowed: " + typeName);
        }
    }
}
