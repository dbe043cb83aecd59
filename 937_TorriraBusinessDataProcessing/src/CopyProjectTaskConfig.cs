/*
 * Holds the settings for a project copy task as a serializable set of plain fields with matching
 * get/set properties. The full constructor copies all thirteen values as given, and the
 * parameterless one sets defaults. No property validates or changes what it stores.
 */
using System;

namespace Torrira.Business.DataProcessing
{
	#region class CopyProjectTaskConfig
	/// <summary>
	/// Marked serializable so the whole settings object, including its private fields, can be
	/// serialized as one unit.
	/// </summary>
	[Serializable]
	public class CopyProjectTaskConfig
	{
		private int parentId;
        /// <summary>
        /// Starts as an empty string rather than null; both constructors overwrite it afterwards.
        /// </summary>
        private string projectName = string.Empty;
        private string description;
		private int state;
		private int questionnaireId;
		private int originProjectId;
		private bool copyData;
		private int userId;
		private string sessionId;
		private string userName;
		private string userPassword;
		private int clientId;
		private string language;

        /// <summary>
        /// Stores every argument unchanged, with no null or range checks, so a null string argument
        /// stays null in the matching property.
        /// </summary>
        public CopyProjectTaskConfig(int _parentId, string _projectName, string _description, int _state, int _questionnaireId, int _originProjectId,
										bool _copyData, int _userId, string _sessionId, string _userName, string _userPassword, int _clientId, string _language)
		{
			parentId=_parentId;
            projectName = _projectName;
            description = _description;
			state=_state;
			questionnaireId=_questionnaireId;
			originProjectId=_originProjectId;
			copyData=_copyData;
			userId=_userId;
			sessionId=_sessionId;
			userName = _userName;
			userPassword=_userPassword;
			clientId=_clientId;
			language=_language;
		}

		/// <summary>
		/// Numbers start at zero, the flag at false and most strings at empty, while Language
		/// starts as "EN"; userName and userPassword are not set here and so stay null.
		/// </summary>
		public CopyProjectTaskConfig()
		{
			parentId=0;
            projectName = string.Empty;
            description = string.Empty;
			state=0;
			questionnaireId=0;
			originProjectId=0;
			copyData=false;
			userId=0;
			sessionId=string.Empty;
			clientId=0;
			language="EN";
		}

		public int ParentId
		{
			get{return parentId;}
			set{parentId=value;}
		}
        public string ProjectName
		{
            get { return projectName; }
            set { projectName = value; }
		}
        public string Description
		{
            get { return description; }
            set { description = value; }
		}
		public int State
		{
			get{return state;}
			set{state=value;}
		}
		public int QuestionnaireId
		{
			get{return questionnaireId;}
			set{questionnaireId=value;}
		}
		public int OriginProjectId
		{
			get{return originProjectId;}
			set{originProjectId=value;}
		}
		public bool CopyData
		{
			get{return copyData;}
			set{copyData=value;}
		}
		public int UserId
		{
			get{return userId;}
			set{userId=value;}
		}
		public string SessionId
		{
			get{return sessionId;}
			set{sessionId=value;}
		}
		public string UserName
		{
			get{return userName;}
			set{userName=value;}
		}
		public string UserPassword
		{
			get{return userPassword;}
			set{userPassword=value;}
		}
		public int ClientId
		{
			get{return clientId;}
			set{clientId=value;}
		}
		
		public string Language
		{
			get{return language;}
			set{language=value;}
		}
	}
	#endregion
}
