using System;
using Torrira.Common.Collections;

namespace DirectoryServer.ProjectManagement
{
	#region LineGroupAdvanced
	/// <summary>
	/// Settings object for the Advanced line group; Values reads and writes through GetLineGroup
	/// and SetLineGroup with LineType.Advanced.
	/// </summary>
	[Serializable()]
	public class LineGroupAdvanced : LineGroup
	{
		/// <summary>
		/// Creates a new object and sets its members by referencing the values in a given <see cref="SortedListEx"/>.
		/// </summary>
		/// <param name="_settings">The given <see cref="SortedListEx"/> to reference its members from.</param>
		public LineGroupAdvanced (SortedListEx _settings)
			: base(_settings)
		{
		}

		/// <summary>
		/// Creates a new default empty object.
		/// </summary>
		public LineGroupAdvanced ()
			: base()
		{
		}

		#region ValuesProperty

		/// <summary>
		/// Gets or sets the stored settings.
		/// </summary>
		public SortedListEx Values
		{
			get
			{
				// GetLineGroup and SetLineGroup are not declared in this class, so they resolve to
				// members of the base LineGroup, not to LineGroupSettings.
				return GetLineGroup(DirectoryServer.ProjectManagement.LineGroup.LineType.Advanced);
			}
			set
			{
				SetLineGroup(value, DirectoryServer.ProjectManagement.LineGroup.LineType.Advanced);
			}
		}

		#endregion ValuesProperty

	}

	#endregion LineGroupAdvanced

	#region LineGroupAutoDial

	/// <summary>
	/// Settings object for the Autodial line group; Values is tied to LineType.Autodial.
	/// </summary>
	[Serializable()]
	public class LineGroupAutoDial : LineGroup
	{
		/// <summary>
		/// Creates a new object and sets its members by referencing the values in a given <see cref="SortedListEx"/>.
		/// </summary>
		/// <param name="_settings">The given <see cref="SortedListEx"/> to reference its members from.</param>
		public LineGroupAutoDial (SortedListEx _settings)
			: base(_settings)
		{
		}

		/// <summary>
		/// Creates a new default empty object.
		/// </summary>
		public LineGroupAutoDial ()
			: base()
		{
		}

		#region ValuesProperty

		/// <summary>
		/// Gets or sets the stored settings.
		/// </summary>
		public SortedListEx Values
		{
			get
			{
				return GetLineGroup(DirectoryServer.ProjectManagement.LineGroup.LineType.Autodial);
			}
			set
			{
				SetLineGroup(value, DirectoryServer.ProjectManagement.LineGroup.LineType.Autodial);
			}
		}

		#endregion ValuesProperty

	}
	#endregion LineGroupAutoDial

	#region LineGroupPreviewCall

	/// <summary>
	/// Settings object for the PreviewCall line group; Values is tied to LineType.PreviewCall.
	/// </summary>
	[Serializable()]
	public class LineGroupPreviewCall : LineGroup
	{
		/// <summary>
		/// Creates a new object and sets its members by referencing the values in a given <see cref="SortedListEx"/>.
		/// </summary>
		/// <param name="_settings">The given <see cref="SortedListEx"/> to reference its members from.</param>
		public LineGroupPreviewCall (SortedListEx _settings)
			: base(_settings)
		{
		}

		/// <summary>
		/// Creates a new default empty object.
		/// </summary>
		public LineGroupPreviewCall ()
			: base()
		{
		}

		#region ValuesProperty

		/// <summary>
		/// Gets or sets the stored settings.
		/// </summary>
		public SortedListEx Values
		{
			get
			{
				return GetLineGroup(DirectoryServer.ProjectManagement.LineGroup.LineType.PreviewCall);
			}
			set
			{
				SetLineGroup(value, DirectoryServer.ProjectManagement.LineGroup.LineType.PreviewCall);
			}
		}

		#endregion ValuesProperty

	}

	#endregion LineGroupPreviewCall

	#region LineGroupInbound

	/// <summary>
	/// Settings object for the Inbound line group; Values is tied to LineType.Inbound.
	/// </summary>
	[Serializable()]
	public class LineGroupInbound : LineGroup
	{
		/// <summary>
		/// Creates a new object and sets its members by referencing the values in a given <see cref="SortedListEx"/>.
		/// </summary>
		/// <param name="_settings">The given <see cref="SortedListEx"/> to reference its members from.</param>
		public LineGroupInbound (SortedListEx _settings)
			: base(_settings)
		{
		}

