/*
 * Gives TVariableSystemeDZ its own metaclass, hiding the inherited TVariableSysteme one.
 * Construction records the type handle and a parent metaclass, and the static constructor creates
 * the shared instance before forcing TVariableSystemeDZ's static initialization.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDZ : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDZ : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDZ()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDZ).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDZ()
			{
				hu = new MetaTVariableSystemeDZ();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDZ).TypeHandle);
			}
			
			/// <summary>
			/// Each call returns a fresh TVariableSystemeDZ, typed as object.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDZ();
				return i;
			}
		}
	}
}
