/*
 * Untyped ArrayList subclass that adds only a parameterless constructor.
 */
using System.Collections;

namespace Torrira.Installer
{
    public class MandatoryScript : ArrayList
    {
        public MandatoryScript()
        {
        }
    }
}
