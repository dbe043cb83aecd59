/*
 * Pops two question operands: a looped question to fill, then a question holding coded answers. It
 * spreads those codes into the looped question by position: each code's 1-based place in the coded
 * question's choice list selects the row that receives it. Rows are cleared first, so only the
 * codes present remain. The pushed result is 1.0.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using uLegacyParser.Units;


namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionFSR : TFonctionMatrice 
  {

    //  -- -------------------------------------------------------------------
    public TFonctionFSR()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 70, 83, 82 }, FValeur.Data, 4);
      FMinArguments = (byte) 2;
      FMaxArguments = (byte) 2;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      IQuestionnaireVariable QMatrice = ParseurPile.OperandeQuestion;
      IQuestionnaireVariable QuestionPrecodee = ParseurPile.OperandeQuestion;
      int Rangee;
      int I;
      int Indice;
      int MaxIndiceMatrice;
      int MaxIndicePrecode;
      string sPrecode;
      string Precode;
      bool Trouver;

      Trouver = true;
      MaxIndiceMatrice = QMatrice.GetLoopSize();
      // Clearing stops at the smaller of the choice count and the loop size. For example, 5
      // choices and a loop of 3 clear rows 1 to 3.
      MaxIndicePrecode = Borland.Vcl.Units.Math.Min(QuestionPrecodee.GetChoiceCount(), MaxIndiceMatrice);
      for (I = 1; I <= MaxIndicePrecode; I++)
      {
        ParseurPile.LeRepondant.SetAnswer(QMatrice.GetName(), I, "");
      }

      for (Rangee = 1; Rangee <= QuestionPrecodee.GetMaxAnswerCount(); Rangee++)
      {
        sPrecode = ParseurPile.LeRepondant.GetAnswer(QuestionPrecodee.GetName(), 1, Rangee);
        Precode = SysUtils.Trim(sPrecode);
        Indice = 0;
        if (!string.IsNullOrEmpty(Precode))
        {
          // Ordinal search for the trimmed code in the choice list; Indice stays 0 when nothing
          // matches. Example: codes "A", "B", "C" and the answer " B " give Indice 2.
          for (I = 0; I <= QuestionPrecodee.GetChoiceCount() - 1; I++)
          {
            if (string.CompareOrdinal(QuestionPrecodee.GetChoiceCode(I), Precode) == 0)
            {
              Indice = I + 1;
              break;
            }
          }

          // Unmatched codes and positions beyond the loop size are skipped, so every written row
          // lies within the range cleared above.
          if (((Indice > 0)) && (Indice <= MaxIndiceMatrice))
          {
            ParseurPile.LeRepondant.SetAnswer(QMatrice.GetName(), Indice, Precode);
          }
        }
      }

      if (Trouver)
      {
        ParseurPile.OperandeDouble = 1.0f;
      }
      else
      {
        ParseurPile.OperandeDouble = 0.0f;
      }
    }
  }
}
