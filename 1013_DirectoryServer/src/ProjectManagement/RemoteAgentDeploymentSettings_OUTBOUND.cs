/*
 * Outbound remote agent deployment settings. Most properties are typed views of page keys through
 * the base helpers, and the page-properties constructor also builds a LineGroupSettings over the
 * same properties. SecureAccess is derived from ValidationCode rather than stored. The
 * parameterless constructor does not create the line group, so LineGroup stays null until it is
 * assigned.
 */
using System;
using Torrira.Common.Collections;

using Vx_Common;

namespace DirectoryServer.ProjectManagement
{
    /// <summary>
    /// RemoteAgent Deployment settings. Stores the deployment settings of remote agent module.
    /// </summary>
	[Serializable]
	public class RemoteAgentDeploymentSettings_OUTBOUND: ProjectDeploymentSettings
	{
        private LineGroupSettings m_lines;
       
		#region Constructors
        //---------------------------------------------------------------
        public RemoteAgentDeploymentSettings_OUTBOUND(SortedListEx _pageProperties)
            : base(_pageProperties)
        {
            // A one-element array holding the enum's default value is passed as the line type list
            // to LineGroupSettings.
            LineGroup.LineType[] lineType = new LineGroup.LineType[1];

            // Reads the same page properties as the base settings, and keeps the Clone result.
            m_lines = (LineGroupSettings)new LineGroupSettings(_pageProperties, lineType).Clone();
       }

        //---------------------------------------------------------------
        public RemoteAgentDeploymentSettings_OUTBOUND() 
        {

        }
        #endregion 

        #region Properties

        public int ProntoNo
        {
            get { return GetSettingValueInt("ProntoNo", 0); }
            set { SetSettingValueInt("ProntoNo", value); }
        }

        public LineGroupSettings LineGroup
        {
            get { return m_lines; }
            set { m_lines = value; }
        }

        public string ConnectionMessage
        {
            // Property names differ from the keys here: ConnectionMessage uses "ConnectMessage"
            // and DisconnectionMessage uses "DisconnectMessage".
            get { return GetSettingValueString("ConnectMessage", ""); }
            set { SetSettingValueString("ConnectMessage", value); }
        }

        public string DisconnectionMessage
        {
            get { return GetSettingValueString("DisconnectMessage", ""); }
            set { SetSettingValueString("DisconnectMessage", value); }
        }

        public string ValidationCode
        {
            get { return GetSettingValueString("ValidationCode", ""); }
            set { SetSettingValueString("ValidationCode", value); }
        }

        public bool SecureAccess
        {
            // True exactly when ValidationCode is non-empty, so an unset code, which reads as the
            // "" fallback, gives false. The setter discards its value, so SecureAccess changes
            // only when ValidationCode changes.
            get { return this.ValidationCode != string.Empty; }
            set { }
        }

        public int PhoneTemplateId
        {
            get { return GetSettingValueInt("PhoneTemplateId", 0); }
            set { SetSettingValueInt("PhoneTemplateId", value); }
        }

        public string ANI
        {
            get { return GetSettingValueString("ANI", ""); }
            set { SetSettingValueString("ANI", value); }
        }

        public uint PairedRemoteInbound
        {
            // Read and written as an unsigned value, with 0 as the fallback.
            get { return GetSettingValueUInt("PairedRemoteInbound", 0); }
            set { SetSettingValueUInt("PairedRemoteInbound", value); }
        }
        #endregion
	}
}
