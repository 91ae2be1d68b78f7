/*
 * Fills an image selector with line sample panels and rebuilds them each time LineImageType
 * changes. Width mode offers widths 0 through 9 as solid black lines. Pattern mode makes one panel
 * per distinct value among the public static fields of LinePattern, in reflection order. The
 * panels are laid out again after either mode.
 */
using System.Drawing;
using System.Reflection;

using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Summary description for NLineImageSelector.
	/// </summary>
	class NLineImageSelector:NImageSelector
	{
		protected LineImageType m_nLineImageType;

		public NLineImageSelector(Size panelSize, Size panelDistance, LayoutStrategy layoutStrategy, LineImageType nLineImageType)
			:base(panelSize, panelDistance, layoutStrategy)
		{
			m_nLineImageType = nLineImageType;
			Init();
		}

		public NLineImageSelector():base(new Size(40,22), new Size(2,2), LayoutStrategy.lsVertical)
		{
			m_nLineImageType = ZenlaRen.Standard.LineImageType.litWidhts;
			Init();
		}
		public LineImageType LineImageType
		{
			get {return m_nLineImageType;}
			set {m_nLineImageType = value; Init();}
		}
		protected void Init()
		{
			// Existing panels are dropped first, so calling Init again never duplicates them.
			m_arrPanels.Clear();
			NLinePanel panel;
			switch (m_nLineImageType)
			{
				case LineImageType.litWidhts:
				{
					for (int i=0; i<10; i++)
					{
						panel = new NLinePanel(this, Color.Black, 0xFFFF, i, 2);
						m_arrPanels.Add(panel);
					}
				}break;
				case LineImageType.litPatterns:
				{
					FieldInfo[] fieldInfo = typeof(LinePattern).GetFields(BindingFlags.Public | BindingFlags.Static);
					System.Collections.ArrayList arrAdded = new System.Collections.ArrayList();
					foreach (FieldInfo fInfo in fieldInfo)
					{
						// An alias name (ST_Solid for Solid) gives no second panel.
						if (arrAdded.Contains(fInfo.GetValue(null)))
							continue;
						arrAdded.Add(fInfo.GetValue(null));
						// The boxed field value is unboxed as int and narrowed to ushort, so only
						// its low 16 bits become the panel's pattern.
						panel = new NLinePanel(this, Color.Black, (ushort)(int)fInfo.GetValue(null), 1, 2);
						m_arrPanels.Add(panel);
					}
				}break;
			}
			RearrangePanels();
		}
	}
}
