/*
 * Gives business classes SQL text escaping and a reflection call that passes the session's user
 * name to SetCurrentUserName in a given assembly, returning false and a message on failure.
 */
#region Using Directives

using System;
using System.Reflection;
using Torrira.Common.Logging;

#endregion Using Directives

namespace Torrira.USM.Business
{
    public class USMBusinessBase
    {
        protected static string SQLFormat(string _in)
        {
            // Doubles quotes and closing brackets, and splits "--" into its own literal: O'Brien
            // becomes O''Brien, and a--b becomes a'+'--'+'b, which inside quotes still reads a--b.
            return _in.Replace(@"'", @"''").Replace(@"]", @"]]").Replace(@"--", @"'+'--'+'");
        }

        protected static bool Invoke_SetCurrentUserName(Assembly _ass, out string _errMsg)
        {
            _errMsg = "";
            bool rslt = false;

            // invoke new SetCurrentUserName method
            MethodInfo method = _ass.GetType("Torrira.USMCC.Bridge" + ".USMCCBase")
                .GetMethod("SetCurrentUserName");
            object _bridgeBase = _ass.CreateInstance(method.DeclaringType.FullName);
            object[] parameters = new object[] { UserSession.UserName };
            // Only the invocation is inside the try; failures while finding the type or creating
            // the instance throw to the caller.
            try
            {
                method.Invoke(_bridgeBase, parameters);
                rslt = true;
            }
            catch (Exception Ex)
            {
                rslt = false;
                _errMsg += Ex.Message;
                _errMsg += "\n";
                VxLogger.Instance.LogError($"USM to DirSrv - USMCCBase.SetCurrentUserName(_userName) - invoke exception: {Ex}");
            }

            return rslt;
        }
    }
}
