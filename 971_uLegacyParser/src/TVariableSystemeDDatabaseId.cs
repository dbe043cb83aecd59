/*
 * Gives TVariableSystemeDDatabaseId a metaclass that hides the one declared in TVariableSysteme.
 * Each metaclass object stores the instance type handle and a parent metaclass. The static
 * constructor makes the single shared instance, then runs the outer type's static constructor.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDDatabaseId : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDDatabaseId : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDDatabaseId()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDDatabaseId).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDDatabaseId()
			{
				hy = new MetaTVariableSystemeDDatabaseId();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDDatabaseId).TypeHandle);
			}
			
			/// <summary>
			/// Overrides the inherited factory so that it builds a new TVariableSystemeDDatabaseId.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDDatabaseId();
				return i;
			}
		}
	}
}
