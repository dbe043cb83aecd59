/*
 * String list of TFonction objects keyed by each function's Valeur, with 1-based access through
 * the Fonction indexer. Dispose frees each stored function, so the list owns its entries.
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
	internal class TListFonction : TStringList, IDisposable
	{

		protected internal bool Disposed_;

		/// <summary>
		/// i is 1-based. A slot that holds null or anything other than a TFonction gives null.
		/// </summary>
		protected internal TFonction GetFonction(int i)
		{
			TFonction Result;
			if (base.get_Objects(i - 1) is TFonction)
			{
				try
				{
					Result = (TFonction)(base.get_Objects(i - 1));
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

		/// <summary>
		/// An index below 1 or above Count is silently ignored.
		/// </summary>
		protected internal void SetFonction(int i, TFonction value)
		{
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
				// Each entry is freed by its 1-based index. The entries stay in the list
				// afterwards.
				for (index = 1; index <= NbItems; index++)
				{
					this[index].Free();
				}
				Disposed_ = true;
			}
		}

		public void AddFonction(TFonction value)
		{
			// The key string is produced from the function's Valeur bytes by
			// __n433a4fb8f6cf7cb9320e9275.
			AddObject(Borland.Delphi.Units.System.__n433a4fb8f6cf7cb9320e9275(value.Valeur.Data), value);
		}

		[IndexerName("Fonction")]
		[Browsable(false)]
		public TFonction this[int i]
		{
			get
			{
				TFonction result = GetFonction(i);
				return result;
			}
			set
			{
				SetFonction(i, value);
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

		static TListFonction()
		{
			RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
		}
	}
}
