/*
 * Exception types for ANTLR errors. ANTLRException derives from System.Exception, and
 * ANTLRPanicException extends it. Both are serializable, and each offers an empty, a message and a
 * message-with-inner constructor.
 */
using System;

namespace antlr
{
	using System;
	

	/// <summary>base ANTLR exception class </summary>
    [Serializable]
    public class ANTLRException : System.Exception
	{
		public ANTLRException() : base()
		{}
        
		public ANTLRException(String s) : base(s)
		{}

        public ANTLRException(String s, Exception inner) : base(s, inner)
        { }
    }

    [Serializable]
    public class ANTLRPanicException : ANTLRException
	{
		public ANTLRPanicException() : base()
		{}
		public ANTLRPanicException(String s) : base(s)
		{}
        public ANTLRPanicException(String s, Exception inner) : base(s, inner)
        { }
    }
}
