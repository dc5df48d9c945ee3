/*
 * Sends the library's log messages to System.Diagnostics.Trace: Info through the shared Log
 * instance that Logger.Log holds, Error as a static call that appends the exception's text.
 */
using System;
using System.Diagnostics;

namespace Common.Logger
{
    /// <summary>
    /// The library's log, written through System.Diagnostics.Trace.
    /// </summary>
    public class Log
    {
        public void Info(string sMessage)
        {
            Trace.TraceInformation(sMessage);
        }

        public static void Error(string sMessage, Exception ex)
        {
            Trace.TraceError(sMessage + ": " + ex);
        }
    }

    public static class Logger
    {
        public static readonly Log Log = new Log();
    }
}
