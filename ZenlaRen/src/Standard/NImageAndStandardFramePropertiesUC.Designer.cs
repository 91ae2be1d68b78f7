using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	public partial class NImageAndStandardFramePropertiesUC : ZenlaRen.Utility.NUserControlBase
	{
		#region Windows Forms Designer generated code
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox1;
		public ZenlaRen.GraphicsCore.NPreview m_Preview;
		private System.Windows.Forms.PropertyGrid PropertyGrid;
		private System.ComponentModel.Container components = null;
		#endregion
	}
}
