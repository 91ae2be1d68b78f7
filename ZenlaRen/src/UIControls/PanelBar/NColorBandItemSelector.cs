/*
 * Builds a palette of color swatches, one NColorBandItem per entry in a shared static color table,
 * and lays them out through the base selector's RearrangePanels. Both constructors fill and
 * arrange the panels and make the control non-selectable and out of the tab order; the
 * parameterless one also undocks it. SetSelectedColor marks at most one matching swatch as
 * selected. Resizing re-runs the layout once the panel list exists.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.UIControls.PanelBar
{
	/// <exclude/><summary>
	/// Summary description for NColorBandItemSelector.
	/// </summary>
	[ToolboxItem(false),EditorBrowsable(EditorBrowsableState.Never)]
	public class NColorBandItemSelector : NBandItemSelector
	{
		/// <summary>
		/// Static, so every selector shares this array; its order is the swatch order, and each
		/// entry becomes one panel in InitItems.
		/// </summary>
		internal static Color[] m_arrColors = new Color[]
			{
			/*You can add here more colors*/
			Color.FromArgb(255,255,128),
			Color.FromArgb(255,255,0),
			Color.FromArgb(255,128,64),
			Color.FromArgb(255,128,0),
			Color.FromArgb(255,128,128),
			Color.FromArgb(255,128,192),
			Color.FromArgb(255,128,255),
			Color.FromArgb(255,0,255),
			Color.FromArgb(255,0,128),
			Color.FromArgb(255,0,0),

			Color.FromArgb(128,0,128),
			Color.FromArgb(128,0,64),
			Color.FromArgb(128,255,128),
			Color.FromArgb(0,255,64),
			Color.FromArgb(128,255,0),
			Color.FromArgb(0,255,0),
			Color.FromArgb(0,255,128),
			Color.FromArgb(0,128,128),
			Color.FromArgb(0,128,0),
			Color.FromArgb(0,128,64),
			Color.FromArgb(0,64,0),
			Color.FromArgb(64,128,128),
			Color.FromArgb(0,64,64),
			Color.FromArgb(64,0,0),
			Color.FromArgb(0,255,255),
			Color.FromArgb(128,255,255),
			Color.FromArgb(0,128,255),
			Color.FromArgb(0,128,192),
			Color.FromArgb(128,128,192),
			Color.FromArgb(128,128,255),
			Color.FromArgb(0,0,255),
			Color.FromArgb(0,0,160),
			Color.FromArgb(0,0,128),
			Color.FromArgb(0,0,64),
			Color.FromArgb(0,64,128),		
			Color.FromArgb(64,0,128),
			Color.FromArgb(255,255,255),
			Color.FromArgb(192,192,192),
			Color.FromArgb(128,128,128),
			Color.FromArgb(64,64,64),
			Color.FromArgb(128,128,0),
			Color.FromArgb(128,128,64),
			Color.FromArgb(128,64,64),
			Color.FromArgb(128,64,0),
			Color.FromArgb(128,0,0),
			Color.FromArgb(128,0,255),
			Color.FromArgb(64,0,64),
			Color.FromArgb(0,0,0)
			/*You can add here more colors*/		
			};
		

		public NColorBandItemSelector(Size panelSize,Size panelDistance,LayoutStrategy layout) : base(panelSize,panelDistance,layout) 
		{			
			InitItems();		
			SetStyle(ControlStyles.Selectable, false);
			TabStop = false;
		}

		public NColorBandItemSelector() : base()
		{			
			InitItems();		
			SetStyle(ControlStyles.Selectable, false);
			TabStop = false;
			Dock = DockStyle.None;
		}

		/// <summary>
		/// This compares ARGB values, so a same-valued named colour also matches. The first match is
		/// selected and every other swatch is reset to Normal, and when no swatch
		/// matches, every swatch is reset to Normal.
		/// </summary>
		public bool SetSelectedColor(Color c)
		{
			bool found = false;
			// The foreach casts each panel to NColorBandItem, so every panel in Panels must be
			// one.
			foreach(NColorBandItem item in Panels)
			{
				// ToArgb includes alpha, so Color.FromArgb(128,255,0,0) does not match the opaque
				// red swatch.
				if( !found && item.m_Color.ToArgb() == c.ToArgb() )
				{
					item.ItemState = ItemState.Selected;
					found = true;
				}
				else
				{
					item.ItemState = ItemState.Normal;
				}
			}
			return found;
		}

		internal void InitItems()
		{
			NColorBandItem item;
			for( int i=0;i<m_arrColors.Length;i++)
			{
				// The 3 is passed to the base as the distance from the border.
				item = new NColorBandItem(this,3,m_arrColors[i]);
				Panels.Add(item);
			}
			RearrangePanels();
		}


		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Layout is re-run only once m_arrPanels is set.
			if(m_arrPanels != null )
			{
				RearrangePanels();
			}
		}
	}
}