		/// <summary>
		/// Creates a new default empty object.
		/// </summary>
		public LineGroupInbound ()
			: base()
		{
		}

		#region ValuesProperty

		/// <summary>
		/// Gets or sets the stored settings.
		/// </summary>
		public SortedListEx Values
		{
			get
			{
				return GetLineGroup(DirectoryServer.ProjectManagement.LineGroup.LineType.Inbound);
			}
			set
			{
				SetLineGroup(value, DirectoryServer.ProjectManagement.LineGroup.LineType.Inbound);
			}
		}

		#endregion ValuesProperty

	}

	#endregion LineGroupInbound

	#region LineGroupSettings

	/// <summary>
	/// Groups up to four line group objects, one for each LineType, and saves them together in one
	/// modification of a directory page.
	/// </summary>
	[Serializable()]
	public class LineGroupSettings : ProjectDeploymentSettings
	{
		private LineGroupAdvanced m_lineGroupAdvanced;
		private LineGroupAutoDial m_lineGroupAutoDial;
		private LineGroupInbound m_lineGroupInbound;
		private LineGroupPreviewCall m_lineGroupPreviewCall;

		#region Constructors

		public LineGroupSettings (SortedListEx _settings, LineGroup.LineType [] _lineTypes)
			: base(_settings)
		{
			// Only the types named in _lineTypes get an object; the others stay null, and
			// GetLineGroup, SetLineGroup and SaveSettings pass over them. Duplicates in the array
			// rebuild the same object again, and unknown values are ignored.
			foreach (LineGroup.LineType lineType in _lineTypes)
			{
				switch (lineType)
				{
					case LineGroup.LineType.Advanced:
						// Each line group keeps its own clone, so later changes to it do not reach
						// the shared _settings list, and _settings does not reach it.
						m_lineGroupAdvanced = (LineGroupAdvanced)new LineGroupAdvanced(_settings).Clone();
						break;
					case LineGroup.LineType.Autodial:
						m_lineGroupAutoDial = (LineGroupAutoDial)new LineGroupAutoDial(_settings).Clone();
						break;
					case LineGroup.LineType.Inbound:
						m_lineGroupInbound = (LineGroupInbound)new LineGroupInbound(_settings).Clone();
						break;
					case LineGroup.LineType.PreviewCall:
						m_lineGroupPreviewCall = (LineGroupPreviewCall)new LineGroupPreviewCall(_settings).Clone();
						break;
					default:
						break;

				}
			}
		}

		/// <summary>
		/// No line group is built here, so every line group property stays null until it is set.
		/// </summary>
		public LineGroupSettings (SortedListEx _settings)
			: base(_settings)
		{
		}

		/// <summary>
		/// Creates a new default empty object.
		/// </summary>
		public LineGroupSettings ()
			: base()
		{
		}

		#endregion Constructors

		#region LineGroupAdvancedProperty

		public LineGroupAdvanced Advanced
		{
			get
			{
				return m_lineGroupAdvanced;
			}
			set
			{
				m_lineGroupAdvanced = value;
			}
		}
		#endregion LineGroupAdvancedProperty

		#region LineGroupAutoDialProperty

		public LineGroupAutoDial AutoDial
		{
			get
			{
				return m_lineGroupAutoDial;
			}
			set
			{
				m_lineGroupAutoDial = value;
			}
		}
		#endregion LineGroupAutoDialProperty

		#region LineGroupInbound

		public LineGroupInbound Inbound
		{
			get
			{
				return m_lineGroupInbound;
			}
			set
			{
				m_lineGroupInbound = value;
			}
		}
		#endregion LineGroupInbound

		#region LineGroupPreviewCall

		public LineGroupPreviewCall PreviewCall
		{
			get
			{
				return m_lineGroupPreviewCall;
			}
			set
			{
				m_lineGroupPreviewCall = value;
			}
		}
		#endregion LineGroupPreviewCall

		#region PublicMethods

		/// <summary>
		/// Creates a new unique setting entry key for this line group.
		/// </summary>
		/// <param name="_type">The type of line group.</param>
		/// <param name="_index">The index/line number of the line group.</param>
		/// <returns>A string representing the concise key to uniquely identify this settings entry.</returns>
		public string CreateNewSettingEntryKey (LineGroup.LineType _type, int _index)
		{
			// For example, LineType.Inbound with index 3 gives "InboundLineGroup[3]". The text
			// before the bracket must match the prefixes erased in SaveSettings.
			return string.Format("{0}LineGroup[{1}]", _type.ToString(), _index);
		}

