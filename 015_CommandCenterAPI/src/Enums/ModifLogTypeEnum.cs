/*
 * Two log kinds; the Description for CallbackAssignment spells it with a space.
 */
using System.ComponentModel;

namespace CommandCenter.API.Enums
{
    public enum ModifLogTypeEnum
    {
        [Description("Browse")]
        Browse = 0,
        [Description("Callback Assignment")]
        CallbackAssignment = 1
    }
}
