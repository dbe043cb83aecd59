/*
 * Base type for the syntax elements that a TParseurPile evaluation works on. It holds a 256-byte
 * value buffer (FValeur) and an integer priority, and its Execute does nothing until a subclass
 * overrides it. Valeur reads through the virtual GetValeur, so a subclass can change what an
 * element reports as its value. copie writes state into an existing element, while clone makes a
 * shallow copy. The static helper members forward to TObjectHelper.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using uLegacyParser.Units;
namespace  uLegacyParser
{
	internal partial class TElementSyntaxique : IDisposable
	{

		protected internal ShortString FValeur;

		protected internal int FPriorite;

		protected internal bool Disposed_;

		protected internal virtual ShortString GetValeur()
		{
			ShortString result = default;
			// Each call allocates a fresh 256-byte buffer and hands it, with FValeur.Data, to
			// __n09688b0716ad84475c4fbc4d, so callers never start from FValeur's own array.
			result.Data = new byte[256];
			Borland.Delphi.Units.System.__n09688b0716ad84475c4fbc4d(ref result.Data, FValeur.Data);
			return result;
		}

		public TElementSyntaxique()
		{
			FValeur.Data = new byte[256];
			// Byte 0 of a ShortString holds its length, so every element starts with an empty
			// value and priority 0 until a subclass constructor changes them.
			FValeur.Data[0] = 0;
			FPriorite = 0;
		}

		public virtual void Dispose()
		{
			// This only sets the flag because the base holds no resources. Subclasses check the
			// same flag before calling here.
			if (!Disposed_)
			{
				Disposed_ = true;
			}
		}

		public virtual void Execute(TParseurPile ParseurPile)
		{
		}

		/// <summary>
		/// The value bytes go through the helper and the priority is assigned directly. destination
		/// must be a TElementSyntaxique or the cast throws InvalidCastException.
		/// </summary>
		public virtual void copie(object destination)
		{
			Borland.Delphi.Units.System.__n09688b0716ad84475c4fbc4d(ref ((TElementSyntaxique)destination).FValeur.Data, FValeur.Data);
			((TElementSyntaxique)destination).FPriorite = FPriorite;
		}

		[Browsable(false)]
		public ShortString Valeur
		{
			// The getter calls the virtual GetValeur, so an override such as TQuestion's decides
			// what Valeur returns. The result again gets its own 256-byte buffer.
			get
			{
				ShortString result = default;
				result.Data = new byte[256];
				Borland.Delphi.Units.System.__n09688b0716ad84475c4fbc4d(ref result.Data, GetValeur().Data);
				return result;
			}
			set
			{
				// The incoming array is cloned first so the helper never receives the caller's
				// byte array.
				value.Data = (byte[])(value.Data.Clone());
				Borland.Delphi.Units.System.__n09688b0716ad84475c4fbc4d(ref FValeur.Data, value.Data);
			}
		}

		[Browsable(false)]
		public int Priorite
		{
			get
			{
				int result = FPriorite;
				return result;
			}
			set
			{
				FPriorite = value;
			}
		}

		public TElementSyntaxique clone()
		{
			// MemberwiseClone is shallow, and ShortString is a struct, so the clone's FValeur.Data
			// is the same array as the original's, unlike copie.
			TElementSyntaxique result = MemberwiseClone() as TElementSyntaxique;
			return result;
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(__na21253d601aa31a4612b438b))]
		public __na21253d601aa31a4612b438b ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// These static members take the instance as Self and pass straight through to
		/// TObjectHelper.
		/// </summary>
		[TMethod(4u)]
		public static string ClassName(f Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(f Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(__na21253d601aa31a4612b438b))]
		public static __na21253d601aa31a4612b438b ClassParent(f Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(f Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(f Self, __na21253d601aa31a4612b438b AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(f Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(f Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Forces the static constructor of uLegacyParser.Units.uLegacyParser to run before this
		/// type is first used.
		/// </summary>
		static TElementSyntaxique()
		{
			RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
		}
	}
}
