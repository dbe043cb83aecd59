/*
 * Gives TVariableSystemeDV its own metaclass, hiding the inherited TVariableSysteme one.
 * Construction records the type handle and a parent metaclass, and the static constructor creates
 * the shared instance before forcing TVariableSystemeDV's static initialization.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDV : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDV : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDV()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDV).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDV()
			{
				hv = new MetaTVariableSystemeDV();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDV).TypeHandle);
			}
			
			/// <summary>
			/// Each call returns a fresh TVariableSystemeDV, typed as object.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDV();
				return i;
			}
		}
	}
}
