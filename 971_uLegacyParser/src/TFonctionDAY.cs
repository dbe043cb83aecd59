/*
 * Registers a one-argument function whose work is done entirely by the base-class helper
 * AnMoisJour, called with selector 3. MON, YEA and WKD call the same helper with 2, 1 and 4, so
 * the selector alone tells them apart.
 */
using uLegacyParser.Units;
using Borland.Delphi.Units;

namespace uLegacyParser
{
    //  -- -------------------------------------------------------------------
    class TFonctionDAY : TFonction
    {
        //  -- -------------------------------------------------------------------
        public TFonctionDAY()
        {
            FPriorite = (byte)100;
            System.Array.Copy(new byte[] { 3, 68, 65, 89 }, FValeur.Data, 4);
            FMinArguments = (byte)1;
            FMaxArguments = (byte)1;
        }

        //  -- -------------------------------------------------------------------
        public override void Execute(TParseurPile ParseurPile)
        {
            AnMoisJour(ParseurPile, 3);
        }
    }
}
