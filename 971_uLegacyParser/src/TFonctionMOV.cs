/*
 * Takes a numeric value and one or more question operands, writes the value as text into each
 * question at that question's current row, and pushes the value back as the result. The value lies
 * beneath the questions, so it is read first from a copy of the stack.
 */
using Borland.Vcl.Units;
using uLegacyParser.Units;

namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionMOV : TFonction
  {
    //  -- -------------------------------------------------------------------
    public TFonctionMOV()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 77, 79, 86 }, FValeur.Data, 4);
      FMinArguments = (byte) 2;
      FMaxArguments = 5000;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      int I;
      int S;
      int Rangee;
      int A;
      IQuestionnaireVariable QuesAffecter;

      TParseurPile PileTempo = new TParseurPile();
      ParseurPile.ImagePile(ref PileTempo);
      for (A = 1, S = NombreArguments - 1; S >= A; S--)
      {
        QuesAffecter = PileTempo.OperandeQuestion;
      }
      double AValeur = PileTempo.OperandeDouble;
      PileTempo.Free();

      // Pops the same NombreArguments - 1 questions from the real stack; with 4 arguments, three
      // questions receive the value.
      for (A = 1, S = NombreArguments - 1; S >= A; S--)
      {
        QuesAffecter = ParseurPile.OperandeQuestion;
        Rangee = ParseurPile.LeRepondant.GetCurrentRow(QuesAffecter.GetName());
        // FloatToStr turns the number into text, so the stored answer is a string rendering of
        // AValeur.
        ParseurPile.LeRepondant.SetAnswer(QuesAffecter.GetName(), Rangee, SysUtils.FloatToStr(AValeur));
        string LaReponse = ParseurPile.LeRepondant.GetAnswer(QuesAffecter.GetName(), Rangee);
      }

      // Removes the value operand so that AValeur can be pushed in its place.
      I = (int)ParseurPile.OperandeDouble;
      ParseurPile.OperandeDouble = AValeur;
    }
  }
}
