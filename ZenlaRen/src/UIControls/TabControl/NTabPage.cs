/*
 * A page panel that always docks to fill its parent and starts hidden, holding the caption and
 * tooltip its tab displays. Caption and ImageIndex push changes into the parent's strip by
 * re-arranging tabs. The image index is stored on the matching NTab rather than on the page, so
 * these members need the parent to be an NTabControl that has a tab for this page.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.UIControls.Designers;

namespace ZenlaRen.UIControls.TabControl
{
	[Designer( typeof( NTabPageDesigner ) )]
	[ToolboxItem( false )]
	public class NTabPage : Panel
	{
		#region Internal Members
		internal string m_sText;
		internal string m_sToolTip;
		#endregion

		public NTabPage()
		{
			this.SetStyle( ControlStyles.UserPaint, true );
			this.SetStyle( ControlStyles.DoubleBuffer, true );
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );

			// Goes through the Dock override below, which accepts only Fill.
			Dock = DockStyle.Fill;
			Visible = false;
			m_sText = "";
			m_sToolTip = "";
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
		}	

		#region Public Members
		public string Caption
		{
			get
			{
				return m_sText;
			}
			set
			{
				m_sText = value;
				// The strip is re-arranged so its layout uses the new caption.
				if ( Parent != null )
				{
					((NTabControl)Parent).m_TabStrip.m_Strip.ArrangeTabs();
				}
			}
		}

		[DefaultValue( "" )]
		public string ToolTipText
		{
			get
			{
				return m_sToolTip;
			}
			set
			{
				if ( value == m_sToolTip )
				{
					return;
				}
				m_sToolTip = value;
			}
		}

		#endregion Public Members

		#region Hidden

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public new DockStyle Dock
		{
			get
			{
				return base.Dock;
			}
			set
			{
				// Any value except Fill is ignored.
				if ( value != DockStyle.Fill )
				{
					return;
				}
				base.Dock = value;
			}
		}

		[DefaultValue( -1 )]
		public int ImageIndex
		{
			get
			{
				// Reads the index from this page's NTab.
				return ((NTabControl)Parent).m_arrTabPages.GetTabFromPage( this ).m_iImageIndex;
			}
			set
			{
				// Negative values, no ImageList, or an index of at least the image count are
				// silently ignored, so -1 cannot clear the image and no index can be set before an
				// ImageList is assigned.
				if ( value < 0 )
				{
					return;
				}
				if ( ((NTabControl)Parent).ImageList == null )
				{
					return;
				}
				if ( value > ((NTabControl)Parent).ImageList.Images.Count -1 )
				{
					return;
				}
				((NTabControl)Parent).m_arrTabPages.GetTabFromPage( this ).m_iImageIndex = value;
				((NTabControl)Parent).m_TabStrip.m_Strip.ArrangeTabs();
			}
		}
		#endregion Hidden
	}
}
