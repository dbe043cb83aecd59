using System.Data;


namespace Torrira.Common.DataAccessLayer
{
    /// <summary>
    /// Define the Database transaction class that encapsulates the underlying transaction
    /// </summary>
    public class VxDbTransaction : IDbTransaction
    {

        /// <summary>
        /// Null when built by the parameterless constructor; every member then does nothing and
        /// returns its fallback.
        /// </summary>
        private IDbTransaction _DbTransaction;

        internal VxDbTransaction()
        {
            _DbTransaction = null;
        }
        internal VxDbTransaction(IDbTransaction dbtransac)
        {
            _DbTransaction = dbtransac;
        }

        internal IDbTransaction Transaction
        {
            get
            {
                return _DbTransaction;
            }
        }
        /// <summary>
        /// gets the connection object asscociated with the transaction
        /// </summary>
        public VxDbConnection Connection
        {
            get
            {
                // Each call wraps the provider connection in a new VxDbConnection, so two calls
                // give two distinct wrapper objects.
                if (_DbTransaction != null)
                    return new VxDbConnection(_DbTransaction.Connection);
                return null;
            }
        }

        /// <summary>
        /// Explicit interface member that hands back the raw provider connection without a wrapper.
        /// </summary>
        IDbConnection IDbTransaction.Connection
        {
            get
            {
                if (_DbTransaction != null)
                    return _DbTransaction.Connection;
                return null;
            }
        }
        /// <summary>
        /// gets the isolation level for the transaction
        /// </summary>
        public IsolationLevel IsolationLevel
        {
            get
            {
                if (_DbTransaction != null)
                    return _DbTransaction.IsolationLevel;
                // Unspecified here means there is no inner transaction, not the isolation level in
                // use.
                return IsolationLevel.Unspecified;
            }
        }
        /// <summary>
        /// Commit the transaction.
        /// </summary>
        public void Commit()
        {
            // Commit, Rollback and Dispose do nothing when there is no inner transaction, so
            // calling them cannot throw NullReferenceException.
            if (_DbTransaction != null)
                _DbTransaction.Commit();
        }
        /// <summary>
        /// Rollback the transaction
        /// </summary>
        public void Rollback()
        {
            if (_DbTransaction != null)
                _DbTransaction.Rollback();
        }

        /// <summary>
        /// Dispose the transaction object.
        /// </summary>
        public void Dispose()
        {
            if (_DbTransaction != null)
                _DbTransaction.Dispose();
        }


    }

}
