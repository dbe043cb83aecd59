/*
 * Syntax element bound to an IQuestionnaireVariable. When a variable is set, its name replaces the
 * stored bytes as the element's Valeur, so lists keyed by Valeur see that name. copie shares the
 * variable between copies and marks the copy as not allowed to destroy it. Dispose only drops the
 * reference.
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
	internal class TQuestion : TElementSyntaxique
	{

		protected internal IQuestionnaireVariable FQuestionQue;

		protected internal bool CanDestroyQuestionQue;

		/// <summary>
		/// Returns 0 when no variable is bound or when the conversion throws.
		/// </summary>
		protected internal double GetContenuDouble()
		{
			double Result = 0d;
			string S = default;
			if (FQuestionQue != null)
			{
				try
				{
					Result = SysUtils.StrToFloat(S);
				}
				catch (Exception anExceptionobject)
				{
					object E = anExceptionobject is RuntimeWrappedException wrappedException ? wrappedException.WrappedException : anExceptionobject;
					Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E;
					Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
				}
			}
			return Result;
		}

		protected internal void SetContenuDouble(double value)
		{
		}

		protected internal string GetContenuString()
		{
			string Result = "";
			_ = FQuestionQue;
			return Result;
		}

		protected internal void SetContenuString([In] string value)
		{
		}

		/// <summary>
		/// Without a variable, the stored FValeur is used. With one, GetName() is put into a fresh
		/// 256-byte buffer, with a limit of 255, by __nf957b88e6f47dace8bdf982e, and that buffer is
		/// handed on.
		/// </summary>
		protected internal override ShortString GetValeur()
		{
			ShortString result = default;
			result.Data = new byte[256];
			result.Data[0] = 0;
			if (FQuestionQue == null)
			{
				Borland.Delphi.Units.System.__n09688b0716ad84475c4fbc4d(ref result.Data, FValeur.Data);
			}
			else
			{
				ref byte[] target = ref result.Data;
				byte[] buffer;
				buffer = new byte[256];
				Borland.Delphi.Units.System.__nf957b88e6f47dace8bdf982e(ref buffer, 255, FQuestionQue.GetName());
				Borland.Delphi.Units.System.__n09688b0716ad84475c4fbc4d(ref target, buffer);
			}
			return result;
		}

		protected internal void SetQuestionQue(IQuestionnaireVariable value)
		{
			FQuestionQue = value;
		}

		public TQuestion()
		{
			FQuestionQue = null;
			// CanDestroyQuestionQue starts true, and only copies made by copie get false.
			CanDestroyQuestionQue = true;
		}

		public override void Dispose()
		{
			if (!Disposed_)
			{
				// The reference is dropped without disposing the variable, whatever
				// CanDestroyQuestionQue holds.
				FQuestionQue = null;
				base.Dispose();
				Disposed_ = true;
			}
		}

		public override void copie(object destination)
		{
			// The destination shares the same variable object, and setting its
			// CanDestroyQuestionQue to false marks it as not owning that variable.
			base.copie(destination);
			((TQuestion)destination).FQuestionQue = FQuestionQue;
			((TQuestion)destination).CanDestroyQuestionQue = false;
			Array.Copy(new byte[] { 3, 49, 50, 50 }, FValeur.Data, 4);
		}

		[Browsable(false)]
		public double ContenuDouble
		{
			get
			{
				double result = GetContenuDouble();
				return result;
			}
			set
			{
				SetContenuDouble(value);
			}
		}

		[Browsable(false)]
		public string ContenuString
		{
			get
			{
				string result = GetContenuString();
				return result;
			}
			[param: In]
			set
			{
				SetContenuString(value);
			}
		}

		[Browsable(false)]
		public IQuestionnaireVariable QuestionQue
		{
			get
			{
				IQuestionnaireVariable result = FQuestionQue;
				return result;
			}
			set
			{
				SetQuestionQue(value);
			}
		}

		public bool CanSkipCodeValidation()
		{
			// This delegates to the bound variable, so QuestionQue must be set or a
			// NullReferenceException follows.
			bool result = QuestionQue.CanSkipCodeValidation();
			return result;
		}

		static TQuestion()
		{
			RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
		}
	}
}
