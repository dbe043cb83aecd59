// Stand-in for the Delphi for .NET run time (Borland.Delphi.dll). The metaclass declarations of
// uLegacyParser import the namespace Borland.Delphi.System but call nothing in it; this marker
// type is what makes the namespace exist.
namespace Borland.Delphi.System
{
    public static class TSystemUnit
    {
    }
}
