/*
 * Shows the source code generated by a FigureCalculator for the active plant document in a
 * modeless window owned by the main form.
 */
using Melleren.Facade.Calculation;

namespace Melleren.Command
{
  class CmdShowSourceCode : CmdBase
  {
    /// <summary>
    /// Static, so all instances share one window. A window that is missing or not visible is
    /// replaced by a new one.
    /// </summary>
    static ViewSourceCodeForm _frm;

    public override bool CanExecute(object param)
    {
      return app.Perms.EditFigures && app.Documents.ActiveDocument is Melleren.Documents.UiPlantDocument;
    }

    public override bool IsVisible()
    {
      return app.Perms.EditFigures;
    }

    public override void Execute(object param)
    {
      if (CanExecute(param))
      {
        Documents.UiPlantDocument doc = (Documents.UiPlantDocument)app.Documents.ActiveDocument;
        if (_frm == null || !_frm.Visible)
        {
          _frm = new ViewSourceCodeForm();
        }
        FigureCalculator calc = Util.CreateCalculator(doc);
        // Regenerated on every run, so an open window shows the current code without opening a
        // second window.
        _frm.txtSource.Text = calc.GetGeneratedSourceCode();

        if (!_frm.Visible)
        {
          _frm.Show(app.MainForm);
        }
      }
    }
  }
}
