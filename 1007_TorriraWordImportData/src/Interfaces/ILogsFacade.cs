/*
 * Logging calls offered to the data layer: action fills the Action column, args are format
 * arguments for message, and Error also records the exception.
 */
using System;

namespace Torrira.WordImport.Data.Interfaces
{
    public interface ILogsFacade
    {
        void Trace(string message, string action = null, params object[] args);
        
        void Debug(string message, string action = null, params object[] args);
        
        void Warning(string message, string action = null, params object[] args);
        
        void Info(string message, string action = null, params object[] args);
        
        void Error(Exception ex, string message, string action = null, params object[] args);
    }
}
