/*
 * Holds one exception, which may be null, and formats it on request; ToString follows the
 * InnerException chain, so a report with two inner exceptions has sections numbered 1 and 2 below
 * the outermost one.
 */
using System;
using System.Text;

namespace Melleren.Framework
{
    /// <summary>
    /// Text report of an exception: type, message and stack trace of the exception and of each
    /// inner exception, outermost first.
    /// </summary>
    public class ExceptionInfo
    {
        private readonly Exception _exception;

        public ExceptionInfo(Exception exception)
        {
            _exception = exception;
        }

        public Exception Exception
        {
            get { return _exception; }
        }

        public string Message
        {
            // A null exception gives an empty message instead of throwing.
            get { return _exception == null ? string.Empty : _exception.Message; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Exception ex = _exception;
            int level = 0;
            while (ex != null)
            {
                if (level > 0)
                {
                    sb.AppendLine();
                    sb.AppendFormat("--- Innere Ausnahme ({0}) ---", level);
                    sb.AppendLine();
                }
                sb.AppendFormat("{0}: {1}", ex.GetType().FullName, ex.Message);
                sb.AppendLine();
                // An exception that was never thrown has no stack trace, so only its type and
                // message line appear for it.
                if (!string.IsNullOrEmpty(ex.StackTrace))
                    sb.AppendLine(ex.StackTrace);
                ex = ex.InnerException;
                level++;
            }
            return sb.ToString().TrimEnd();
        }
    }
}
