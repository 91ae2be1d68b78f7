using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace JobServerUtil.Controls
{
    /// <summary>
    /// Text editor for one of the job server's files: setting FileName loads the file, SaveFile
    /// writes the text back. Format tells the file kind: XML files are UTF-8, BAT files are kept
    /// in the system's ANSI code page, as the command interpreter reads them.
    /// </summary>
    public class EditorControl : UserControl
    {
        private TextBox txtEditor;
        private string _fileName = "";

        public EditorControl()
        {
            txtEditor = new TextBox();
            txtEditor.Multiline = true;
            txtEditor.ScrollBars = ScrollBars.Both;
            txtEditor.WordWrap = false;
            txtEditor.AcceptsTab = true;
            txtEditor.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f);
            txtEditor.Dock = DockStyle.Fill;
            Controls.Add(txtEditor);
        }

        [DefaultValue("XML")]
        public string Format { get; set; } = "XML";

        [DefaultValue("")]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value ?? "";
                txtEditor.Text = File.Exists(_fileName) ? File.ReadAllText(_fileName, FileEncoding) : "";
                txtEditor.Modified = false;
            }
        }

        private Encoding FileEncoding
        {
            get { return Format == "BAT" ? Encoding.Default : Encoding.UTF8; }
        }

        public void SaveFile()
        {
            if (String.IsNullOrEmpty(_fileName))
                return;

            File.WriteAllText(_fileName, txtEditor.Text, FileEncoding);
            txtEditor.Modified = false;
        }
    }
}
