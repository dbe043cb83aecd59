/*
 * Pops day, month and year operands, builds a calendar date with EncodeDate and pushes the number
 * of days between a fixed reference date and that date. Out-of-range or sentinel inputs, and dates
 * EncodeDate rejects, push -9.999999e+6 instead.
 */
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using uLegacyParser.Units;


namespace uLegacyParser {
  //  -- -------------------------------------------------------------------
  class TFonctionJUL : TFonction
  {
    //  -- -------------------------------------------------------------------
    public TFonctionJUL()
    {
      FPriorite = (byte) 100;
      System.Array.Copy(new byte[] { 3, 74, 85, 76 }, FValeur.Data, 4);
      FMinArguments = (byte) 3;
      FMaxArguments = (byte) 3;
    }

    //  -- -------------------------------------------------------------------
    public override void Execute(TParseurPile ParseurPile)
    {
      double A;
      double S;
      Borland.Delphi.TDateTime J;
      double D;
      double ADate;

      D = ParseurPile.OperandeDouble;
      S = ParseurPile.OperandeDouble;
      A = ParseurPile.OperandeDouble;

      // A day above 31, a month above 12 or any argument equal to the sentinel skips date
      // building; the lower bounds are left to EncodeDate.
      if ((D == -9.999999e+6f) || (D > 31) || (S == -9.999999e+6f) || (S > 12) || (A == -9.999999e+6f))
      {
        ADate = -9.999999e+6f;
      }
      else
      {
        // Two-digit years are widened. A year below 5 gets 2000 added (3 becomes 2003); other
        // years below 100 get 1900 added (45 becomes 1945). The second test cannot fire after the
        // first, since the year is then at least 2000.
        if (A < 5)
        {
          A = A + 2000;
        }

        if (A < 100)
        {
          A = A + 1900;
        }

        try
        {
          J = SysUtils.EncodeDate((ushort) System.Math.Truncate(A), (ushort) System.Math.Truncate(S), (ushort) System.Math.Truncate(D));
          // The TDateTime difference counts days between the two dates, so the reference date
          // itself maps to 0.
          ADate = J - SysUtils.EncodeDate((ushort)1979, (ushort)12, (ushort)31);
        }
        catch (System.Exception)
        {
          // Impossible combinations, such as day 31 in a 30-day month, make EncodeDate throw, and
          // this branch pushes the sentinel instead.
          ADate = -9.999999e+6f;
        }
      }

      ParseurPile.OperandeDouble = ADate;
    }
  }
}
