/*
 * Gives TVariableSystemeDCollectMode a metaclass that hides the one declared in TVariableSysteme.
 * Each metaclass object stores the instance type handle and a parent metaclass. The static
 * constructor makes the single shared instance, then runs the outer type's static constructor.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDCollectMode : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDCollectMode : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDCollectMode()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDCollectMode).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDCollectMode()
			{
				ia = new MetaTVariableSystemeDCollectMode();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDCollectMode).TypeHandle);
			}
			
			/// <summary>
			/// Overrides the inherited factory so that it builds a new
			/// TVariableSystemeDCollectMode.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDCollectMode();
				return i;
			}
		}
	}
}
