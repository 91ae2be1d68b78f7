/*
 * Bundles what a default export command receives through its object parameter: a parent window, a
 * year and a target folder.
 */
using System;
using System.Windows.Forms;
using Melleren.ClipboardData;

namespace Melleren.Command
{
    /// <summary>
    /// Command-Parameter für den Standard-Excel-Export
    /// </summary>
    class CmdDefaultExportParam
    {
        public System.Windows.Forms.Form ParentForm { get; set; }
        public Int32 Year { get; set; }
        public string ExportDir { get; set; }
    }
}
