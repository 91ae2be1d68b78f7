/*
 * Docking panel contract: update data, show help, expose the hosting UIPanel.
 */
using Janus.Windows.UI.Dock;

namespace Melleren.Panels
{
	public interface IPanel
	{
		bool UpdateData();
		bool ShowHelp();
		UIPanel UIPanel { get; }
	}
}
