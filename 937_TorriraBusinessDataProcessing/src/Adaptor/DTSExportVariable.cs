/*
 * Defines the export-variable types and the containers that hold them. The fixed "system
 * information" subclasses each copy their metadata from a matching SystemVariable object in their
 * constructor. DTSExportVariable holds a variable's naming, layout positions and shape counts.
 * DTSExportVariables is an ordered list of variables that can be filled with the standard system
 * set and searched by exact runtime type. DTSImportationDataMap links an interviewer field, by
 * column or by name, to source data, and flags names starting with '$' as system information.
 */
using System;
using System.Reflection;
using System.Linq;
using Evsano.API;
using Evsano.API.Enums;
using Evsano.Data;

namespace Torrira.Business.DataProcessing.Adaptor
{
	#region System Variables extended

	/// <summary>
	/// Subclass with no state of its own: its constructor fills the inherited fields from a freshly
	/// built SystemVariableDevice, and the sibling classes below follow the same pattern with their
	/// own SystemVariable type.
	/// </summary>
	[Serializable]
	public class DTSExportVariableDevice : DTSExportSystemInformationVariable
	{
		/// <summary>
		/// The base parameterless constructor runs before this body and sets fieldLength to 0, so
		/// the assignments here are what give the variable its real field length.
		/// </summary>
		public DTSExportVariableDevice()
		{
			SystemVariableDevice v = new SystemVariableDevice();

			// Every field copied here must stay in step with the members the base class
			// serializes, because no other code in this class sets them.
			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}

	[Serializable]
	public class DTSExportVariableDeviceOS : DTSExportSystemInformationVariable
	{
		public DTSExportVariableDeviceOS()
		{
			SystemVariableDeviceOS v = new SystemVariableDeviceOS();

			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}

	[Serializable]
	public class DTSExportVariableDeviceVersion : DTSExportSystemInformationVariable
	{
		public DTSExportVariableDeviceVersion()
		{
			SystemVariableDeviceVersion v = new SystemVariableDeviceVersion();

			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}

	[Serializable]
	public class DTSExportVariableDeviceBrowser : DTSExportSystemInformationVariable
	{
		public DTSExportVariableDeviceBrowser()
		{
			SystemVariableDeviceBrowser v = new SystemVariableDeviceBrowser();

			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}

	[Serializable]
	public class DTSExportVariableDeviceBrowserVersion : DTSExportSystemInformationVariable
	{
		public DTSExportVariableDeviceBrowserVersion()
		{
			SystemVariableDeviceBrowserVersion v = new SystemVariableDeviceBrowserVersion();

			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}

	[Serializable]
	public class DTSExportVariableGeoLocation : DTSExportSystemInformationVariable
	{
		public DTSExportVariableGeoLocation()
		{
			SystemVariableGeoLocation v = new SystemVariableGeoLocation();

			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}

	[Serializable]
	public class DTSExportVariableOfflineUser : DTSExportSystemInformationVariable
	{
		public DTSExportVariableOfflineUser()
		{
			SystemVariableOfflineUser v = new SystemVariableOfflineUser();

			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}

	[Serializable]
	public class DTSExportVariableAppointmentDate : DTSExportSystemInformationVariable
	{
		/// <summary>
		/// Only the source type differs from the other subclasses; the field copy is identical.
		/// </summary>
		public DTSExportVariableAppointmentDate()
		{
			SystemVariableAppointmentDate v = new SystemVariableAppointmentDate();

			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}

	[Serializable]
	public class DTSExportVariableSurveyLink : DTSExportSystemInformationVariable
	{
		public DTSExportVariableSurveyLink()
		{
			SystemVariableSurveyLink v = new SystemVariableSurveyLink();

			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}

	[Serializable]
	public class DTSExportVariableAccessExpiration : DTSExportSystemInformationVariable
	{
		public DTSExportVariableAccessExpiration()
		{
			SystemVariableAccessExpiration v = new SystemVariableAccessExpiration();

			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}
	/// <summary>
	/// Listed in both system-variable sets of DTSExportVariables, unlike most system subclasses,
	/// which appear only in the full set.
	/// </summary>
	[Serializable]
	public class DTSExportVariableManualDialing : DTSExportSystemInformationVariable
	{
		public DTSExportVariableManualDialing()
		{
			SystemVariableManualDialing v = new SystemVariableManualDialing();

			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}
	[Serializable]
	public class DTSExportVariableCallBackDate : DTSExportSystemInformationVariable
	{
		public DTSExportVariableCallBackDate()
		{
			SystemVariableCallBackDate v = new SystemVariableCallBackDate();

			name = v.Name;
			shortName = v.ShortName;
			displayName = v.DisplayName;
			fieldLength = v.FieldLength;
			isSqlBase = v.IsSqlBase;
			dollarName = v.DollarName;
		}
	}
	#endregion System Variables extended

