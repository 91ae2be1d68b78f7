/*
 * A fill-docked, auto-scrolling panel painted double-buffered by the control itself; inside an
 * NTabStripContainer it draws one separator line whose edge and pen depend on the owning
 * NTabControl's tab layout, and nothing else.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.UIControls.TabControl;

namespace ZenlaRen.UIControls
{
  [ToolboxItem(false), EditorBrowsable(EditorBrowsableState.Never)]
  public class NContainerPanel : Panel
  {
    public NContainerPanel()
    {
		SetStyle (ControlStyles.UserPaint, true) ;
		SetStyle (ControlStyles.DoubleBuffer, true);
		SetStyle (ControlStyles.AllPaintingInWmPaint, true);
		Dock = DockStyle.Fill ;
		AutoScroll = true;
    }

	protected override void OnPaint(PaintEventArgs e)
    {
        // Top draws light along the bottom, Bottom dark along the top, Left light on the right,
        // Right dark on the left; other layouts nothing. Without an NTabControl grandparent, a
        // ControlLightLight line goes along the bottom.
        if (Parent is NTabStripContainer)
        {
            Control c = Parent.Parent;
            if (c is NTabControl)
            {
                TabAlign layout = ((NTabControl)c).m_Layout;
                Pen light = ((NTabControl)c).m_LightPen;
                Pen dark = ((NTabControl)c).m_DarkPen;
            
                switch (layout)
                {
                    default:                        
                        break;
                    case TabAlign.Top:
                        e.Graphics.DrawLine(light, 0, Height - 1, Width, Height - 1);
                        break;
                    case TabAlign.Bottom:
                        e.Graphics.DrawLine(dark, 0, 0, Width, 0);
                        break;
                    case TabAlign.Left:
                        e.Graphics.DrawLine(light, Width - 1, 0, Width - 1, Height);
                        break;
                    case TabAlign.Right:
                        e.Graphics.DrawLine(dark, 0, 0, 0, Height);
                        break;
                }
            }
            else
            {
                e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, Height - 1, Width, Height - 1);
            }
        }
    }
    
    #region Properties

    /// <summary>
    /// Exposes the base scroll-state flags publicly as read-only.
    /// </summary>
    public new bool VScroll
    {
      get{return base.VScroll ;}
    }

    public new bool HScroll
    { 
      get{ return base.HScroll ;}
    }

    #endregion
  }
}
