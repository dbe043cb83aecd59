/*
 * Wraps a provider command builder (SqlCommandBuilder, OracleCommandBuilder or
 * OleDbCommandBuilder), stored as an untyped object and selected by VxDbType at construction. Each
 * member switches on _DbType to cast _builder back to its concrete class and forward the call.
 * With no builder or an unlisted type, getters return fixed fallbacks and the other members do
 * nothing. The provider builders derive their SQL from an adapter's select command, so an adapter
 * has to be attached, either through the constructor or through DataAdapter, before the delete,
 * insert and update getters are useful. Their results come back as VxDbCommand, built through its
 * internal constructor with this builder's provider type.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;

namespace Torrira.Common.DataAccessLayer
{
    public class VxDbCommandBuilder
    {
        /// <summary>
        /// Set once at construction. It must match the class held in _builder, because every cast
        /// in this type relies on it.
        /// </summary>
        private VxDbType _DbType;
        /// <summary>
        /// The wrapper most recently assigned as the adapter. The provider builder can hold a
        /// different adapter (see the DataAdapter setter).
        /// </summary>
        private VxDataAdapter _adapter;
        /// <summary>
        /// Held as object because the three provider builders share no typed field here. It is null
        /// when the type is unsupported or the default constructor was used.
        /// </summary>
        private object _builder;

        /// <summary>
        /// Leaves _builder null, and nothing in this type creates one later. Apart from storing an
        /// adapter, every member of such an instance returns its fallback or does nothing.
        /// </summary>
        public VxDbCommandBuilder()
        {
            this._DbType = VxDbType.Undefined;
            this._adapter = null;
            this._builder = null;
        }

        /// <summary>
        /// Creates a builder with no adapter attached. One can be supplied afterwards through
        /// DataAdapter.
        /// </summary>
        public VxDbCommandBuilder(VxDbType databaseType)
        {
            this._DbType = databaseType;
            this._adapter = null;

            switch (this._DbType)
            {
                case VxDbType.Sql:
                    this._builder = new SqlCommandBuilder();
                    break;
                case VxDbType.Oracle:
                    this._builder = new OracleCommandBuilder();
                    break;
                case VxDbType.Access:
                    this._builder = new OleDbCommandBuilder();
                    break;
                default:
                    this._builder = null;
                    break;
            }
        }

        /// <summary>
        /// adapter must not be null, because its DatabaseType is read first. Its DataAdapter must
        /// be the provider class matching that type, or the cast throws InvalidCastException.
        /// Example: a VxDataAdapter reporting Oracle must hold an OracleDataAdapter.
        /// </summary>
        public VxDbCommandBuilder(VxDataAdapter adapter)
        {
            this._DbType = adapter.DatabaseType;
            this._adapter = adapter;

            switch (this._DbType)
            {
                case VxDbType.Sql:
                    this._builder = new SqlCommandBuilder((SqlDataAdapter)adapter.DataAdapter);
                    break;
                case VxDbType.Oracle:
                    this._builder = new OracleCommandBuilder((OracleDataAdapter)adapter.DataAdapter);
                    break;
                case VxDbType.Access:
                    this._builder = new OleDbCommandBuilder((OleDbDataAdapter)adapter.DataAdapter);
                    break;
                default:
                    this._builder = null;
                    break;
            }
        }

        public VxDataAdapter DataAdapter
        {
            get { return this._adapter; }
            set
            {
                // The provider builder is handed the adapter only while no wrapper is stored. Once
                // a non-null adapter is stored, including one from the constructor, later
                // assignments change only _adapter and the builder keeps its earlier adapter.
                // Assigning null clears _adapter without detaching the builder, and the next
                // non-null value is forwarded again.
                if (this._adapter == null && value != null && this._builder != null)
                {
                    switch (this._DbType)
                    {
                        case VxDbType.Sql:
                            ((SqlCommandBuilder)this._builder).DataAdapter = (SqlDataAdapter)value.DataAdapter;
                            break;
                        case VxDbType.Oracle:
                            ((OracleCommandBuilder)this._builder).DataAdapter = (OracleDataAdapter)value.DataAdapter;
                            break;
                        case VxDbType.Access:
                            ((OleDbCommandBuilder)this._builder).DataAdapter = (OleDbDataAdapter)value.DataAdapter;
                            break;
                    }
                }

                this._adapter = value;
            }
        }

        /// <summary>
        /// Without a builder the getter reports OverwriteChanges as a fixed fallback, and the
        /// setter does nothing.
        /// </summary>
        public ConflictOption ConflictOptions
        {
            get
            {
                if (this._builder != null)
                {
                    switch (this._DbType)
                    {
                        case VxDbType.Sql:
                            return ((SqlCommandBuilder)this._builder).ConflictOption;
                        case VxDbType.Oracle:
                            return ((OracleCommandBuilder)this._builder).ConflictOption;
                        case VxDbType.Access:
                            return ((OleDbCommandBuilder)this._builder).ConflictOption;
                        default:
                            return ConflictOption.OverwriteChanges;
                    }
                }

                return ConflictOption.OverwriteChanges;
            }

            set
            {
                if (this._builder != null)
                {
                    switch (this._DbType)
                    {
                        case VxDbType.Sql:
                            ((SqlCommandBuilder)this._builder).ConflictOption = value;
                            break;
                        case VxDbType.Oracle:
                            ((OracleCommandBuilder)this._builder).ConflictOption = value;
                            break;
                        case VxDbType.Access:
                            ((OleDbCommandBuilder)this._builder).ConflictOption = value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns string.Empty rather than null when there is no builder, so callers cannot tell
        /// that case apart from an empty prefix.
        /// </summary>
        public string QuotePrefix
        {
            get
            {
                if (this._builder != null)
                {
                    switch (this._DbType)
                    {
                        case VxDbType.Sql:
                            return ((SqlCommandBuilder)this._builder).QuotePrefix;
                        case VxDbType.Oracle:
                            return ((OracleCommandBuilder)this._builder).QuotePrefix;
                        case VxDbType.Access:
                            return ((OleDbCommandBuilder)this._builder).QuotePrefix;
                        default:
                            break;
                    }
                }

                return string.Empty;
            }

            set
            {
                if (this._builder != null)
                {
                    switch (this._DbType)
                    {
                        case VxDbType.Sql:
                            ((SqlCommandBuilder)this._builder).QuotePrefix = value;
                            break;
                        case VxDbType.Oracle:
                            ((OracleCommandBuilder)this._builder).QuotePrefix = value;
                            break;
                        case VxDbType.Access:
                            ((OleDbCommandBuilder)this._builder).QuotePrefix = value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same casts and fallbacks as QuotePrefix.
        /// </summary>
        public string QuoteSuffix
        {
            get
            {
                if (this._builder != null)
                {
                    switch (this._DbType)
                    {
                        case VxDbType.Sql:
                            return ((SqlCommandBuilder)this._builder).QuoteSuffix;
                        case VxDbType.Oracle:
                            return ((OracleCommandBuilder)this._builder).QuoteSuffix;
                        case VxDbType.Access:
                            return ((OleDbCommandBuilder)this._builder).QuoteSuffix;
                        default:
                            break;
                    }
                }

                return string.Empty;
            }

            set
            {
                if (this._builder != null)
                {
                    switch (this._DbType)
                    {
                        case VxDbType.Sql:
                            ((SqlCommandBuilder)this._builder).QuoteSuffix = value;
                            break;
                        case VxDbType.Oracle:
                            ((OracleCommandBuilder)this._builder).QuoteSuffix = value;
                            break;
                        case VxDbType.Access:
                            ((OleDbCommandBuilder)this._builder).QuoteSuffix = value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes only the provider builder. The reference in _builder and the adapter wrapper
        /// are both kept.
        /// </summary>
        public void Dispose()
        {
            if (this._builder != null)
            {
                switch (this._DbType)
                {
                    case VxDbType.Sql:
                        ((SqlCommandBuilder)this._builder).Dispose();
                        break;
                    case VxDbType.Oracle:
                        ((OracleCommandBuilder)this._builder).Dispose();
                        break;
                    case VxDbType.Access:
                        ((OleDbCommandBuilder)this._builder).Dispose();
                        break;
                }
            }
        }

        public static void DeriveParameters(VxDbCommand command)
        {
        }

        /// <summary>
        /// Asks the provider builder to generate the DELETE command from the attached adapter. The
        /// result is wrapped with this builder's _DbType, which keeps the wrapper's casts
        /// consistent with the command's class. Null is returned when there is no builder or the
        /// type is unlisted.
        /// </summary>
        public VxDbCommand GetDeleteCommand()
        {
            if (this._builder != null)
            {
                IDbCommand command = null;

                switch (this._DbType)
                {
                    case VxDbType.Sql:
                        command = ((SqlCommandBuilder)this._builder).GetDeleteCommand();
                        break;
                    case VxDbType.Oracle:
                        command = ((OracleCommandBuilder)this._builder).GetDeleteCommand();
                        break;
                    case VxDbType.Access:
                        command = ((OleDbCommandBuilder)this._builder).GetDeleteCommand();
                        break;
                }

                if (command != null)
                {
                    return new VxDbCommand(this._DbType, command);
                }
            }

            return null;
        }

        /// <summary>
        /// Follows the same path as GetDeleteCommand, for the INSERT command.
        /// </summary>
        public VxDbCommand GetInsertCommand()
        {
            if (this._builder != null)
            {
                IDbCommand command = null;

                switch (this._DbType)
                {
                    case VxDbType.Sql:
                        command = ((SqlCommandBuilder)this._builder).GetInsertCommand();
                        break;
                    case VxDbType.Oracle:
                        command = ((OracleCommandBuilder)this._builder).GetInsertCommand();
                        break;
                    case VxDbType.Access:
                        command = ((OleDbCommandBuilder)this._builder).GetInsertCommand();
                        break;
                }

                if (command != null)
                {
                    return new VxDbCommand(this._DbType, command);
                }
            }

            return null;
        }

        /// <summary>
        /// Follows the same path as GetDeleteCommand, for the UPDATE command.
        /// </summary>
        public VxDbCommand GetUpdateCommand()
        {
            if (this._builder != null)
            {
                IDbCommand command = null;

                switch (this._DbType)
                {
                    case VxDbType.Sql:
                        command = ((SqlCommandBuilder)this._builder).GetUpdateCommand();
                        break;
                    case VxDbType.Oracle:
                        command = ((OracleCommandBuilder)this._builder).GetUpdateCommand();
                        break;
                    case VxDbType.Access:
                        command = ((OleDbCommandBuilder)this._builder).GetUpdateCommand();
                        break;
                }

                if (command != null)
                {
                    return new VxDbCommand(this._DbType, command);
                }
            }

            return null;
        }

        /// <summary>
        /// Forwards to the provider builder so that the commands it generates next are rebuilt from
        /// the adapter's select command, for example after the SELECT text has changed.
        /// </summary>
        public void RefreshSchema()
        {
            if (this._builder != null)
            {
                switch (this._DbType)
                {
                    case VxDbType.Sql:
                        ((SqlCommandBuilder)this._builder).RefreshSchema();
                        break;
                    case VxDbType.Oracle:
                        ((OracleCommandBuilder)this._builder).RefreshSchema();
                        break;
                    case VxDbType.Access:
                        ((OleDbCommandBuilder)this._builder).RefreshSchema();
                        break;
                }
            }
        }
    }
}
