using System;
using System.Collections.Generic;
using Torrira.Business;
using Torrira.DTS.Adaptor;
using Torrira.Resources.ResourceManager;
using Torrira.Data;


namespace Torrira.DTS
{
    /// <summary>
    /// Orders fields by record, then by column, so that overlap checks only need to compare
    /// neighbours.
    /// </summary>
    class ExtractionFieldComparer : IComparer<ExtractionField>
    {
        #region IComparer Members

        public int Compare(ExtractionField _x, ExtractionField _y)
        {
            if (_x.RecordPosition == _y.RecordPosition)
            {
                return _x.ColumnPosition.CompareTo(_y.ColumnPosition);
            }
            else
            {
                return _x.RecordPosition.CompareTo(_y.RecordPosition);
            }
        }

        #endregion
    }

    /// <summary>
    /// Manages the valid fields that can be used in a data extractino process
    /// </summary>
    public class ExtractionFieldsConfig : List<ExtractionField>
    {
        /// <summary>
        /// The copy shares the same field instances and does not set their Parent again. The record
        /// length and open-end settings are not copied.
        /// </summary>
        public ExtractionFieldsConfig(ExtractionFieldsConfig _config)
        {
            projectId = _config.ProjectId;
            ressourceManager = _config.ResourceManager;
            language = _config.Language;
            // The system variable list is what IsSystemVariable checks names against.
            systemVariables.AddAllSystemInformationVariables();
            if (_config.Count > 0)
            {
                foreach (ExtractionField exF in _config)
                {
                    base.Add(exF);
                }
            }
        }

        #region Constructor

        /// <summary>
        /// Default constructor that generates the system variables accordingly
        /// to the questionnaire
        /// </summary>
        /// <param name="_projectId">The project Id that identifies the questionnaire</param>
        /// <param name="_ressourceManager">The ressource manager limked to this configuration</param>
        public ExtractionFieldsConfig(int _projectId, ResourceManager _ressourceManager, string _userLanguage)
        {
            projectId = _projectId;
            ressourceManager = _ressourceManager;
            language = _userLanguage;
            systemVariables.AddAllSystemInformationVariables();
        }

        #endregion

        #region Private declaration

        private int projectId;
        private string language;
        private ResourceManager ressourceManager;

        private bool isUseReducedQuestionnaireNumberSize;
        private int recordMaxLenght;
        private const string EXTRACTFIELD_CONFIG = "EXTRACTIONFIELD_CONFIG";
        private int openEndLenght;
        private ConfigElements.OpenEndDisposition openEndPosition;

        DTSExportVariables systemVariables = new DTSExportVariables();
        #endregion

        #region Internal declaration

        /// <summary>
        /// Gets the ressource manager linked to this collection of extraction fields
        /// </summary>
        internal ResourceManager ResourceManager
        {
            get { return this.ressourceManager; }
        }

        /// <summary>
        /// Gets the language indentifier used by the user to connect
        /// </summary>
        internal string Language
        {
            get { return this.language; }
        }

