using System;

namespace Melleren.Common
{
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

    /// <summary>
    /// Progress of a long job: a message and the done fraction (0 to 1). A handler sets Cancel
    /// to ask the job to stop.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private readonly string _message;
        private readonly float _progress;
        private bool _cancel;

        public ProgressEventArgs(string message, float progress)
        {
            _message = message;
            _progress = progress;
        }

        public string Message
        {
            get { return _message; }
        }

        public float Progress
        {
            get { return _progress; }
        }

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }
}
