/*
 * A Serializable collection item carrying a variable's identifiers (name, shortName, displayName,
 * Alias), its layout numbers (positionRank, positionRecord, positionColumn, fieldLength) and two
 * flags. Each is behind a plain get/set property with no validation. Instances are built either
 * from a name and display name, or by subclass constructors for system values, and are then held
 * in a DTSExportVariables list.
 */
using System;
using System.Reflection;
using Torrira.Common.Collections;

namespace Torrira.DTS.Adaptor
{
	[Serializable]
    public class DTSExportVariable : BaseCollectionItem
	{
		protected string name;
        protected string shortName;
        protected string displayName;
        protected int positionRank;
        protected int positionRecord;
        protected int positionColumn;
        protected int fieldLength;
        protected bool isSqlBase;
        protected string alias;

		/// <summary>
		/// Returns every instance non-public field of the runtime type, found by reflection. For
		/// subclasses this still includes the protected fields declared here.
		/// </summary>
		protected override FieldInfo[] GetFields()
		{
			return this.GetType().GetFields( BindingFlags.Instance | BindingFlags.NonPublic );
		}

        /// <summary>
        /// Positions and fieldLength start at 0, while the strings stay null and the flags false
        /// until set.
        /// </summary>
        public DTSExportVariable()
        {
            positionRank = 0;	
            positionRecord = 0;
            positionColumn = 0;
            fieldLength = 0;	
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the zeroed positions are in place
        /// before name and displayName are stored.
        /// </summary>
        public DTSExportVariable(string _name, string _displayName)
            : this()
        {
            Name = _name;
            DisplayName = _displayName;
        }

        // =======================================================
        public string Alias
        {
            get { return alias; }
            set { alias = value; }
        }
        // =======================================================
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        // =======================================================
        public string ShortName
        {
            get { return this.shortName; }
            set { this.shortName = value; }
        }
        // =======================================================
        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; }
        }

        public int PositionRank
        {
            get { return this.positionRank; }
            set { this.positionRank = value; }
        }

        public int PositionRecord
        {
            get { return this.positionRecord; }
            set { this.positionRecord = value; }
        }
        // =======================================================
        public int PositionColumn
        {
            get { return this.positionColumn; }
            set { this.positionColumn = value; }
        }

        public int FieldLength
        {
            get { return this.fieldLength; }
            set { this.fieldLength = value; }
        }
        // =======================================================
        public bool IsSqlBase
        {
            get { return this.isSqlBase; }
            set { this.isSqlBase = value; }
        }

        /// <summary>
        /// As an auto-property it has no named protected field like the other members, and it
        /// defaults to false.
        /// </summary>
        public bool IsPersonalInformation { get; set; }
    }
}
