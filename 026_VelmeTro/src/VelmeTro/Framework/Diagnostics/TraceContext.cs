/*
 * Provides one named trace category. Its TraceSwitch level, configured under contextName, decides
 * which messages pass, and each message is prefixed with its level and the switch name and handed
 * to IxleNor.Trace.
 */
using System;
using System.Diagnostics;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework.Diagnostics
{
    public class TraceContext
    {
        private TraceSwitch _traceSwitch;

        public TraceContext(string contextName)
        {
            if (string.IsNullOrEmpty(contextName))
            {
                throw new ArgumentException("Context name cannot be null or empty.", "contextName");
            }

            // For contextName "Stage", an error comes out as "-- ERROR (Stage): text" once IxleNor
            // adds its own prefix.
            _traceSwitch = new TraceSwitch(contextName, "The '" + contextName + "' Tracer");
        }

        public void TraceInfo(string format, params object[] args)
        {
            Write(_traceSwitch.TraceInfo, AddContextInfo("INFO", format), args);
        }

        public void WriteInfo(string format, params object[] args)
        {
            // Skips the switch level, so the message always goes to Trace and to the log file when
            // one is open.
            Write(true, AddContextInfo("INFO", format), args);
        }

        public void TraceWarning(string format, params object[] args)
        {
            Write(_traceSwitch.TraceWarning, AddContextInfo("WARNING", format), args);
        }

        public void TraceError(string format, params object[] args)
        {
            Write(_traceSwitch.TraceError, AddContextInfo("ERROR", format), args);
        }

        public void TraceError(Exception errorInfo, string format, params object[] args)
        {
            Write(_traceSwitch.TraceError, AddContextInfo("ERROR", format), args);
            // The exception chain is dumped only when the switch allows errors, the same condition
            // that governs the message line.
            IxleNor.DumpException(_traceSwitch.TraceError, errorInfo);
        }

        private string AddContextInfo(string level,string format)
        {
            return level + " (" + _traceSwitch.DisplayName + "): " + format;
        }

        private void Write(bool writeToLog, string format, params object[] args)
        {
            IxleNor.Trace(writeToLog, format, args);
        }
    }
}
