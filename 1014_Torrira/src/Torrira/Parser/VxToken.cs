/*
 * Token type extending ANTLR's CommonToken, with constructors that only forward to the base.
 */
using antlr;
using System.Runtime.InteropServices;

namespace Torrira.Parser;

/// <summary>
/// The fixed GUID gives the class a stable COM identity, and AutoDual generates a dual class
/// interface.
/// </summary>
[Guid("91111568-4445-443f-9C45-5066FB473AEC")]
[ClassInterface(ClassInterfaceType.AutoDual)]
public class VxToken : CommonToken
{
    public VxToken()
    {

    }

    public VxToken(string s) : base(s)
    {

    }

    public VxToken(int t, string txt) : base(t, txt)
    {

    }
}
