/*
 * Carries one installation log message and the process state it belongs to. Both are fixed in the
 * constructor and exposed read-only.
 */
using System;
using System.Windows.Forms;

namespace Torrira.Installer
{
    public class LogStepEventArgs : EventArgs
    {
        #region Private member variables
        private string logText;
        private InstallationProcessState processState;
        #endregion

        public LogStepEventArgs(string _logText, InstallationProcessState _procesState)
        {
            logText = _logText;
            processState = _procesState;
        }

        public string LogText
        {
            get { return logText; }
        }

        public InstallationProcessState ProcessState
        {
            get { return processState; }
        }
    }

}
