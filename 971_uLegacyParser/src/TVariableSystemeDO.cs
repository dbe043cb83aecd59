/*
 * Gives TVariableSystemeDO its own metaclass, hiding the inherited TVariableSysteme one.
 * Construction records the type handle and a parent metaclass, and the static constructor creates
 * the shared instance before forcing TVariableSystemeDO's static initialization.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDO : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDO : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDO()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDO).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDO()
			{
				hr = new MetaTVariableSystemeDO();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDO).TypeHandle);
			}
			
			/// <summary>
			/// Each call returns a fresh TVariableSystemeDO, typed as object.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDO();
				return i;
			}
		}
	}
}
