/*
 * Gives TVariableSystemeDS its own metaclass, hiding the inherited TVariableSysteme one.
 * Construction records the type handle and a parent metaclass, and the static constructor creates
 * the shared instance before forcing TVariableSystemeDS's static initialization.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDS : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDS : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDS()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDS).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDS()
			{
				hx = new MetaTVariableSystemeDS();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDS).TypeHandle);
			}
			
			/// <summary>
			/// Each call returns a fresh TVariableSystemeDS, typed as object.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDS();
				return i;
			}
		}
	}
}
