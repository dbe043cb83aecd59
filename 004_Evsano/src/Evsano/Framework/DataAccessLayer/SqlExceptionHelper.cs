/*
 * Answers whether a SqlException, given directly or as the inner exception of an UpdateException,
 * carries a particular error number. HasCode looks through every SqlError in the Errors
 * collection, not only the exception's own Number.
 */
using System.Data;
using System.Data.SqlClient;

namespace Evsano.Framework.DataAccessLayer
{
	public class SqlExceptionHelper
	{
		public SqlException SqlException { get; private set; }

		public SqlExceptionHelper(SqlException exception)
		{
			SqlException = exception;
		}

		/// <summary>
		/// If the inner exception is not a SqlException, SqlException is left null, so check
		/// IsSqlException before calling the instance HasCode.
		/// </summary>
		public SqlExceptionHelper(UpdateException exception) 
			: this((exception.InnerException as SqlException))
		{
			
		}

		public bool IsSqlException
		{
			get { return SqlException != null; }
		}

		public bool HasCode(int errorNumber)
		{
			// Any int is cast to SqlErrorCode, even one with no named member.
			return HasCode((SqlErrorCode) errorNumber);
		}

		public bool HasCode(SqlErrorCode sqlErrorCode)
		{
			return HasCode(SqlException.Errors, sqlErrorCode);
		}

		private bool HasCode(SqlErrorCollection errors, SqlErrorCode errorNumber)
		{
			foreach (object error in errors)
			{
				if (((SqlError) error).Number == (int) errorNumber)
				{
					return true;
				}
			}

			return false;
		}

		public static bool HasCode(SqlException exception, SqlErrorCode errorCode)
		{
			foreach (object error in exception.Errors)
			{
				if (((SqlError) error).Number == (int)errorCode)
				{
					return true;
				}
			}

			return false;
		}

		public enum SqlErrorCode
		{
			ForeignKeyViolation = 547,
			Database_Exist = 1801,
			DuplicateKey = 2601
		}
	}
}
