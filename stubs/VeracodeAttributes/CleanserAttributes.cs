// Stand-in for the VeracodeAttributes vendor assembly (not served): the marker attributes the code puts
// on its input cleansers so that a static scanner trusts them. They carry no behaviour.
using System;

namespace Veracode.Attributes
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SqlQueryCleanserAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CRLFCleanserAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RedirectUrlCleanserAttribute : Attribute { }
}