        /// <summary>
        /// Determines if the given name corresponds to a system variable
        /// </summary>
        /// <param name="_varname">The name to identify</param>
        /// <returns>
        /// true if it is a system variable, otherwise false
        /// </returns>
        internal bool IsSystemVariable(string _varname)
        {
            // Names are compared exactly, so case matters.
            foreach (DTSExportVariable sysVar in this.systemVariables)
            {
                if (sysVar.Name == _varname)
                {
                    return true;
                }
            }

            return false;

        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the value used by extraction for open end length
        /// </summary>
        public int OpenEndLenght
        {
            get { return this.openEndLenght; }
            set { this.openEndLenght = value; }
        }

        /// <summary>
        /// Gets or sets the value used by extraction to determine to use opend ends or not
        /// </summary>
        public ConfigElements.OpenEndDisposition OpenEndPosition
        {
            get { return this.openEndPosition; }
            set { this.openEndPosition = value; }
        }

        /// <summary>
        /// Gets or sets the project id that represents the questionnaire
        /// </summary>
        public int ProjectId
        {
            get { return projectId; }
            set { projectId = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the record number must use
        /// the reduced questionnaire number size.
        /// </summary>
        public bool IsUseReducedQuestionnaireNumberSize
        {
            get { return isUseReducedQuestionnaireNumberSize; }
            set { isUseReducedQuestionnaireNumberSize = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the record maximum length
        /// </summary>
        public int RecordMaxLenght
        {
            get { return recordMaxLenght; }
            set { recordMaxLenght = value; }
        }

        /// <summary>
        /// Gets the number of system variables.
        /// </summary>
        public int SystemVariablesCount
        {
            get
            {
                int val = 0;
                if (this.Count > 0)
                {
                    foreach (ExtractionField exF in this)
                    {
                        if (exF.IsSystemVariable())
                        {
                            val++;
                        }

                    }
                }
                return val;

            }
        }

        /// <summary>
        /// Gets the extract config session variable.
        /// </summary>
        public static string ExtractConfigSessionVariable
        {
            get { return EXTRACTFIELD_CONFIG; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Matchs a portion of a string starting from the begining
        /// </summary>
        /// <param name="_name">The portion of the string that should match</param>
        /// <param name="_fieldPosition">The position from whitch the match should perform (going backward)</param>
        /// <returns>
        /// the first match in the collection going backward from the position
        /// </returns>
        private ExtractionField FieldNameExistBeforePosition(string _name, ConfigElements.SearchedFields _field, int _fieldPosition)
        {
            // Searches backward from the index before _fieldPosition. A Name search returns the
            // nearest exact match, ignoring case. A DisplayName search prefers an exact match
            // among the prefix matches, and otherwise returns the nearest prefix match.
            if (this.Count > 0 && _fieldPosition > 0)
            {
                List<ExtractionField> matches = new List<ExtractionField>();
                for (int i = _fieldPosition - 1; i >= 0; i--)
                {
                    if (_field == ConfigElements.SearchedFields.DisplayName)
                    {
                        if (this[i].DisplayName.ToUpper().StartsWith(_name.ToUpper()))
                        {
                            // RowNumber is set to the list index, so the public wrapper can return
                            // it.
                            this[i].RowNumber = i;
                            matches.Add(this[i]);
                        }
                    }
                    else if (_field == ConfigElements.SearchedFields.Name)
                    {
                        if (this[i].Name.ToUpper().Equals(_name.ToUpper()))
                        {
                            this[i].RowNumber = i;
                            return this[i];
                        }
                    }
                }

                if (_field == ConfigElements.SearchedFields.DisplayName && matches.Count > 0)
                {
                    foreach (ExtractionField exF in matches)
                    {
                        if (exF.DisplayName.ToUpper().Equals(_name.ToUpper()))
                        {
                            return exF;
                        }
                    }

                    return matches[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Matchs a full string starting from the current position going forward
        /// </summary>
        /// <param name="_name">The portion of the string that should match</param>
        /// <param name="_fieldPosition">The position from whitch the match should perform (going forward)</param>
        /// <returns>
        /// the first match in the collection going forward from the position
        /// </returns>
        private ExtractionField FieldNameExistAfterPosition(string _name, ConfigElements.SearchedFields _field, int _fieldPosition)
        {
            // The same as the backward search but going forward, so on a prefix match it returns
            // the first match after the position.
            if (this.Count > 0 && _fieldPosition < this.Count - 1)
            {
                List<ExtractionField> matches = new List<ExtractionField>();
                for (int i = _fieldPosition + 1; i < this.Count; i++)
                {
                    if (_field == ConfigElements.SearchedFields.Name)
                    {
                        if (this[i].Name.ToUpper().Equals(_name.ToUpper()))
                        {
                            this[i].RowNumber = i;
                            return this[i];
                        }
                    }
                    else if (_field == ConfigElements.SearchedFields.DisplayName)
                    {
                        if (this[i].DisplayName.ToUpper().StartsWith(_name.ToUpper()))
                        {
                            this[i].RowNumber = i;
                            matches.Add(this[i]);
                        }
                    }

                }

                if (_field == ConfigElements.SearchedFields.DisplayName && matches.Count > 0)
                {
                    foreach (ExtractionField exF in matches)
                    {
                        if (exF.DisplayName.ToUpper().Equals(_name.ToUpper()))
                        {
                            return exF;
                        }
                    }

                    return matches[0];
                }
            }

            return null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the positions of the fields to a negative value
        /// </summary>
        public void ClearAllPositions()
        {
            if (this.Count > 0)
            {
                foreach (ExtractionField extF in this)
                {
                    // int.MinValue is the unset marker that ValidateTXTFieldsConfig reports as an
                    // error.
                    extF.ColumnPosition = int.MinValue;
                    extF.RecordPosition = int.MinValue;
                }
            }
        }

        /// <summary>
        /// Gets the index of the first occurence of a matching name in the current
        /// collection of extraction field
        /// </summary>
        /// <param name="_fieldName">The name of the field to match</param>
        /// <param name="_field">The type of name of the field to match</param>
        /// <param name="_position">The position of the if to start the matching with</param>
        /// <returns>the index of the first occurence of a matching name in the current
        /// collection of extraction field</returns>
        public int GetFieldNameBeforePosition(string _fieldName, ConfigElements.SearchedFields _field, int _position)
        {
            ExtractionField ext = FieldNameExistBeforePosition(_fieldName, _field, _position);
            if (ext != null)
            {
                return ext.RowNumber;
            }

            return -1;
        }

        /// <summary>
        /// Gets the index of the first occurence of a matching name in the current
        /// collection of extraction field
        /// </summary>
        /// <param name="_fieldName">The name of the field to match</param>
        /// <param name="_field">The type of name of the field to match</param>
        /// <param name="_position">The position of the if to start the matching with</param>
        /// <returns>the index of the first occurence of a matching name in the current
        /// collection of extraction field</returns>
        public int GetFieldNameAfterPosition(string _fieldName, ConfigElements.SearchedFields _field, int _position)
        {
            ExtractionField ext = FieldNameExistAfterPosition(_fieldName, _field, _position);
            if (ext != null)
            {
                return ext.RowNumber;
            }

            return -1;
        }

        /// <summary>
        /// Adds an extraction field to the current collection
        /// </summary>
        /// <param name="_extractionField">The extraction field to add</param>
        public new void Add(ExtractionField _extractionField)
        {
            // Parent must be set before SetQuestionLongLabel, because the label lookup reads the
            // project and language from it.
            _extractionField.Parent = this;
            _extractionField.SetQuestionLongLabel();
            base.Add(_extractionField);
        }

        /// <summary>
        /// Adds a range of extraction fields to the current collection
        /// </summary>
        /// <param name="_extractionFieldList">A list of extraction fields to add 
        /// to the current collection</param>
        public new void AddRange(IEnumerable<ExtractionField> _extractionFieldList)
        {
            foreach (ExtractionField exF in _extractionFieldList)
            {
                exF.Parent = this;
                exF.SetQuestionLongLabel();
            }

            base.AddRange(_extractionFieldList);
        }

        /// <summary>
        /// Inserts a range of extraction fields into the current collection
        /// beginning at the index asked within the parameters
        /// </summary>
        /// <param name="_indexToInsertAt"></param>
        /// <param name="_extractionFieldList"></param>
        public new void InsertRange(int _indexToInsertAt, IEnumerable<ExtractionField> _extractionFieldList)
        {
            // A negative index is silently ignored.
            if (_indexToInsertAt >= 0)
            {
                foreach (ExtractionField exF in _extractionFieldList)
                {
                    exF.Parent = this;
                    exF.SetQuestionLongLabel();
                }
                base.InsertRange(_indexToInsertAt, _extractionFieldList);
            }
        }

        /// <summary>
        /// finds all extraction fields matching the given criteria
        /// </summary>
        /// <param name="match">the match criteria to apply</param>
        /// <returns>a seperate collection of matching extraction fields</returns>
        public new ExtractionFieldsConfig FindAll(Predicate<ExtractionField> match)
        {
            // The new collection gets the same project, resources and language, but the record
            // length and open-end settings are not carried over.
            ExtractionFieldsConfig exfc = new ExtractionFieldsConfig(this.projectId, this.ressourceManager, this.language);

            exfc.AddRange(base.FindAll(match));

            return exfc;
        }

        /// <summary>
        /// Saves the extraction fields configuration into DTS configuration
        /// </summary>
        /// <param name="_config">The configurartion to save into</param>
        public void SaveExtractionFieldsToConfig(DTSBaseExportTaskConfiguration _config)
        {
            int i = 0;
            foreach (ExtractionField exF in this)
            {
                // takes the export variable related to the extraction field
                DTSExportVariable extfield = exF.ExportVariable;
                // Rank stores the list order, which can differ from the order by position.
                extfield.PositionRank = i;
                // adds it to the config's collection of export variables
                _config.ExportVariables.AddVariable(extfield);
                i++;
            }
        }

        /// <summary>
        /// Update the ExtractionField.RowNumber for entire collection
        /// </summary>
        public void StartRenumbering()
        {
            int row = 0;
            foreach (ExtractionField exf in this)
            {
                exf.RowNumber = row;
                row++;
            }
        }

        /// <summary>
        /// Marks all fields are not selected
        /// </summary>
        public void UnSelectAll()
        {
            foreach (ExtractionField exF in this)
            {
                exF.Selected = false;
            }
        }

        /// <summary>
        /// Validates the field configuration has valid position values
        /// </summary>
        /// <returns>a resource key to retrieve an error message</returns>
        public string ValidateTXTFieldsConfig()
        {
            string returnValue = string.Empty;
            ExtractionField previousField = null;

            foreach (ExtractionField exf in this)
            {
                // Stops at the first field with no position set.
                if (exf.RecordPosition == int.MinValue || exf.ColumnPosition == int.MinValue)
                {
                    return "##Dts_Error_UnsetPos##";
                }

                if (previousField == null)
                {
                    previousField = exf;
                }
                else
                {
                    // Header fields (record 0) must all come before data records in the list.
                    if (previousField.RecordPosition > 0 && exf.RecordPosition == 0)
                    {
                        return "##Dts_Error_MisplaceRecord_0##";
                    }

                    // > uses the overloaded position comparison, not a check on references.
                    if (previousField > exf)
                    {
                        return "##Dts_Error_InconsitentFieldSerie## " + previousField.DisplayName;
                    }

                    previousField = exf;
                }

            }

            //########################################################
            //#### Validates if the values have some overlaping      #
            //#### position this cannot be done using the preceding  #
            //#### loop because the fields have not necessarily been #
            //#### given in order (dragged from the repository)      #
            //########################################################

            List<ExtractionField> clone = new List<ExtractionField>(this);

            // After sorting, only neighbouring fields need testing. IsOverLap only checks whether
            // the later field starts inside the earlier one.
            clone.Sort(new ExtractionFieldComparer());

            ExtractionField previousSortedField = null;

            foreach (ExtractionField exf in clone)
            {
                if (previousSortedField == null)
                {
                    previousSortedField = exf;
                }
                else
                {
                    if (previousSortedField.IsOverLap(exf))
                    {
                        return "##Dts_Error_OverlapingField## [" + previousSortedField.DisplayName + "] ##and## [" + exf.DisplayName + "]";
                    }
                    else
                    {
                        previousSortedField = exf;
                    }
                }
            }

            // An empty string means the layout is valid.
            return returnValue;
        }
        #endregion



    }
}
