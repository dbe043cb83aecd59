/*
 * Gives TVariableSystemeDD its own metaclass, hiding the inherited TVariableSysteme one.
 * Construction records the type handle and a parent metaclass, and the static constructor creates
 * the shared instance before forcing TVariableSystemeDD's static initialization.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDD : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDD : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDD()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDD).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDD()
			{
				hq = new MetaTVariableSystemeDD();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDD).TypeHandle);
			}
			
			/// <summary>
			/// Each call returns a fresh TVariableSystemeDD, typed as object.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDD();
				return i;
			}
		}
	}
}
