/*
 * String list of TOperateur objects keyed by each operator's Valeur and read through the 1-based
 * Operateur indexer. Dispose frees every stored operator, so the list owns them.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using uLegacyParser.Units;
namespace  uLegacyParser
{
	internal class TListOperateur : TStringList, IDisposable
	{

		protected internal bool Disposed_;

		/// <summary>
		/// Index i is 1-based and maps to slot i − 1. A null slot, or one holding a different type,
		/// returns null.
		/// </summary>
		protected internal TOperateur GetOperateur(int i)
		{
			TOperateur Result;
			if (base.get_Objects(i - 1) is TOperateur)
			{
				try
				{
					Result = (TOperateur)(base.get_Objects(i - 1));
				}
				catch (Exception anExceptionobject)
				{
					object E = anExceptionobject is RuntimeWrappedException wrappedException ? wrappedException.WrappedException : anExceptionobject;
					Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E;
					Result = null;
					Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
				}
			}
			else
			{
				Result = null;
			}
			return Result;
		}

		protected internal void SetOperateur(int i, TOperateur value)
		{
			// Writes outside 1..Count are dropped without an error.
			if (i <= 0 || i > Count)
			{
				return;
			}
			base.set_Objects(i - 1, value);
		}

		protected internal int GetTaille()
		{
			int result = Count;
			return result;
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				int index;
				int NbItems = Count;
				// The loop frees operators 1 through Count but leaves them in the list.
				for (index = 1; index <= NbItems; index++)
				{
					this[index].Free();
				}
				Disposed_ = true;
			}
		}

		public void AddOperateur(TOperateur value)
		{
			// The key is built from the operator's Valeur by __n433a4fb8f6cf7cb9320e9275, so + and
			// − are keyed by their constructor-set bytes.
			AddObject(Borland.Delphi.Units.System.__n433a4fb8f6cf7cb9320e9275(value.Valeur.Data), value);
		}

		[IndexerName("Operateur")]
		[Browsable(false)]
		public TOperateur this[int i]
		{
			get
			{
				TOperateur result = GetOperateur(i);
				return result;
			}
			set
			{
				SetOperateur(i, value);
			}
		}

		[Browsable(false)]
		public int Taille
		{
			get
			{
				int result = GetTaille();
				return result;
			}
		}

		static TListOperateur()
		{
			RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
		}
	}
}