		/// <summary>
		/// Gets a list of strings containing a certain type of Line Group found in the Settings.
		/// </summary>
		/// <param name="_type">The given settings to extract line group from.</param>
		/// <returns>A list of Line Group.</returns>
		public SortedListEx GetLineGroup (LineGroup.LineType _type)
		{
			// Returns null both when the type has no object and when the type is not one of the
			// four handled here, so callers must check for null.
			switch (_type)
			{
				case LineGroup.LineType.Advanced:
					if (m_lineGroupAdvanced != null)
						return m_lineGroupAdvanced.Values;
					break;
				case LineGroup.LineType.Autodial:
					if (m_lineGroupAutoDial != null)
						return m_lineGroupAutoDial.Values;
					break;
				case LineGroup.LineType.Inbound:
					if (m_lineGroupInbound != null)
						return m_lineGroupInbound.Values;
					break;
				case LineGroup.LineType.PreviewCall:
					if (m_lineGroupPreviewCall != null)
						return m_lineGroupPreviewCall.Values;
					break;
			}
			return null;
		}

		/// <summary>
		/// Saves the line  group's setting.
		/// </summary>
		/// <param name="_list"> The given <see cref="SortedListEx"/> to reference ti's members from.</param>
		/// <param name="_type">given LG type</param>
		public void SetLineGroup (SortedListEx _list, LineGroup.LineType _type)
		{
			// When the type has no object the call changes nothing and reports nothing, so values
			// set for a type that was not built are lost.
			switch (_type)
			{
				case LineGroup.LineType.Advanced:
					if (m_lineGroupAdvanced != null)
					{
						m_lineGroupAdvanced.Values = _list;
					}
					break;
				case LineGroup.LineType.Autodial:
					if (m_lineGroupAutoDial != null)
					{
						m_lineGroupAutoDial.Values = _list;
					}
					break;
				case LineGroup.LineType.Inbound:
					if (m_lineGroupInbound != null)
					{
						m_lineGroupInbound.Values = _list;
					}
					break;
				case LineGroup.LineType.PreviewCall:
					if (m_lineGroupPreviewCall != null)
					{
						m_lineGroupPreviewCall.Values = _list;
					}
					break;
				default:
					break;
			}
		}

		public override void SaveSettings (DirectoryServerClient _dirSrvC, uint _pageId, uint _pageKind)
		{
			try
			{
				// Any non-zero return means the page could not be opened for change; the error is
				// logged and nothing is erased or written.
				uint rtn = _dirSrvC.StartModification(_pageId);
				if (rtn != 0)
				{
					Torrira.Common.Logging.VxLogger.Instance.LogError(
					"Unable to save Settings. PageID:" + _pageId + "  \r\n" +
					DirSrvCDLL.GetErrorDescription(rtn));
					// The finally block still runs on this return, so StopModification is called
					// even though StartModification failed.
					return;
				}

				// All four line group prefixes are erased, not only those with objects, so a type
				// that is now null loses its stored entries when the page is saved.
				EraseSettingsWithinTrans(_dirSrvC, _pageId, _pageKind, new string[]{
					LineGroup.LineType.Advanced.ToString()+"LineGroup",
					LineGroup.LineType.Autodial.ToString()+"LineGroup",
					LineGroup.LineType.Inbound.ToString()+"LineGroup",
					LineGroup.LineType.PreviewCall.ToString()+"LineGroup"
				});

				// Each write must come after the erase in the same modification, or the erase
				// would remove the values just written.
				if (m_lineGroupAdvanced != null)
					m_lineGroupAdvanced.SaveSettingsWithinTrans(_dirSrvC, _pageId, _pageKind);

				if (m_lineGroupAutoDial != null)
					m_lineGroupAutoDial.SaveSettingsWithinTrans(_dirSrvC, _pageId, _pageKind);

				if (m_lineGroupInbound != null)
					m_lineGroupInbound.SaveSettingsWithinTrans(_dirSrvC, _pageId, _pageKind);

				if (m_lineGroupPreviewCall != null)
					m_lineGroupPreviewCall.SaveSettingsWithinTrans(_dirSrvC, _pageId, _pageKind);
			}
			finally
			{
				// Runs on every path, including exceptions from the erase or the writes, so the
				// page is never left open for change.
				_dirSrvC.StopModification(_pageId);
			}
		}
		#endregion PublicMethods
	}
	#endregion LineGroupSettings
}
