/*
 * Copies the answer slots of a source question into one or more target questions, slot by slot.
 * For each target, copying stops at the smaller of the two questions' maximum answer counts. The
 * source is the deepest question operand, found by popping all of them from a copy of the stack;
 * the targets are then popped from the real stack.
 */
using uLegacyParser.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionMVC : TFonction
  {
    //  -- -------------------------------------------------------------------
    public TFonctionMVC()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 77, 86, 67 }, FValeur.Data, 4);
      FMinArguments = (byte) 2;
      FMaxArguments = 5000;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      string SValeur = null;
      int I;
      int Indice;
      int MaxRangee;
      int S;
      int Rangee;
      int A;
      IQuestionnaireVariable QuesEnregistrer = null, QuestionLue;

      TParseurPile PileTempo = new TParseurPile();
      ParseurPile.ImagePile(ref PileTempo);
      for (A = 1, S = NombreArguments; S >= A; S--)
      {
        QuesEnregistrer = PileTempo.OperandeQuestion;
      }
      PileTempo.Free();

      Rangee = ParseurPile.LeRepondant.GetCurrentRow(QuesEnregistrer.GetName());
      MaxRangee = QuesEnregistrer.GetMaxAnswerCount();
      for (A = 1, S = NombreArguments - 1; S >= A; S--)
      {
        QuestionLue = ParseurPile.OperandeQuestion;
        int Ligne = ParseurPile.LeRepondant.GetCurrentRow(QuestionLue.GetName());
        // For each target, the row used on both sides is the target's current row. Example: a
        // source maximum of 5 and a target maximum of 3 copy slots 1 to 3, then read slot 4 and
        // stop.
        for (Indice = 1; Indice <= MaxRangee; Indice++)
        {
          SValeur = ParseurPile.LeRepondant.GetAnswer(QuesEnregistrer.GetName(), Ligne, Indice);
          if (Indice <= QuestionLue.GetMaxAnswerCount())
          {
            ParseurPile.LeRepondant.SetAnswer(QuestionLue.GetName(), Ligne, Indice, SValeur);
          }
          else 
          {
            break;
          }
        }
      }
      // Removes the source operand left beneath the targets.
      I = (int)ParseurPile.OperandeDouble;
      // SValeur holds the last value read, which after a break is the first slot not copied. The
      // pushed result is 1 when that value is non-empty, otherwise 0.
      if ((SValeur != null) && (SValeur.Length > 0))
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
