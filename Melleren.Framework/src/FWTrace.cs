using System;
using System.Diagnostics;

namespace Melleren.Framework
{
    /// <summary>
    /// The program's trace. Everything goes through System.Diagnostics.Trace, so each registered
    /// listener (the program's trace panel, a log file) receives it. A message is written only
    /// when its level is within DefaultTraceLevel (Off writes nothing, Verbose everything);
    /// WriteLine always writes.
    /// </summary>
    public static class FWTrace
    {
        private static TraceLevel _defaultTraceLevel = TraceLevel.Info;

        public static TraceLevel DefaultTraceLevel
        {
            get { return _defaultTraceLevel; }
            set { _defaultTraceLevel = value; }
        }

        public static void TraceError(string message)
        {
            Write(TraceLevel.Error, "Fehler", message);
        }

        public static void TraceWarning(string message)
        {
            Write(TraceLevel.Warning, "Warnung", message);
        }

        public static void TraceInfo(string message)
        {
            Write(TraceLevel.Info, "Info", message);
        }

        public static void TraceVerbose(string message)
        {
            Write(TraceLevel.Verbose, "Details", message);
        }

        /// <summary>
        /// A note for the developers, written at the Verbose level.
        /// </summary>
        public static void TraceTodo(string message)
        {
            Write(TraceLevel.Verbose, "TODO", message);
        }

        public static void TraceException(Exception ex)
        {
            TraceException(ex, null);
        }

        /// <summary>
        /// Writes the message (when given) and the exception with its inner exceptions as an
        /// error.
        /// </summary>
        public static void TraceException(Exception ex, string message)
        {
            if (!IsEnabled(TraceLevel.Error))
                return;
            string text = new ExceptionInfo(ex).ToString();
            if (!string.IsNullOrEmpty(message))
                text = message + Environment.NewLine + text;
            Trace.WriteLine(text, "Ausnahme");
        }

        public static void WriteLine(string message)
        {
            Trace.WriteLine(message);
        }

        private static bool IsEnabled(TraceLevel level)
        {
            return level <= _defaultTraceLevel && _defaultTraceLevel != TraceLevel.Off;
        }

        private static void Write(TraceLevel level, string category, string message)
        {
            if (IsEnabled(level))
                Trace.WriteLine(message, category);
        }
    }
}
