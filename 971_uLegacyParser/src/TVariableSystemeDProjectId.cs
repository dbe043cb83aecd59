/*
 * Gives TVariableSystemeDProjectId a metaclass that hides the one declared in TVariableSysteme.
 * Each metaclass object stores the instance type handle and a parent metaclass. The static
 * constructor makes the single shared instance, then runs the outer type's static constructor.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDProjectId : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDProjectId : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDProjectId()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDProjectId).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDProjectId()
			{
				hz = new MetaTVariableSystemeDProjectId();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDProjectId).TypeHandle);
			}
			
			/// <summary>
			/// Overrides the inherited factory so that it builds a new TVariableSystemeDProjectId.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDProjectId();
				return i;
			}
		}
	}
}
