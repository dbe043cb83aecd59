namespace Torrira.Data
{
    /// <summary>
    /// This class represents a system variable
    /// </summary>
    public class Variable
    {
        protected string name;
        protected string shortName;
        protected string displayName;
        protected string dollarName;
        protected int fieldLength;
        protected bool isSqlBase;
        protected string sqlFieldName;
        protected string sqlTableName;

        /// <summary>
        /// Create a new instance of the Variable class
        /// </summary>
        public Variable() { }

        /// <summary>
        /// Create a new instance of the Variable class with a name and a display name
        /// </summary>
        /// <param name="_name">The variable name</param>
        /// <param name="_displayName">The display name</param>
        public Variable(string _name, string _displayName)
        {
            this.name = _name;
            this.displayName = _displayName;
        }

        /// <summary>
        /// Create a new instance of the Variable class
        /// </summary>
        /// <param name="_var">The variable to copy</param>
        public Variable(Variable _var)
        {
            // Every field is copied, including IsPersonalInformation, so a clone is a full copy.
            // Any new field must also be added here.
            this.name = _var.name;
            this.shortName = _var.shortName;
            this.displayName = _var.displayName;
            this.dollarName = _var.dollarName;
            this.fieldLength = _var.fieldLength;
            this.isSqlBase = _var.isSqlBase;
            this.sqlFieldName = _var.sqlFieldName;
            this.sqlTableName = _var.sqlTableName;
            this.IsPersonalInformation = _var.IsPersonalInformation;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the name of the variable
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets or sets the short name of the variable
        /// </summary>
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

        /// <summary>
        /// Gets or sets the display name of the variable
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }

        /// <summary>
        /// Gets or sets the dollar name of the variable
        /// </summary>
        public string DollarName
        {
            get
            {
                return this.dollarName;
            }
            set
            {
                this.dollarName = value;
            }
        }

        /// <summary>
        /// Gets or sets the length of the field associated with the variable
        /// </summary>
        public int FieldLength
        {
            get
            {
                return this.fieldLength;
            }
            set
            {
                this.fieldLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the database field of the variable associated with the sql field
        /// </summary>
        public string SqlFieldName
        {
            get
            {
                return this.sqlFieldName;
            }
            set
            {
                this.sqlFieldName = value;
            }
        }

        /// <summary>
        /// Gets or sets the database field of the variable associated with the sql table
        /// </summary>
        public string SqlTableName
        {
            get
            {
                return this.sqlTableName;
            }
            set
            {
                this.sqlTableName = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the variable is sql base
        /// </summary>
        public bool IsSqlBase
        {
            get
            {
                return this.isSqlBase;
            }
            set
            {
                this.isSqlBase = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the variable contains the personal informations
        /// </summary>
        public bool IsPersonalInformation { get; set; }

        #endregion

        /// <summary>
        /// Clones the current variable
        /// </summary>
        /// <returns>The new clone</returns>
        public Variable Clone()
        {
            // Because this method is not virtual, calling Clone through a Variable reference
            // always uses this copy constructor and returns a base Variable, even when the object
            // is a subclass.
            return new Variable(this);
        }
    }//end class definition
}
