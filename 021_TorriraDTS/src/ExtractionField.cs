using System;
using Torrira.Business;
using Torrira.DTS.Adaptor;
using Torrira.Resources.ResourceManager;

using Torrira.Data;

namespace Torrira.DTS
{
    /// <summary>
    /// One selectable column of a fixed-width export, tied to a survey question or to a system
    /// variable. Positions use int.MinValue for unset and record position 0 for the header part
    /// repeated on every line.
    /// </summary>
    public class ExtractionField
    {
        #region Private declaration

        private bool selected;
        private string name;
        private ExtractionFieldsConfig parent;
        private DTSExportVariable exportVariable;
        private string questionLongLabel = string.Empty;
        /// <summary>
        /// int.MinValue marks an unset position; ValidateTXTFieldsConfig rejects any field still
        /// holding it.
        /// </summary>
        private int columnPosition = int.MinValue;
        private int recordPosition = int.MinValue;
        private int rowNumber;

        #endregion

        /// <summary>
        /// Hide the default constructor
        /// </summary>
        private ExtractionField() { }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="name">the name of the extracted variable</param>
        public ExtractionField(string name)
        {
            columnPosition = int.MinValue;
            recordPosition = int.MinValue;
            this.name = name;
            // The export variable takes the field name both as its name and as its display name.
            this.exportVariable = new DTSExportVariable(name, name);
        }

        /// <summary>
        /// Constructor allowing to set position values
        /// </summary>
        /// <param name="_columnPosition"></param>
        /// <param name="_recordPosition"></param>
        /// <param name="name"></param>
        public ExtractionField(int _columnPosition, int _recordPosition, string name)
        {
            columnPosition = _columnPosition;
            recordPosition = _recordPosition;
            this.name = name;
            this.exportVariable = new DTSExportVariable(name, name);
        }

        /// <summary>
        /// When clearing is requested both positions start unset, so the layout has to be
        /// calculated again; otherwise the stored positions are kept.
        /// </summary>
        public ExtractionField(DTSExportVariable _exportVariable, bool _clearColumnRecordPositions)
        {
            // A fresh variable of the same system type is built rather than keeping the passed
            // instance, because the ExportVariable getter later writes positions into it.
            this.exportVariable = CopySysVar(_exportVariable);
            columnPosition = _clearColumnRecordPositions ? int.MinValue : _exportVariable.PositionColumn;
            recordPosition = _clearColumnRecordPositions ? int.MinValue : _exportVariable.PositionRecord;
            name = _exportVariable.Name;
        }

