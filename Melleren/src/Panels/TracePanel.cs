/*
 * Read-only output view that receives all System.Diagnostics.Trace output: the constructor adds a
 * listener that forwards Write and WriteLine to this panel. Since trace calls may come from any
 * thread, reading and writing the text box are marshalled to the UI thread with Invoke. A right
 * click opens the application's trace context menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace Melleren.Panels
{
   internal class TracePanel :UserControl, IPanel
    {
       private MellerenApplication app = null;

       private System.ComponentModel.IContainer components = null;
       private RichTextBox rtfOutput;

        #region CONSTRUCTOR

        public TracePanel()
        {
            app = MellerenApplication.Current;
           InitializeComponent(); 
           // The listener stays in the global Trace.Listeners collection, so every later Trace
           // write in the process lands in this panel.
           Trace.Listeners.Add(new MyListener(this));
        }
        #endregion CONSTRUCTOR
        #region PRIVATE CLASSES

        /// <summary>
        /// Only the two abstract TraceListener methods are overridden; each forwards the message to
        /// the panel unchanged.
        /// </summary>
        class MyListener : TraceListener
        {
            TracePanel view;

            public MyListener(TracePanel view)
            {
                this.view = view;
            }

            public override void Write(string message)
            {
                view.Write(message);
            }

            public override void WriteLine(string message)
            {
                view.WriteLine(message);
            }
        }

        #endregion PRIVATE CLASSES
        #region UIPanel

        public Janus.Windows.UI.Dock.UIPanel UIPanel
        {
            get
            {
                return (Janus.Windows.UI.Dock.UIPanel)this.Parent.Parent;
            }
        }

        public bool UpdateData()
        {
            return true;
        }

        public bool ShowHelp()
        {
            return false;
        }
        #endregion UIPanel
        #region PUBLIC METHODS

        private delegate void SetTextCallback(string text);
        /// <summary>
        /// Off the UI thread it re-invokes itself on the control's thread and waits until that
        /// finishes; on the UI thread it sets the text directly.
        /// </summary>
        private void SetText(string text)
        {
            if (this.rtfOutput.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.rtfOutput.Text = text;
            }
        }

        private delegate string GetTextCallback();
        /// <summary>
        /// Same marshalling as SetText; the Invoke result is cast back to string.
        /// </summary>
        private string GetText()
        {
            if (this.rtfOutput.InvokeRequired)
            {
                GetTextCallback d = new GetTextCallback(GetText);
                return (this.Invoke(d) as string);
            }
            return this.rtfOutput.Text;
        }

        public void Write(string message)
        {
            // Reading and writing are two separate UI calls, and the whole text is copied and
            // replaced for every message.
            SetText(GetText() + message);
        }

        public void WriteLine(string message)
        {
            SetText(GetText() + message + Environment.NewLine);
        }

        public void ClearOutput()
        {
            SetText(string.Empty);
        }

        #endregion PUBLIC METHODS
        #region EVENTS

        private void rtfOutput_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Only the right button opens the menu; other buttons are ignored.
                this.app.CtxTracePanel.Show();
            }
        }

        #endregion EVENTS 
        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rtfOutput = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();

            this.rtfOutput.BackColor = System.Drawing.SystemColors.Info;
            this.rtfOutput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtfOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtfOutput.Location = new System.Drawing.Point(0, 0);
            this.rtfOutput.Name = "rtfOutput";
            this.rtfOutput.ReadOnly = true;
            this.rtfOutput.Size = new System.Drawing.Size(720, 279);
            this.rtfOutput.TabIndex = 0;
            this.rtfOutput.Text = "";
            this.rtfOutput.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rtfOutput_MouseDown);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rtfOutput);
            this.Name = "TraceView";
            this.Size = new System.Drawing.Size(720, 279);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
