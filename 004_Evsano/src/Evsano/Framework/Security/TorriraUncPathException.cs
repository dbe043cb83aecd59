using System;
using System.Security;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Evsano.Framework.Security
{
	/// <summary>
	/// The exception that is thrown when an input path contains an invalid UNC 
	/// prefix.
	/// </summary>
	[Serializable]
	public class TorriraUncPathException : Exception 
	{
		/// <summary>
		/// Initializes a new instance of the TorriraUncPathException class
		/// with a specified error message.
		/// </summary>
		/// <param name="message">
		/// The error message that explains the reason for the exception.
		/// </param>
		public TorriraUncPathException(string message) : base(message) 
		{
		}

		/// <summary>
		/// Creates and initializes a new instance of the TorriraUncPathException 
		/// class.
		/// </summary>
		public TorriraUncPathException() 
		{
		}

		/// <summary>
		/// Initializes a new instance of the TorriraUncPathException class 
		/// with a specified error message and a reference to the inner 
		/// exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">
		/// The error message that explains the reason for the exception.
		/// </param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception. If the 
		/// innerException parameter is not a null reference(Nothing in 
		/// Visual Basic), the current exception is raised in a catch block 
		/// that handles the inner exception.
		/// </param>
		public TorriraUncPathException(string message, Exception innerException) : base(message, innerException) 
		{
		}

		/// <summary>
		/// Initializes a new instance of the TorriraUncPathException class
		/// with serialized data.
		/// </summary>
		/// <param name="serializationInfo">
		/// The object that holds the serialized object data.
		/// </param>
		/// <param name="streamingContext">
		/// The contextual information about the source or destination.
		/// </param>
		protected TorriraUncPathException(SerializationInfo serializationInfo, StreamingContext streamingContext) 
		{
		}
	}
}