        /// <summary>
        /// Copy the system variable
        /// </summary>
        /// <param name="_exportVariable">the system variable to copy</param>
        /// <returns>a new system variable</returns>
        private DTSExportVariable CopySysVar(DTSExportVariable _exportVariable)
        {
            // Each known system type gets a new instance of the same type, so type checks such as
            // the one in GetFieldLenght still match. Any other type becomes a plain variable that
            // keeps only the name.
            if (_exportVariable is DTSExportVariableProjectName)
            {
                return new DTSExportVariableProjectName();
            }
            else if (_exportVariable is DTSExportVariableRecordNo)
            {
                return new DTSExportVariableRecordNo();
            }
            else if (_exportVariable is DTSExportVariableAgentId)
            {
                return new DTSExportVariableAgentId();
            }
            else if (_exportVariable is DTSExportVariableAgentUserName)
            {
                return new DTSExportVariableAgentUserName();
            }
            else if (_exportVariable is DTSExportVariablePhoneNo)
            {
                return new DTSExportVariablePhoneNo();
            }
            else if (_exportVariable is DTSExportVariableLanguage)
            {
                return new DTSExportVariableLanguage();
            }
            else if (_exportVariable is DTSExportVariableLastCallDate)
            {
                return new DTSExportVariableLastCallDate();
            }
            else if (_exportVariable is DTSExportVariableLastCallWeekDay)
            {
                return new DTSExportVariableLastCallWeekDay();
            }
            else if (_exportVariable is DTSExportVariableLastCallStartTime)
            {
                return new DTSExportVariableLastCallStartTime();
            }
            else if (_exportVariable is DTSExportVariableCallDurationInSeconds)
            {
                return new DTSExportVariableCallDurationInSeconds();
            }
            else if (_exportVariable is DTSExportVariableCallDurationInMinutes)
            {
                return new DTSExportVariableCallDurationInMinutes();
            }
            else if (_exportVariable is DTSExportVariableLastQuestionFilled)
            {
                return new DTSExportVariableLastQuestionFilled();
            }
            else if (_exportVariable is DTSExportVariableCallCount)
            {
                return new DTSExportVariableCallCount();
            }
            else if (_exportVariable is DTSExportVariableLastCallResult)
            {
                return new DTSExportVariableLastCallResult();
            }
            else if (_exportVariable is DTSExportVariableRecordLineNumber)
            {
                return new DTSExportVariableRecordLineNumber();
            }
            else if (_exportVariable is DTSExportVariablePriority)
            {
                return new DTSExportVariablePriority();
            }
            else if (_exportVariable is DTSExportVariableWaveNo)
            {
                return new DTSExportVariableWaveNo();
            }
            else if (_exportVariable is DTSExportVariableDialingMode)
            {
                return new DTSExportVariableDialingMode();
            }
            else if (_exportVariable is DTSExportVariableCompleted)
            {
                return new DTSExportVariableCompleted();
            }
            else if (_exportVariable is DTSExportVariableIntLevel)
            {
                return new DTSExportVariableIntLevel();
            }
            else if (_exportVariable is DTSExportVariableTimeZone)
            {
                return new DTSExportVariableTimeZone();
            }
            else if (_exportVariable is DTSExportVariableCallNote)
            {
                return new DTSExportVariableCallNote();
            }
            else if (_exportVariable is DTSExportVariableRestrictionOverride)
            {
                return new DTSExportVariableRestrictionOverride();
            }
            else if (_exportVariable is DTSExportVariableTimeSlot)
            {
                return new DTSExportVariableTimeSlot();
            }
            else if (_exportVariable is DTSExportVariableCaseResult)
            {
                return new DTSExportVariableCaseResult();
            }
            else if (_exportVariable is DTSExportVariableCyclePhoneNumber)
            {
                return new DTSExportVariableCyclePhoneNumber();
            }
            else if (_exportVariable is DTSExportVariableManualDialing)
            {
                return new DTSExportVariableManualDialing();
            }
            else
            {
                return new DTSExportVariable(_exportVariable.Name, _exportVariable.Name);
            }
        }

        /// <summary>
        /// Despite the name, apostrophes are removed, not turned into spaces: "l'age" becomes
        /// "lage". A null value is returned unchanged.
        /// </summary>
        private string ReplaceQuoteBySpace(string _value)
        {
            string dblSimpleQuote = _value;
            if (_value != null && _value.Contains("'"))
            {
                dblSimpleQuote = _value.Replace("'", string.Empty); ;
            }

            return dblSimpleQuote;
        }

        #region Public properties

        /// <summary>
        /// Gets the extraction field long label.
        /// </summary>
        public string QuestionLongLabel
        {
            get { return questionLongLabel; }
        }

        /// <summary>
        /// Gets the true lenght value of the field
        /// </summary>
        public int FieldLength
        {
            // Length without any open-end space, i.e. an open-end length of 0.
            get { return GetFieldLenght(0); }
        }