	// XmlSerializer can only read or write a subclass through a DTSExportVariable-typed member if
	// that subclass is named here. A new subclass left off this list makes serialization fail at
	// run time with an InvalidOperationException.
	[Serializable]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportSystemInformationVariable))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableProjectName))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableRecordNo))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableTotalDuration))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableLanguage))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableLastCallDate))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableLastCallWeekDay))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableLastCallStartTime))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableCallDurationInSeconds))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableCallDurationInMinutes))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableLastQuestionFilled))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableCallCount))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableWaveNo))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableLastCallResult))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableRecordLineNumber))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariablePIN))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableEmail))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariablePhone))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableTimeZone))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableDevice))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableDeviceOS))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableDeviceVersion))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableDeviceBrowser))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableDeviceBrowserVersion))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableGeoLocation))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableOfflineUser))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableAppointmentDate))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableSurveyLink))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariablePanelistId))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableAccessExpiration))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableManualDialing))]
	[System.Xml.Serialization.XmlInclude(typeof(DTSExportVariableCallBackDate))]
	public class DTSExportVariable : Torrira.Common.Collections.BaseCollectionItem
	{
		// System marks a fixed system variable, and GetDisplayType then ignores VariableDataType.
		public VariableType VariableType { get; set; }
		public VariableDataType VariableDataType { get; set; }

		public bool IsSystemInfoVariable { get; set; }

		protected string name;
		protected string shortName;
		protected string displayName;
		// The 25 set here never survives construction: the parameterless constructor overwrites it
		// with 0, and the other constructor chains to that one, so every path ends with 0.
		protected int fieldLength = 25;

		protected int positionRank;
		protected int positionRecord;
		protected int positionColumn;

		protected bool isSqlBase;

		// Reset to 1 by the constructor, so a variable that is not looped counts as a single
		// iteration.
		public int MaxLoopSize { get; set; }
		public int MaxMention { get; set; }
		public int ChoicesCount { get; set; }
		public int NumericChoicesCount { get; set; }
		public bool IsDichotomizable { get; set; }
		public int BlockId { get; set; }
		public int OpenEndsLength { get; set; }

		// Hands the base class, through reflection, the non-public instance fields of the runtime
		// type. For a subclass instance, reflection includes the protected fields declared here
		// but not the private ones such as key, questionText, variableLabel or the auto-property
		// backing fields.
		protected override FieldInfo[] GetFields()
		{
			return GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
		}

		#region Presentational Properties

		// For a non-system variable, the enum value's name is used as the resource key, so a data
		// type such as Numeric is looked up as "Numeric". ResourceManager.GetString returns null
		// when no entry of that name exists.
		public string GetDisplayType
		{
			get
			{
				if (VariableType != VariableType.System)
					return global::Resources.Types.ResourceManager.GetString(VariableDataType.ToString());
				else
					return global::Resources.Types.System;
			}
		}

		#endregion

		// The other constructor here and the derived constructors shown all pass through this one,
		// so positions and field length start at 0 and MaxLoopSize starts at 1.
		public DTSExportVariable()
		{
			this.positionRank = 0;
			this.positionRecord = 0;
			this.positionColumn = 0;
			this.fieldLength = 0;
			this.MaxLoopSize = 1;
			MaxMention = 0;
			this.IsDichotomizable = false;
		}

		// Shallow copy that keeps the runtime subclass, so a copied DTSExportVariableEmail is
		// still that type. Fields are copied as they are, and reference-typed members end up
		// shared with the original.
		public DTSExportVariable Copy()
		{
			return (this.MemberwiseClone() as DTSExportVariable);
		}

		// Leaves shortName null and fieldLength 0, so callers set those afterwards, as
		// AddVariable(name, displayName, fieldLength) does.
		public DTSExportVariable(string _name, string _displayName)
			: this()
		{
			name = _name;
			displayName = _displayName;
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		private string key;
		public string Key
		{
			get {return key;}
			set { key = value; }
		}

		public string ShortName
		{
			get
			{
				return this.shortName;
			}

			set
			{
				this.shortName = value;
			}
		}

		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}

		public int PositionRank
		{
			get { return positionRank; }
			set { positionRank = value; }
		}

		public int PositionRecord
		{
			get { return positionRecord; }
			set { positionRecord = value; }
		}

		public int PositionColumn
		{
			get { return positionColumn; }
			set { positionColumn = value; }
		}

		public int FieldLength
		{
			get { return fieldLength; }
			set { fieldLength = value; }
		}

		public bool IsSqlBase
		{
			get { return isSqlBase; }
			set { isSqlBase = value; }
		}

		private string questionText;
		public string QuestionText
		{
			get
			{
				return questionText;
			}
			set
			{
				questionText = value;
			}
		}

		private string variableLabel;
		public string VariableLabel
		{
			get
			{
				return variableLabel;
			}
			set
			{
				variableLabel = value;
			}
		}
	}

	[Serializable]
	public class DTSExportVariables : Torrira.Common.Collections.CollectionBaseCustom
	{
		/// <summary>
		/// Only returned by NbSystemVariables; nothing in this class compares it with how many
		/// variables the two Add-all methods insert.
		/// </summary>
		public const int NB_SYSTEM_VARIABLES = 23;

		public DTSExportVariables()
			: base()
		{

		}

		/// <summary>
		/// Read-only; the cast throws InvalidCastException if the underlying list holds something
		/// other than a DTSExportVariable.
		/// </summary>
		public DTSExportVariable this[int _index]
		{
			get
			{
				return (DTSExportVariable)List[_index];
			}
		}

		public void Add(DTSExportVariable _variable)
		{
			this.AddVariable(_variable);
		}

		public DTSExportVariable AddVariable(DTSExportVariable _variable)
		{
			List.Add(_variable);
			return _variable;
		}

		/// <summary>
		/// FieldLength has to be set after construction, because the constructor resets it to 0.
		/// </summary>
		public DTSExportVariable AddVariable(string _name, string _displayName, int _fieldLength)
		{
			DTSExportVariable variable = new DTSExportVariable(_name, _displayName);
			variable.FieldLength = _fieldLength;
			return AddVariable(variable);
		}

		public void RemoveVariable(int _index)
		{
			List.RemoveAt(_index);
		}

		public void RemoveVariable(DTSExportVariable _variable)
		{
			List.Remove(_variable);
		}

		/// <summary>
		/// Appends the full system set in a fixed order, and that order becomes the variables'
		/// order in the list. Nothing checks for duplicates, so calling this twice, or after
		/// AddAllEditableSystemInformationVariables, adds the same types again; use HasVariable
		/// beforehand if that matters.
		/// </summary>
		public void AddAllSystemInformationVariables()
		{
			this.AddVariable(new DTSExportVariableRecordNo());
			this.AddVariable(new DTSExportVariableEmail());
			this.AddVariable(new DTSExportVariablePhone());
			this.AddVariable(new DTSExportVariableManualDialing());
			this.AddVariable(new DTSExportVariableTimeZone());
			this.AddVariable(new DTSExportVariablePIN());
			this.AddVariable(new DTSExportVariableProjectName());
			this.AddVariable(new DTSExportVariableLanguage());
			this.AddVariable(new DTSExportVariablePanelistId());
			this.AddVariable(new DTSExportVariableLastCallDate());
            this.AddVariable(new DTSExportVariableCallBackDate());
            this.AddVariable(new DTSExportVariableLastCallWeekDay());
			this.AddVariable(new DTSExportVariableLastCallStartTime());
			this.AddVariable(new DTSExportVariableCallDurationInSeconds());
			this.AddVariable(new DTSExportVariableCallDurationInMinutes());
			this.AddVariable(new DTSExportVariableLastQuestionFilled());
			this.AddVariable(new DTSExportVariableCallCount());
            this.AddVariable(new DTSExportVariableLastCallResult());
            this.AddVariable(new DTSExportVariableTotalDuration());
            this.AddVariable(new DTSExportVariableDevice());
            this.AddVariable(new DTSExportVariableDeviceOS());
            this.AddVariable(new DTSExportVariableDeviceVersion());
            this.AddVariable(new DTSExportVariableDeviceBrowser());
            this.AddVariable(new DTSExportVariableDeviceBrowserVersion());
            this.AddVariable(new DTSExportVariableGeoLocation());
            this.AddVariable(new DTSExportVariableOfflineUser());
			this.AddVariable(new DTSExportVariableAppointmentDate());
			this.AddVariable(new DTSExportVariableSurveyLink());
			this.AddVariable(new DTSExportVariableAccessExpiration());
		}

		/// <summary>
		/// Appends only the subset of system variables listed here, in its own order. It does not
		/// include PanelistId, ProjectName, the call statistics or the device and location
		/// variables.
		/// </summary>
		public void AddAllEditableSystemInformationVariables()
		{
			this.AddVariable(new DTSExportVariableRecordNo());
			this.AddVariable(new DTSExportVariableEmail());
			this.AddVariable(new DTSExportVariablePhone());
			this.AddVariable(new DTSExportVariableTimeZone());
			this.AddVariable(new DTSExportVariablePIN());
			this.AddVariable(new DTSExportVariableLanguage());
			this.AddVariable(new DTSExportVariableOfflineUser());
			this.AddVariable(new DTSExportVariableAppointmentDate());
			this.AddVariable(new DTSExportVariableAccessExpiration());
			this.AddVariable(new DTSExportVariableManualDialing());
			this.AddVariable(new DTSExportVariableCallBackDate());
		}

		public int NbSystemVariables { get { return NB_SYSTEM_VARIABLES; } }

		/// <summary>
		/// Iterates lazily by index and rereads Count at each step. Removing items during
		/// enumeration therefore skips entries instead of throwing.
		/// </summary>
		public System.Collections.Generic.IEnumerable<DTSExportVariable> AsEnumerable()
		{
			for (int i = 0; i < this.InnerList.Count; i++)
			{
				yield return this[i];
			}
		}

		/// <summary>
		/// Compares exact runtime types: asking for a base type such as
		/// DTSExportSystemInformationVariable will not match its subclasses.
		/// </summary>
		public bool HasVariable(Type variable)
		{
			return AsEnumerable().Any(v => v.GetType() == variable);
		}
	}

	/// <summary>
	/// Maps one interviewer field to a source location, given either as a column index or as a
	/// source field name depending on which constructor is used.
	/// </summary>
	[Serializable]
	public class DTSImportationDataMap : Torrira.Common.Collections.BaseCollectionItem
	{
		protected string interviewerFieldName;
		protected int sourceRecordNo;
		protected int sourceColumn;
		protected string sourceFieldName;
		protected int sourceLength;
		protected bool importAsCode;
		protected bool interviewSkipIfPresent;
		protected bool interviewSkipIfAbsent;
		protected bool isSystemInformation;

		public DTSImportationDataMap()
		{

		}

		public DTSImportationDataMap(string _interviewerFieldName, int _sourceColumnIndex)
		{
			this.InterviewerFieldName = _interviewerFieldName;
			this.SourceColumn = _sourceColumnIndex;
		}

		public DTSImportationDataMap(string _interviewerFieldName, string _sourceFieldName)
		{
			this.InterviewerFieldName = _interviewerFieldName;
			this.SourceFieldName = _sourceFieldName;
		}

		/// <summary>
		/// Same reflection hook as in DTSExportVariable, listing this type's non-public instance
		/// fields for the base class.
		/// </summary>
		protected override FieldInfo[] GetFields()
		{
			return GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
		}

		public string InterviewerFieldName
		{
			get
			{
				return this.interviewerFieldName;
			}
			set
			{
				// The flag is recomputed only for names that contain non-whitespace. "$Email" sets
				// it to true and "Q1" to false, while null or blank leaves the previous value
				// unchanged.
				this.interviewerFieldName = value;

				if (!String.IsNullOrWhiteSpace(this.interviewerFieldName))
				{
					// IndexOf returning 0 means the '$' is the first character; a '$' anywhere
					// else, as in "Q$1", does not count.
					this.isSystemInformation = this.interviewerFieldName.IndexOf('$') == 0;
				}
			}
		}

		public int SourceRecordNo
		{
			get
			{
				return this.sourceRecordNo;
			}
			set
			{
				this.sourceRecordNo = value;
			}
		}

		public int SourceColumn
		{
			get
			{
				return this.sourceColumn;
			}
			set
			{
				this.sourceColumn = value;
			}
		}

		public string SourceFieldName
		{
			get
			{
				return this.sourceFieldName;
			}
			set
			{
				this.sourceFieldName = value;
			}
		}

		public int SourceLength
		{
			get
			{
				return this.sourceLength;
			}
			set
			{
				this.sourceLength = value;
			}
		}

		public bool ImportAsCode
		{
			get
			{
				return this.importAsCode;
			}
			set
			{
				this.importAsCode = value;
			}
		}

		public bool InterviewSkipIfPresent
		{
			get
			{
				return this.interviewSkipIfPresent;
			}
			set
			{
				this.interviewSkipIfPresent = value;
			}
		}

		public bool InterviewSkipIfAbsent
		{
			get
			{
				return this.interviewSkipIfAbsent;
			}
			set
			{
				this.interviewSkipIfAbsent = value;
			}
		}

		/// <summary>
		/// Read-only; it can change only through the InterviewerFieldName setter.
		/// </summary>
		public bool IsSystemInformation
		{
			get
			{
				return this.isSystemInformation;
			}
		}

		/// <summary>
		/// A map whose name was never set has the flag at its default of false, so it counts as a
		/// question.
		/// </summary>
		public bool IsQuestion { get { return !this.isSystemInformation; } }
	}

	[Serializable]
	public class DTSImportationDataMapCollection : Torrira.Common.Collections.CollectionBaseCustom
	{
		public DTSImportationDataMapCollection()
			: base()
		{

		}

		public DTSImportationDataMap this[int _index]
		{
			get
			{
				return (DTSImportationDataMap)List[_index];
			}
		}

		public void Add(DTSImportationDataMap _dataMap)
		{
			List.Add(_dataMap);
		}
	}
}
