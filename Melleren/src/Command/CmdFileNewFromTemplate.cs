/*
 * Creates a new plant document from a template file that the user picks. Only users with the
 * AdminPlantDocs permission see or run it. GetTemplate opens a file dialog in the template
 * directory and returns null on cancel. A chosen file becomes the new document, and its folder is
 * remembered as the last template directory.
 */
using System.IO;
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Properties;

namespace Melleren.Command
{
    class CmdFileNewFromTemplate : CmdBase
    {
        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return app.Perms.AdminPlantDocs;
        }

        public override bool IsVisible()
        {
            return app.Perms.AdminPlantDocs;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                string templateFile = GetTemplate();
                if (!string.IsNullOrEmpty(templateFile))
                {
                    // The main form is repainted where the dialog was, before NewPlantDocument
                    // runs.
                    app.MainForm.Refresh();
                    
                    // FileInfo supplies both the full path for the new document and the folder
                    // name for the settings.
                    FileInfo fi = new FileInfo(templateFile);

                    app.Documents.NewPlantDocument(fi.FullName);
                    
                    // The folder is stored only after NewPlantDocument returns; if that call
                    // throws, the setting is not changed.
                    Settings.Default.LastTemplateDirectory = fi.DirectoryName;
                }
            }
        }
        #endregion

        #region Support methods

        private string GetTemplate()
        {
            // The using block disposes the dialog on both the OK and the cancel path.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // DefaultExt gets the template extension constant without its first character.
                dialog.DefaultExt = AlyFiles.DefaultPlantTemplateExtension.Remove(0,1);
                dialog.Title = StringResources.SelectPlantTemplate;
                dialog.AddExtension = true;
                dialog.Filter = Util.BuildFileFilter(StringResources.PlantTemplates, AlyFiles.GetPlantTemplateExt());
                dialog.FilterIndex = 1;
                dialog.RestoreDirectory = true;
                dialog.InitialDirectory = Settings.Default.GetTemplateDirectory();

                if (dialog.ShowDialog() == DialogResult.OK)
                    return dialog.FileName;
            }
            
            return null;
        }
        #endregion
    }
}
