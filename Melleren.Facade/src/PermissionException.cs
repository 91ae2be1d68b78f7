/*
 * Carries a permission failure whose message is the given text on its own line. When a task name
 * is given, a German sentence follows, saying that permission for that task must be granted.
 */
using System;
using System.Text;

namespace Melleren.Facade
{
    public class PermissionException : ApplicationException
    {
        private string m_message;

        public PermissionException(string task, string msg)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(msg);
            if (!String.IsNullOrEmpty(task))
            {
                sb.AppendFormat("Die Berechtigung für '{0}' muss erteilt werden " +
                       "damit die Operation ausgeführt werden kann.", task);
            }

            m_message = sb.ToString();
        }

        public PermissionException(string msg) : this(null, msg)
        {
        }

        /// <summary>
        /// Returns the text built in the constructor.
        /// </summary>
        public override string Message
        {
            get { return m_message; }
        }
    }
}