        /// <summary>
        /// Gets the lenght value of the field
        /// </summary>
        /// <param name="_opendEndLenght">The Open End Lenght parameter to use, if any</param>
        /// <returns>the lenght value of the field</returns>
        /// 
        public int GetFieldLenght(int _opendEndLenght)
        {
            // Fixed and variable-defined lengths win over the questionnaire lookup. The
            // record-number check reads parent, so the field must have been added to a config
            // first.
            if (exportVariable != null)
            {
                if (exportVariable is DTSExportVariableProjectName)
                {
                    return 10;
                }
                else if (exportVariable is DTSExportVariableRecordNo && parent.IsUseReducedQuestionnaireNumberSize)
                {
                    return 5;
                }
                else if (exportVariable.FieldLength > 0)
                {
                    return exportVariable.FieldLength;
                }
            }

            // Any other field is measured from its question, found by alias in the project
            // questionnaire.
            DBQuestion question = QuestionnaireManager.GetQuestionnaireForProject(parent.ProjectId).GetQuestionByAlias(Name);

            if (question == null)
            {
                // the field not longer exists (it has been deleted)
                return 0;
            }
            else
            {
                if (question.HasOpenEnds == false)
                {
                    // Open-end space is only counted for questions that have open ends.
                    _opendEndLenght = 0;
                }

                // A matrix question repeats its block once per cell. For example, levels of 3 and
                // 4 with code width 2, open end 0 and 1 answer give 2*1*12 = 24.
                if (question.GetMatrixLength(question.LevelCount) > 0)
                {
                    int cnt = 1;
                    for (int i = 1; i <= question.LevelCount; i++)
                    {
                        cnt *= question.GetMatrixLength(i);
                    }
                    // Width per answer, times answers, times the product of the matrix sizes at
                    // every level.
                    return ((question.CodeWidth + _opendEndLenght) * question.MaxAnswers) * cnt;

                }
                else
                {
                    return (question.CodeWidth + _opendEndLenght) * question.MaxAnswers;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the field has been selected or not
        /// </summary>
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the current extracted variable as it is shows in the user interface
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (IsSystemVariable())
                {
                    // A system variable's display name is a resource key, translated into the
                    // user's language.
                    return parent.ResourceManager.GetStringTranslated(exportVariable.DisplayName, parent.Language);
                }
                else
                {
                    return Name;
                }

            }
            // The setter changes the name, so the value read back can differ for system variables.
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the extracted variable
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Gets or sets the column positon of the current field
        /// </summary>
        public int ColumnPosition
        {
            get
            {
                return columnPosition;
            }
            set
            {
                columnPosition = value;
            }
        }

        /// <summary>
        /// Gets or sets the row positon of the current field
        /// </summary>
        public int RecordPosition
        {
            get
            {
                return recordPosition;
            }
            set
            {
                recordPosition = value;
            }
        }

        /// <summary>
        /// Validates the field is a system variable or not
        /// </summary>
        /// <returns>
        /// true if it is a system variable 
        /// otherwise false
        /// </returns>
        public bool IsSystemVariable()
        {
            // Needs parent to be set; a field not yet added to a config throws here.
            return parent.IsSystemVariable(name);
        }

        /// <summary>
        /// Gets or sets the row number of the extraction field
        /// </summary>
        public int RowNumber
        {
            get { return rowNumber; }
            set { rowNumber = value; }
        }

        /// <summary>
        /// Sets the long label of the question linked to the extraction field
        /// </summary>
        public void SetQuestionLongLabel()
        {
            // Needs parent, so this runs from the config's Add methods after Parent has been
            // assigned.
            DBQuestion question = QuestionnaireManager.GetQuestionnaireForProject(parent.ProjectId).GetQuestionByAlias(Name);
            if (question != null)
            {
                questionLongLabel = question.GetLongLabel(parent.Language);

                // Falls back to "Name: DisplayName" when the question has no label in this
                // language.
                if (questionLongLabel == null || questionLongLabel == string.Empty)
                {
                    questionLongLabel = Name + ": " + DisplayName;
                }

                if (questionLongLabel.Contains("'"))
                {
                    questionLongLabel = ReplaceQuoteBySpace(questionLongLabel);
                }
            }
            else
            {
                questionLongLabel = Name + ": " + DisplayName;
            }
        }

        #endregion

        #region Internal declaration

        /// <summary>
        /// sets the extraction fields parent
        /// </summary>
        internal ExtractionFieldsConfig Parent
        {
            set { parent = value; }
        }

        /// <summary>
        /// Gets an export variable class based on the current field
        /// </summary>
        internal DTSExportVariable ExportVariable 
        {
            get
            {
                // Copies the current positions into the variable before handing it out, so saving
                // always sees the latest layout.
                exportVariable.PositionColumn = columnPosition;
                exportVariable.PositionRecord = recordPosition;

                return exportVariable;
            }
        }

        #endregion

        #region Public operator (Overload and surcharge)

        /// <summary>
        /// Determines if the current field is in overlap with another
        /// </summary>
        /// <param name="_target">the field to test</param>
        /// <returns>true if it overlaps, otherwise false</returns>
        public bool IsOverLap(ExtractionField _target)
        {
            return IsOverLap(this, _target);
        }

        /// <summary>
        /// Determines if two fields are in overlap 
        /// </summary>
        /// <param name="_a">the first field</param>
        /// <param name="_b">the second field</param>
        /// <returns>true if the fields overlap, otherwise false</returns>
        private static bool IsOverLap(ExtractionField _a, ExtractionField _b)
        {
            // The columns this field covers run from ax1 to ax2 inclusive. For example, column 5
            // with length 3 covers 5 to 7.
            int ax1 = _a.ColumnPosition;
            int ax2 = ax1 + _a.FieldLength - 1;

            // Only checks whether _b starts inside _a, so the test is not symmetric. The callers
            // order fields so that _a comes first.
            if (_b.ColumnPosition >= ax1 && _b.ColumnPosition <= ax2)
            {
                // 001 002 contains position 1 throught 2 
                // if one of the column positions is zero
                // meaning it referes to the entire line
                if (_a.RecordPosition == 0 || _b.RecordPosition == 0)
                {
                    return true;
                }

                // adn if they are the same record positions
                // they'll be in overlapping
                if (_a.RecordPosition == _b.RecordPosition)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Determines if the current field is equal another
        /// </summary>
        /// <param name="_a">the first field</param>
        /// <param name="_b">the second field</param>
        /// <returns>true if both fields must been consider as equal, otherwise false</returns>
        public static bool operator ==(ExtractionField a, ExtractionField b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // fix bug that appears when the bot function contains a null field.
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            // overlap length is added to lenght off each field and then subtracted
            // to check if some column positions are the same
            return a.IsOverLap(b);

        }
        /// <summary>
        /// Determines if the current field is different than another
        /// </summary>
        /// <param name="_a">the first field</param>
        /// <param name="_b">the second field</param>
        /// <returns>true if both fields are to be considered differents, otherwise false</returns>
        public static bool operator !=(ExtractionField a, ExtractionField b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Fields that overlap are neither less nor greater than each other. Otherwise the lower
        /// record wins, and on the same record the field that ends before the other starts.
        /// </summary>
        public static bool operator <(ExtractionField _a, ExtractionField _b)
        {
            if (_a.IsOverLap(_b))
            {
                return false;
            }

            if (_a.RecordPosition < _b.RecordPosition)
            {
                return true;
            }
            else if (_a.RecordPosition > _b.RecordPosition)
            {
                return false;
            }
            else
            {
                // when _a and _b positions are not overlapping and  
                // have same record position it is safe to compare
                // using column position
                if (_a.ColumnPosition + _a.FieldLength - 1 < _b.ColumnPosition)
                {
                    return true;
                }
            }

            return false;

        }

        /// <summary>
        /// On the same record this reports greater when _a ends beyond _b's start column. That is
        /// the check that ValidateTXTFieldsConfig uses to catch fields out of order.
        /// </summary>
        public static bool operator >(ExtractionField _a, ExtractionField _b)
        {
            if (_a.IsOverLap(_b))
            {
                return false;
            }

            if (_a.RecordPosition < _b.RecordPosition)
            {
                return false;
            }
            else if (_a.RecordPosition > _b.RecordPosition)
            {
                return true;
            }
            else
            {
                // when _a and _b positions are not overlapping and  
                // have same record position it is safe to compare
                // using column position
                if (_a.ColumnPosition + _a.FieldLength - 1 > _b.ColumnPosition)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

    }
}
