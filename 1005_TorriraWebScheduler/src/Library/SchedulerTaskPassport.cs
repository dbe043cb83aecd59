/*
 * Carries a user's identity, session data and rights for a scheduled task and converts it to and
 * from an encrypted string. The public constructor stores the given values, adds the machine name
 * and the configured application name, and logs every field at debug level with the password
 * masked. GetEncripted serializes the instance with DataContractSerializer and encrypts the bytes
 * with CriptographyManager using the given key and IV. The private three-argument constructor
 * decrypts and deserializes such a string and copies the fields of the result. Both catch every
 * exception and only log it, so a failure yields an empty string or a passport with default
 * fields.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.IO;
using Torrira.Common.Logging;
using Torrira.Task.BaseLib;
using Torrira.Service;

namespace Torrira.WebScheduler.Library
{
    /// <summary>
    /// Because the class has no DataContract attribute, the Serializable attribute makes
    /// DataContractSerializer, used below, serialize all fields, including the private ones.
    /// </summary>
    [Serializable]
    public class SchedulerTaskPassport
    {
        private string _machineName;
        private string _applicationName;

        private string _userId;
        private string _userName;

        private string _context;
        private string _sessionId;

        /// <summary>
        /// Holds the language code with "00" appended, so "en" is stored and returned by Language
        /// as "en00".
        /// </summary>
        private string _languageId;
        private int _timeZoneTorriraId;

        private string _projectId;

        /// <summary>
        /// Included in the serialized and encrypted payload; the debug log prints *** in its place.
        /// </summary>
        private string _password;
        private bool _isAdministrator;
        private bool _isSystemAdministrator;

        /// <summary>
        /// Passed in by the caller, not generated here.
        /// </summary>
        private Guid _passportGuid;
        private DateTime _passportCreation;

        private SchedulerTaskPassport()
        {

        }


        public SchedulerTaskPassport(
                                        string _userId,
                                        string _userName,
                                        string _context,
                                        string _sessionId,
                                        string _language,
                                        int _timeZoneTorriraId,
                                        string _projectId,
                                        string _password,
                                        bool _isAdministrator,
                                        bool _isSystemAdministrator,
                                        Guid _passportGuid,
                                        DateTime _passportCreation
                                    )
        {

            this._machineName = Environment.MachineName;
            // Reads the AppName setting from the ConfigService singleton viewed as IConfiguration.
            this._applicationName = ((IConfiguration)ConfigService.Instance).GetString("AppName");

            this._userId = _userId;
            this._userName = _userName;

            this._context = _context;
            this._sessionId = _sessionId;

            // A null language gives just "00", because string concatenation treats null as empty.
            this._languageId = _language + "00";
            this._timeZoneTorriraId = _timeZoneTorriraId;

            // A null or empty project id is replaced by a new random Guid string, so two such
            // passports get different ids.
            this._projectId = string.IsNullOrEmpty(_projectId) ? Guid.NewGuid().ToString() : _projectId;

            this._password = _password;
            this._isAdministrator = _isAdministrator;
            this._isSystemAdministrator = _isSystemAdministrator;

            this._passportGuid = _passportGuid;
            this._passportCreation = _passportCreation;

            VxLogger.Instance.LogDebug("---------------------------------------");
            VxLogger.Instance.LogDebug("-- SchedulerTaskPassport Creation() ---");
            VxLogger.Instance.LogDebug("---------------------------------------");

            VxLogger.Instance.LogDebug("this._machineName = " + this._machineName);
            VxLogger.Instance.LogDebug("this._applicationName = " + this._applicationName);

            VxLogger.Instance.LogDebug("this._userId = " + this._userId);
            VxLogger.Instance.LogDebug("this._userName = " + this._userName);

            VxLogger.Instance.LogDebug("this._context =  " + this._context);
            VxLogger.Instance.LogDebug("this._sessionId = " + this._sessionId);

            VxLogger.Instance.LogDebug("this._languageId = " + this._languageId);
            VxLogger.Instance.LogDebug("this._timeZoneTorriraId =  " + this._timeZoneTorriraId.ToString());

            VxLogger.Instance.LogDebug("this._projectId = " + this._projectId);

            VxLogger.Instance.LogDebug("this._password = ***");
            VxLogger.Instance.LogDebug("this._isAdministrator = " + this._isAdministrator.ToString());
            VxLogger.Instance.LogDebug("this._isSystemAdministrator = " + this._isSystemAdministrator.ToString());

            VxLogger.Instance.LogDebug("this._passportGuid = " + this._passportGuid.ToString());
            VxLogger.Instance.LogDebug("this._passportCreation = " + this._passportCreation.ToString());

            VxLogger.Instance.LogDebug("-- ENDOF SchedulerTaskPassport --------");

        }


        #region --- PUBLIC PROPERTIES ---

        /// <summary>
        /// Returns the stored machine name, which is not necessarily the current machine's.
        /// </summary>
        public string MachineId
        {
            get { return this._machineName; }
        }

        public string ApplicationId
        {
            get { return this._applicationName; }
        }

        public string UserId
        {
            get { return this._userId; }
        }

        public string UserName
        {
            get { return this._userName; }
        }

        public string Context
        {
            get { return this._context; }
        }

        public string SessionId
        {
            get { return this._sessionId; }
        }

        public string Language
        {
            get { return this._languageId; }
        }

        public int TimeZoneTorriraId
        {
            get { return this._timeZoneTorriraId; }
        }

        public string ProjectId
        {
            get { return this._projectId; }
        }

        public string Password
        {
            get { return this._password; }
        }

        public bool IsAdministrator
        {
            get { return this._isAdministrator; }
        }

        public bool IsSystemAdministrator
        {
            get { return this._isSystemAdministrator; }
        }

        public Guid PassportGuid
        {
            get { return this._passportGuid; }
        }

        public DateTime PassportCreation
        {
            get { return this._passportCreation; }
        }

        #endregion


        #region --- PRIVATE CONSTRUCTORS ---

        /// <summary>
        /// Rebuilds a passport from a string produced by GetEncripted with the same key and IV; on
        /// any failure the fields stay at their defaults.
        /// </summary>
        private SchedulerTaskPassport(
                                            string _encriptedTaskPassport,
                                            string _iv,
                                            string _key
                                        )
        {

            try
            {
                CriptographyManager cm = new CriptographyManager(_key, _iv);
                // The decrypted bytes are wrapped in a stream because
                // DataContractSerializer.ReadObject reads from a Stream.
                MemoryStream memStream = new MemoryStream(cm.DecryptDataDES_FromHTMLSafe(_encriptedTaskPassport));

                DataContractSerializer serializer = new DataContractSerializer(typeof(SchedulerTaskPassport));
                // The as cast yields null if the payload holds another type, and then nothing is
                // copied.
                SchedulerTaskPassport sp = serializer.ReadObject((Stream)memStream) as SchedulerTaskPassport;

                if (sp != null)
                {
                    this._machineName = sp.MachineId;
                    this._applicationName = sp.ApplicationId;

                    this._userId = sp.UserId;
                    this._userName = sp.UserName;

                    this._context = sp.Context;
                    this._sessionId = sp.SessionId;

                    this._languageId = sp.Language;
                    this._timeZoneTorriraId = sp.TimeZoneTorriraId;

                    this._projectId = sp.ProjectId;

                    // The private fields of the deserialized object are readable here because
                    // access is checked per class, not per instance.
                    this._password = sp._password;
                    this._isAdministrator = sp._isAdministrator;
                    this._isSystemAdministrator = sp._isSystemAdministrator;
                }
            }
            catch (Exception _exp)
            {
                // Any decryption or deserialization error lands here and is only logged, so the
                // caller still gets an instance.
                VxLogger.Instance.LogError("Failed to initialize TaskPassport from emcripted value.", _exp);
            }

        }

        #endregion


        #region --- PUBLIC METHODS ---

        /// <summary>
        /// Serializes this instance and encrypts it with the given key and IV; the same pair must
        /// be passed to the decrypting constructor to read it back.
        /// </summary>
        public string GetEncripted(string _iv, string _key)
        {
            // Stays empty if anything below throws, so callers must treat an empty string as
            // failure.
            string _result = string.Empty;

            try
            {
                CriptographyManager cm = new CriptographyManager(_key, _iv);
                MemoryStream memStream = new MemoryStream();
                DataContractSerializer serializer = new DataContractSerializer(typeof(SchedulerTaskPassport));

                // Writes all fields, including the password and passport guid, to the stream
                // before encryption.
                serializer.WriteObject(memStream, this);
                _result = cm.EncriptDataDES_HTMLSafe(memStream);

            }
            catch (Exception _exp)
            {
                VxLogger.Instance.LogError("Failed to encript TaskPassport.", _exp);
            }

            return _result;
        }

        #endregion

    }

}
