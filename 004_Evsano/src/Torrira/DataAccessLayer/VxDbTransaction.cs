/*
 * Wraps an IDbTransaction so callers can commit, roll back and dispose it, while every member
 * tolerates a missing transaction. With none, Commit, Rollback and Dispose do nothing, and the
 * properties return null or Unspecified.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

#endregion

namespace Torrira.DataAccessLayer
{
	/// <summary>
	/// Summary description for VxDbTransaction.
	/// </summary>
	public class VxDbTransaction : IDbTransaction, IDisposable
	{
	#region Private Fields

		private IDbTransaction		_DbTransaction;

		#endregion

		#region Constructors

		internal VxDbTransaction()
		{
			_DbTransaction = null;
		}

		internal VxDbTransaction(IDbTransaction dbtransac)
		{
			_DbTransaction = dbtransac;
		}

		#endregion

		#region Public Properties

		internal IDbTransaction Transaction
		{
			get
			{
				return _DbTransaction;
			}
		}

		/// <summary>
		/// Connection
		/// </summary>
		public VxDbConnection Connection
		{
			get
			{
				// Each read wraps the connection in a new VxDbConnection, so two reads give two
				// distinct objects over the same connection.
				if (_DbTransaction != null )
					return new VxDbConnection(_DbTransaction.Connection);
				return null;
			}
		}

		/// <summary>
		/// Returns the underlying connection
		/// (to satisfy requirements of IDbTransaction interface)
		/// </summary>
		IDbConnection IDbTransaction.Connection
		{
			// The explicit interface form hands back the raw provider connection instead of a
			// wrapper.
			get
			{
				if (_DbTransaction != null )
					return _DbTransaction.Connection;
				return null;
			}
		}

		/// <summary>
		/// IsolationLevel
		/// </summary>
		public IsolationLevel IsolationLevel
		{
			get
			{
				if (_DbTransaction != null )
					return _DbTransaction.IsolationLevel;
				return IsolationLevel.Unspecified;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Commit
		/// </summary>
		public void Commit()
		{
			if (_DbTransaction != null )
				_DbTransaction.Commit();
		}

		/// <summary>
		/// Rollback
		/// </summary>
		public void Rollback()
		{
			if (_DbTransaction != null )
				_DbTransaction.Rollback();
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			// Forwards to the wrapped transaction. The reference is kept afterwards, so later
			// calls still reach the disposed object.
			if (_DbTransaction != null )
				_DbTransaction.Dispose();
		}
		#endregion

	}
}
