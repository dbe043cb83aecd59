/*
 * Declares VarXP, a DefinitionFileExport with a Create method taking an output stream.
 */
namespace Torrira.DTS.Adaptor.TXT
{
    public class VarXP : DefinitionFileExport
    {
        public void Create(System.IO.Stream _output)
        {
        }


    }
}
