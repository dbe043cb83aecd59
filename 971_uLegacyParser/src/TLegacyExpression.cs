/*
 * Gives TLegacyExpression a metaclass object. Its static constructor keeps one shared instance and
 * forces TLegacyExpression's static initialization, and CreateInstance builds expressions on
 * request.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi;


	internal partial class TLegacyExpression : ILegacyExpression, IDisposable
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public class MetaTLegacyExpression : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			
			public MetaTLegacyExpression()
			{
				FInstanceTypeHandle = typeof(TLegacyExpression).TypeHandle;
			}
			
			static MetaTLegacyExpression()
			{
				ie = new MetaTLegacyExpression();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TLegacyExpression).TypeHandle);
			}
			
			/// <summary>
			/// Equation goes unchanged to the TLegacyExpression constructor, and the new expression
			/// comes back typed as object.
			/// </summary>
			public virtual object CreateInstance(TEquation Equation)
			{
				object i = new TLegacyExpression(Equation);
				return i;
			}
		}
	}
}
