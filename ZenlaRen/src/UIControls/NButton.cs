namespace ZenlaRen.UIControls
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;
	using ZenlaRen.UIControls.PanelBar;
	using System.Drawing.Drawing2D;

	/// <summary>
	/// Owner-drawn button control.
	/// </summary>
	[ToolboxItem(false), EditorBrowsable(EditorBrowsableState.Never)]
	public class NButton : Button
	{
		#region Data members
		/// <summary>Member of data model class <see cref="ZenlaRen.UIControls.ButtonStyle"/>.</summary>
		internal ButtonStyle m_Style;
		/// <summary>Member of data model class <see cref="ZenlaRen.UIControls.Border"/>.</summary>
		internal Border m_Border;
		/// <summary>
		/// Represents the <see cref="System.Drawing.StringFormat"/> used to draw the text.
		/// </summary>
		internal StringFormat m_Format;
		/// <summary>Set to TRUE when the mouse is on the button.</summary>
		internal bool m_bMouseOver;
		/// <summary>Set to TRUE when the mouse button is pressed.</summary>
		internal bool m_bMouseDown;
		/// <summary>Set to TRUE when key is pressed.</summary>
		internal bool m_bSpacePressed;
		
		/// <summary>Represents the color of the light border.</summary>
		internal Color m_LightColor;
		/// <summary>Represents the color of the darker border.</summary>
		internal Color m_DarkColor;
		#endregion

		#region Constructor
		/// <summary>
		/// Create a new instance of <see cref="ZenlaRen.UIControls.NButton"/> class.
		/// </summary>
		public NButton() : base()
		{
			// UserPaint with these flags means the native button never draws; every visual state
			// comes from DrawButton.
			SetStyle(ControlStyles.DoubleBuffer,true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			SetStyle(ControlStyles.UserPaint,true);


			TabStop = true;

			m_Format = new StringFormat();
			m_Format.LineAlignment = StringAlignment.Center;
			m_Format.Alignment = StringAlignment.Center;
			m_Format.FormatFlags = StringFormatFlags.NoWrap;
			m_Format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			m_Format.Trimming = StringTrimming.Character;

			m_bMouseOver = false;
			m_bMouseDown = false;
			m_Style = ButtonStyle.Default;
			m_LightColor = SystemColors.ControlLightLight;
			m_DarkColor = SystemColors.ControlDarkDark;
			m_Border = ZenlaRen.UIControls.Border.Flat;
		}
		#endregion

		#region Functions

		/// <summary>
		/// Reset variables and redraw the control.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnLostFocus(EventArgs e)
		{
			// Losing focus clears the hover and press state, so the button does not stay drawn as
			// pressed when focus moves during a drag.
			m_bMouseOver = false;
			m_bMouseDown = false;
			Refresh();			
			base.OnLostFocus(e);
		}

		/// <summary>
		/// Called when control has focus set.
		/// </summary>
		/// <param name="e">Event arguments. Not used in this method</param>
		protected override void OnGotFocus(EventArgs e)
		{
			Refresh();
			base.OnGotFocus(e);
		}

		/// <summary>
		/// Used to paint on the control. Calls DrawButton.
		/// </summary>
		/// <param name="e">PaintEventArgs argument</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			// Clearing to the parent's color matters for the Rounded style, whose cut corners
			// would otherwise keep stale pixels. Under Mono a button just taken off its parent can
			// still get a paint; it clears to its own color then.
			e.Graphics.Clear(Parent != null ? Parent.BackColor : BackColor);
			DrawButton(e.Graphics);
			// Anti-aliasing is set back to Default because the Graphics object belongs to the
			// paint event.
			e.Graphics.SmoothingMode = SmoothingMode.Default;
		}

		/// <summary>
		/// Called when mouse entered the control.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			m_bMouseOver = true;
			Refresh();
			base.OnMouseEnter(e);
		}

		/// <summary>
		/// Sets the mouse over flag to FALSE.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			m_bMouseOver = false;
			Refresh();
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Called when mouse button is down. Redraws the control.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				m_bMouseDown = true;
				Refresh();
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Called when mouse button is left.Redraws the control.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				m_bMouseDown = false;
				Refresh();
			}
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Resets the flags when the control is disabled.
		/// </summary>
		/// <param name="e">Event argument.</param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// The flags are reset without a Refresh; the redraw is left to the base enabled-change
			// handling.
			m_bMouseDown = false;
			m_bMouseOver = false;
			base.OnEnabledChanged(e);
		}

		/// <summary>
		/// Called when the mouse is moved. Used in verifying whether the mouse cursor
		/// is INSIDE or OUTSIDE of the control.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// While the left button is held, the mouse is captured, so MouseLeave does not fire.
			// Hover is worked out from the cursor position instead, which lets a press that is
			// dragged off the button drop its pressed look.
			if(e.Button == MouseButtons.Left)
			{
				// Control.MousePosition is in screen coordinates, so it must be converted before
				// the ClientRectangle test.
				Point p = PointToClient(Control.MousePosition);
				if(ClientRectangle.Contains(p)) m_bMouseOver = true;
				else							m_bMouseOver = false;
				Refresh();
			}
			base.OnMouseMove(e);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Space)
				m_bSpacePressed = true;

			base.OnKeyDown(e);
		}
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Space)
				m_bSpacePressed = false;
			base.OnKeyUp(e);
		}
		/// <summary>
		/// May be used to apply <see cref="System.Windows.Forms.ControlStyles"/> to the control.
		/// </summary>
		/// <param name="style">Style to apply.</param>
		/// <param name="apply">Indicates whether to add or remove style.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ApplyStyle(ControlStyles style ,bool apply)
		{
			SetStyle(style,apply);
		}

		internal void Recreate()
		{
			RecreateHandle();
		}

		/// <summary>
		/// Draws the button on the given graphics context.
		/// </summary>
		/// <param name="g">Graphics context of the control.</param>
		protected virtual void DrawButton(Graphics g)
		{
			switch(m_Style)
			{
				case ButtonStyle.Default:
					DrawDefaultButton(g);
					break;
				case ButtonStyle.Rounded:
					DrawRoundedButton(g);
					break;
			}

			Rectangle r = ClientRectangle;
			// The text shifts only while the press is still over the button, which matches the
			// look of a click that will fire.
			DrawText(g,r,ForeColor,(m_bMouseDown && m_bMouseOver));
			if(Focused== true)
			{
				// The focus rectangle is inset 3 pixels so it stays inside the border drawn by
				// either style.
				r.Inflate(-3,-3);
				ControlPaint.DrawFocusRectangle(g,r,ForeColor,BackColor);
			}
		}

		protected virtual void DrawText(Graphics g,Rectangle r,Color c,bool offset)
		{
			if(offset == true) r.Offset(1,1);
			SolidBrush b = new SolidBrush(c);
			// Marlett is a glyph font; it gets an extra 1 pixel shift, so a pressed Marlett button
			// moves its text by 2 pixels in total.
			if(Font.Name == "Marlett") r.Offset(1,1);

			g.DrawString(Text,Font,b,r,m_Format);
			b.Dispose();
		}

		/// <summary>
		/// Create a path composed of lines (GraphicsPath class) based on specified rectangle.
		/// This is used while drawing a rectangular shaped button.
		/// </summary>
		/// <param name="r">Area of the button to as a path.</param>
		/// <returns><see cref="System.Drawing.Drawing2D.GraphicsPath"/></returns>
		protected virtual GraphicsPath CreatePath(RectangleF r)
		{
			GraphicsPath p = new GraphicsPath();
			switch(m_Style)
			{
				case ButtonStyle.Default:
					p.AddRectangle(r);
					break;
				case ButtonStyle.Rounded:
					// Twelve points, three for each corner, cut a 1 pixel notch at each corner.
					// CloseAllFigures below joins point 11 back to point 0.
					PointF[] point = new PointF[12];
					point[0] = new PointF(r.Left ,r.Top+1);
					point[1] = new PointF(r.Left + 1,r.Top + 1);
					point[2] = new PointF(r.Left + 1,r.Top);

					point[3] = new PointF(r.Right - 1,r.Top);
					point[4] = new PointF(r.Right - 1,r.Top + 1);
					point[5] = new PointF(r.Right ,r.Top + 1);

					point[6] = new PointF(r.Right, r.Bottom -1);
					point[7] = new PointF(r.Right - 1,r.Bottom -1);
					point[8] = new PointF(r.Right - 1,r.Bottom);

					point[9] = new PointF(r.Left + 1,r.Bottom);
					point[10] = new PointF(r.Left + 1,r.Bottom - 1);
					point[11] = new PointF(r.Left,r.Bottom - 1);

					p.AddLines(point);
					break;
			}
			p.CloseAllFigures();
			return p;
		}

		/// <summary>
		/// Called by <see cref="ZenlaRen.UIControls.NButton.DrawButton"/>.
		/// This method draws a rectangle shaped button.
		/// </summary>
		/// <param name="g">Graphics context to draw on.</param>
		internal void DrawDefaultButton(Graphics g)
		{
			Color c = BackColor;
			// Hovering lightens BackColor; pressing while hovering lightens it further. A press
			// dragged outside falls back to the plain BackColor.
			if(m_bMouseOver == true)
			{
				if(m_bMouseDown == true)
				{
					c = ControlPaint.LightLight(BackColor);
				}
				else
				{
					c = ControlPaint.Light(BackColor);
				}
			}
			// This clears over the parent color set in OnPaint, so the Default style fills the
			// whole client area.
			g.Clear(c);

			Pen lp = new Pen(m_LightColor), dp = new Pen(m_DarkColor);
			// Width - 1 and Height - 1 keep the right and bottom border pixels inside the client
			// area, since a pen draws on the outer edge.
			Rectangle r = new Rectangle(0,0, Width - 1, Height -1);

			NDrawHelper.DrawBorder(g,r,m_Border,lp,dp);
			lp.Dispose();
			dp.Dispose();
		}

		/// <summary>
		/// Called by <see cref="ZenlaRen.UIControls.NButton.DrawButton"/>.
		/// This method draws a rounded rectangular shaped button.
		/// </summary>
		/// <param name="g">Graphics context to draw on.</param>
		internal void DrawRoundedButton(Graphics g)
		{
			// A horizontal gradient from light to dark. Pressing while hovering reverses it to
			// look sunken. The border path only outlines the shape; the fill itself is square, and
			// the corner notches show the fill rather than the parent color.
			LinearGradientBrush lb = new LinearGradientBrush(ClientRectangle,m_LightColor,m_DarkColor,LinearGradientMode.Horizontal);
			if( (m_bMouseOver == true) && (m_bMouseDown== true))
				lb.LinearColors = new Color[]{m_DarkColor,m_LightColor};

			g.FillRectangle(lb,ClientRectangle);
			lb.Dispose();
			
			Pen dp = new Pen(m_DarkColor);
			Rectangle r = new Rectangle(0,0, Width - 1, Height -1);

			GraphicsPath path = CreatePath((RectangleF)r);
			g.DrawPath(dp,path);
			path.Dispose();
			dp.Dispose();
		}
		#endregion
		#region properties
		/// <summary>
		/// Indicates the style of the button. Default is <see cref="ZenlaRen.UIControls.ButtonStyle"/>.Default
		/// </summary>
		[DefaultValue(ButtonStyle.Default)]
		public ButtonStyle Style
		{
			get
			{
				return m_Style;
			}
			set
			{
				if(m_Style == value)
					return;
				else
				{
					m_Style = value;
					Refresh();
				}
			}
		}

		/// <summary>
		/// Represents the (darker) color of the border.
		/// </summary>
		public Color DarkBorder
		{
			get{return m_DarkColor;}
			set
			{
				// Unlike NGroupBox, these setters repaint even when the value is unchanged.
				m_DarkColor = value;
				Refresh();
			}
		}
		/// <summary>
		/// Used by the designer.
		/// </summary>
		/// <returns>True or False</returns>
		private bool ShouldSerializeDarkBorder()
		{
			if(m_DarkColor == SystemColors.ControlDarkDark)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Represents the (Light) color of the border.
		/// </summary>
		public Color LightBorder
		{
			get{return m_LightColor;}
			set
			{
				m_LightColor = value;
				Refresh();
			}
		}
		/// <summary>
		/// Used by the designer.
		/// </summary>
		/// <returns>True or False</returns>
		private bool ShouldSerializeLightBorder()
		{
			if(m_LightColor == SystemColors.ControlLightLight)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Indicates the styles of border to draw. Default is <see cref="ZenlaRen.UIControls.Border"/>.Flat
		/// </summary>
		[DefaultValue(Border.Flat)]
		public Border Border
		{
			get{return m_Border;}
			set
			{
				m_Border = value;
				Refresh();
			}
		}
		#endregion
	}
}
