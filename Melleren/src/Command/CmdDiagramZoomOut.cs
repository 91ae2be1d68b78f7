/*
 * Command that is always hidden; it overrides only IsVisible.
 */
namespace Melleren.Command
{
    class CmdDiagramZoomOut : CmdBase
    {
        #region Overrides of CmdBase

        public override bool IsVisible()
        {
            return false;
        }

        #endregion
    }
}
