/*
 * Gives TVariableSystemeDH its own metaclass, hiding the inherited TVariableSysteme one.
 * Construction records the type handle and a parent metaclass, and the static constructor creates
 * the shared instance before forcing TVariableSystemeDH's static initialization.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDH : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDH : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDH()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDH).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDH()
			{
				ht = new MetaTVariableSystemeDH();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDH).TypeHandle);
			}
			
			/// <summary>
			/// Each call returns a fresh TVariableSystemeDH, typed as object.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDH();
				return i;
			}
		}
	}
}
