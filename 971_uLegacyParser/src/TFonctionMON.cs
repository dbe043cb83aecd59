/*
 * Registers a one-argument function evaluated by the base-class helper AnMoisJour with selector 2.
 * DAY, YEA and WKD call the same helper with 3, 1 and 4, so the selector alone tells them apart.
 */
using uLegacyParser.Units;
using Borland.Delphi.Units;

namespace uLegacyParser
{
    //  -- -------------------------------------------------------------------
    class TFonctionMON : TFonction
    {
        //  -- -------------------------------------------------------------------
        public TFonctionMON()
        {
            FPriorite = (byte)100;
            System.Array.Copy(new byte[] { 3, 77, 79, 78 }, FValeur.Data, 4);
            FMinArguments = (byte)1;
            FMaxArguments = (byte)1;
        }

        //  -- -------------------------------------------------------------------
        public override void Execute(TParseurPile ParseurPile)
        {
            AnMoisJour(ParseurPile, 2);
        }
    }
}
