/*
 * Shows a color swatch button that opens or closes a full-mode color popup when clicked. When the
 * popup opens it is set to the button's current color, and a color chosen in the popup comes back
 * through the Color setter, which raises ColorChanged and repaints only when the value actually
 * changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.Standard
{
	[EditorBrowsable(EditorBrowsableState.Never), ToolboxItem(false)]
	public class NColorButton : NBaseOwnerDrawButton
	{
		private System.Drawing.Color							m_Color;

		public event System.EventHandler						ColorChanged;
		
		private ZenlaRen.UIControls.CommandBars.NColorPopupWindow	m_Window;

		protected override void OnPaint(object sender, PaintEventArgs e)
		{
			Graphics		g=e.Graphics;
			Rectangle		r=GetDrawRectangle();
			// The swatch is painted with its alpha forced to 255, so even the initial Transparent
			// color draws as an opaque fill.
			SolidBrush		brush=new SolidBrush(Color.FromArgb(255, m_Color));
			
			g.FillRectangle(brush, r);
			brush.Dispose();

			base.OnPaint(sender, e);
		}

		protected override void OnClick(object sender, EventArgs e)
		{
			// A second click while the popup is open closes it instead of opening it again.
			if(m_Window.Visible)
			{
				m_Window.HidePopupWindow();
				return;
			}

			Rectangle	r=RectangleToScreen(ClientRectangle);
			m_Window.ShowPopupWindow(r, this);
		}

		public NColorButton()
		{
			m_Color=Color.FromKnownColor(KnownColor.Transparent);

			m_Window = new ZenlaRen.UIControls.CommandBars.NColorPopupWindow();
			m_Window.ColorMode=ZenlaRen.UIControls.ColorSelectMode.Full;
			m_Window.ColorChanged += new System.EventHandler(Window_ColorChanged);
			m_Window.WindowPopup += new System.EventHandler(this.Window_WindowPopup);
		}

		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Color Color
		{
			get { return m_Color; }
			set
			{
				// Setting the same color again raises no event and causes no repaint.
				if(m_Color == value) 
					return;

				m_Color = value;
				OnColorChanged();
				Invalidate();
			}
		}

		protected void OnColorChanged()
		{
			if(ColorChanged != null)
				ColorChanged(this, new System.EventArgs());
		}

		private void Window_ColorChanged(object sender, System.EventArgs e)
		{
			Color=m_Window.Color;
		}

		private void Window_WindowPopup(object sender, System.EventArgs e)
		{
			System.Drawing.Color c= System.Drawing.Color.FromKnownColor(m_Color.ToKnownColor());

			m_Window.InitColor(m_Color);
		}
	}
}
