/*
 * Skip logic syntax kinds in a byte, numbered 0 to 11 without gaps; Normal at 0 is the default.
 */
namespace Evsano.API.Enums
{
    public enum SkipLogicSyntaxType : byte
    {
        Normal = 0,
        Advanced = 1,
        Generic = 2,
        Grouping = 3,
        Scripting = 4,
        DotNet = 5,
        Express = 6,
        Filter = 7,
        FreeText = 8,
        LogicExpression = 9,
        NativeSyntax = 10,
        Visual = 11
    }
}
