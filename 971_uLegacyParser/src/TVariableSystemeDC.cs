/*
 * Gives TVariableSystemeDC its own metaclass, hiding the inherited TVariableSysteme one.
 * Construction records the type handle and a parent metaclass, and the static constructor creates
 * the shared instance before forcing TVariableSystemeDC's static initialization.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDC : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDC : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDC()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDC).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDC()
			{
				hp = new MetaTVariableSystemeDC();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDC).TypeHandle);
			}
			
			/// <summary>
			/// Each call returns a fresh TVariableSystemeDC, typed as object.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDC();
				return i;
			}
		}
	}
}
