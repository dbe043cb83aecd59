/*
 * String list that mainly holds TQuestion objects keyed by their Valeur, which is the bound
 * variable's name when one is set. It can also hold a TStringList under an alias. Access is
 * 1-based through the LaQuestion indexer, and the list frees the questions it holds.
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
	internal class TListQuestion : TStringList, IDisposable
	{

		protected internal bool Disposed_;

		/// <summary>
		/// i is 1-based. Slots holding a TStringList added by AddAliasEtCode, or null, return null.
		/// </summary>
		protected internal TQuestion GetLaQuestion(int i)
		{
			TQuestion Result;
			if (base.get_Objects(i - 1) is TQuestion)
			{
				try
				{
					Result = (TQuestion)(base.get_Objects(i - 1));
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

		protected internal void SetLaQuestion(int i, TQuestion value)
		{
			// An index outside 1..Count leaves the list untouched.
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
				// Each entry is freed by its 1-based index, and the entries themselves remain in
				// the list.
				for (index = 1; index <= NbItems; index++)
				{
					this[index].Free();
				}
				Disposed_ = true;
			}
		}

		public void AddQuestion(TQuestion value)
		{
			// The key comes from Valeur, which goes through TQuestion's GetValeur override.
			AddObject(Borland.Delphi.Units.System.__n433a4fb8f6cf7cb9320e9275(value.Valeur.Data), value);
		}

		public void AddAliasEtCode(string Alias, TStringList Code)
		{
			// The alias and its TStringList share the list with the questions.
			AddObject(Alias, Code);
		}

		[IndexerName("LaQuestion")]
		[Browsable(false)]
		public TQuestion this[int i]
		{
			get
			{
				TQuestion result = GetLaQuestion(i);
				return result;
			}
			set
			{
				SetLaQuestion(i, value);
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

		/// <summary>
		/// Every question is freed and its slot set to null before the list is emptied, so the list
		/// can be reused, unlike after Dispose.
		/// </summary>
		public void ClearQuestions()
		{
			int index;
			int NbItems = Count;
			for (index = 1; index <= NbItems; index++)
			{
				this[index].Free();
				this[index] = null;
			}
			Clear();
		}

		static TListQuestion()
		{
			RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
		}
	}
}
