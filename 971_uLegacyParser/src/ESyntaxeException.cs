/*
 * Gives ESyntaxeException a metaclass object that creates its instances on request. The static
 * constructor builds one shared MetaESyntaxeException and then runs ESyntaxeException's own static
 * constructor. Each CreateInstance overload passes its arguments to the matching exception
 * constructor.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class ESyntaxeException : EParserException
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public partial class MetaESyntaxeException : EParserException.h
		{
			
			public MetaESyntaxeException()
			{
				FInstanceTypeHandle = typeof(ESyntaxeException).TypeHandle;
				FClassParent = EParserException.h.ed;
			}
			
			static MetaESyntaxeException()
			{
				ib = new MetaESyntaxeException();
				// RunClassConstructor does nothing if the outer type's static constructor has
				// already run, so this call is harmless on repeat.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ESyntaxeException).TypeHandle);
			}
			
			public virtual object CreateInstance()
			{
				object i = new ESyntaxeException();
				return i;
			}
			
			public virtual object CreateInstance(string message)
			{
				object i = new ESyntaxeException(message);
				return i;
			}
			
			public virtual object CreateInstance(string message, System.Exception innerException)
			{
				object i = new ESyntaxeException(message, innerException);
				return i;
			}
		}
	}
}
