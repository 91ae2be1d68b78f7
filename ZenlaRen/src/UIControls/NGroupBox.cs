namespace ZenlaRen.UIControls
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	/// <summary>
	/// Owner-drawn group box control.
	/// </summary>
	[ToolboxItem(false), EditorBrowsable(EditorBrowsableState.Never)]
	public class NGroupBox : GroupBox
	{
		#region Data members
		/// <summary>Member of data model class <see cref="ZenlaRen.UIControls.Border"/>.</summary>
		internal Border m_Border;
		/// <summary>Member of data model class <see cref="ZenlaRen.UIControls.GroupBoxStyle"/>.</summary>
		internal GroupBoxStyle m_Style;
		/// <summary><see cref="System.Drawing.StringFormat"/> structure for text of the control.</summary>
		internal StringFormat m_Format;
		/// <summary>The beginning x-position of the control's text.</summary>
		internal int m_iBeginX;
		/// <summary>Represents the color of the light border.</summary>
		internal Color m_LightColor;
		/// <summary>Represents the color of the darker border.</summary>
		internal Color m_DarkColor;
		#endregion

		#region Constructor
		/// <summary>
		/// Create a new instance of <see cref="ZenlaRen.UIControls.NGroupBox"/> class.
		/// </summary>
		public NGroupBox()
		{
			// UserPaint hands all drawing to OnPaint, so the base group box frame and caption are
			// never painted; AllPaintingInWmPaint and DoubleBuffer together stop flicker from a
			// separate background erase.
			SetStyle(ControlStyles.UserPaint,true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			SetStyle(ControlStyles.DoubleBuffer,true);

			m_Format = new StringFormat();
			m_Format.Alignment = StringAlignment.Near;
			m_Format.LineAlignment = StringAlignment.Center;
			m_Format.Trimming = StringTrimming.Character;
			m_Format.FormatFlags = StringFormatFlags.NoWrap;
			// Show renders an ampersand in Text as an underlined mnemonic rather than a literal
			// character.
			m_Format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

			m_LightColor = SystemColors.ControlLightLight;
			m_DarkColor = SystemColors.ControlDarkDark;
			
			// Initial caption indent in pixels; TextOrigin refuses anything below 2.
			m_iBeginX = 2;
			m_Border = ZenlaRen.UIControls.Border.Etched;
			m_Style = GroupBoxStyle.LineAtTop;
		}
		#endregion	

		#region Functions
		/// <summary>
		/// Overriding method from <see cref="System.Windows.Forms.Control"/> class.
		/// Used to paint on the control. Calls DrawBorder.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs"/> structure.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			DrawBorder(e.Graphics);
		}

		/// <summary>
		/// Called by OnPaint.
		/// Draws the control's border,text etc.
		/// </summary>
		/// <param name="g">Graphics context of the control.</param>
		protected virtual void DrawBorder(Graphics g)
		{
			// The caption rectangle drives the whole layout: frame lines start at its right edge
			// and the box top sits at its vertical middle.
			Rectangle r = GetTextRect(g); // get the text rect
			int hh = r.Height / 2; //the half height of the rect
			Pen light_pen = new Pen(m_LightColor);
			Pen dark_pen = new Pen(m_DarkColor);
			
			//a rectangle representing the client of the control
			Rectangle client = new Rectangle(0,hh,this.Width - 1,this.Height - hh - 1);
			//brush to draw the text with
			SolidBrush b = new SolidBrush(this.BackColor);

			switch(m_Style)
			{
				case GroupBoxStyle.LineAtTop:
					switch(m_Border)
					{
						case Border.Flat:
							// In LineAtTop style only a single rule to the right of the caption is
							// drawn; there are no side or bottom lines.
							g.DrawLine(dark_pen,r.Right,hh,this.Width,hh);
							break;
						case Border.Etched:
						// Etched and Sunken look the same here: dark line above light line. Raised
						// swaps the order.
						case Border.Sunken:
							g.DrawLine(dark_pen,r.Right,hh,this.Width,hh);
							g.DrawLine(light_pen,r.Right,hh+1,this.Width,hh+1);
							break;
						case Border.Raised:
							g.DrawLine(light_pen,r.Right,hh,this.Width,hh);
							g.DrawLine(dark_pen,r.Right,hh+1,this.Width,hh+1);
							break;
					}
					break;
				case GroupBoxStyle.Box:
					NDrawHelper.DrawBorder(g,client,m_Border,light_pen,dark_pen);
					break;
			}
			// The caption rectangle is filled with BackColor after the frame so that any line
			// crossing under the caption is hidden. Moving this fill earlier would let the frame
			// show through the text.
			g.FillRectangle(b,r);
			// The same brush is reused for the text by switching it to ForeColor, so it must stay
			// after the fill above.
			b.Color = this.ForeColor;
			g.DrawString(this.Text,this.Font,b,r,m_Format);
			light_pen.Dispose();
			dark_pen.Dispose();
			b.Dispose();
		}

		/// <summary>
		/// Enlarges a <see cref="System.Drawing.Rectangle"/> structure by specified amount.
		/// </summary>
		/// <param name="r"><see cref="System.Drawing.Rectangle"/> to enlarge.</param>
		/// <param name="x">Amount to enlarge by.</param>
		/// <param name="y">Amount to enlarge by.</param>
		/// <param name="width">Amount to enlarge by.</param>
		/// <param name="height">Amount to enlarge by.</param>
		internal void InflateRect(ref Rectangle r,int x,int y,int width,int height)
		{
			r.X += x; 
			r.Y += y;
			r.Width += width;
			r.Height += height;
		}

		/// <summary>
		/// Called by DrawBorder.
		/// Gets the rectangle in which the text is drawn.
		/// </summary>
		/// <param name="g">The graphics context.</param>
		/// <returns><see cref="System.Drawing.Rectangle"/></returns>
		internal Rectangle GetTextRect(Graphics g)
		{
			//size of the text
			Size sMeasure = g.MeasureString(Text,Font).ToSize();

			// If the caption plus an indent on each side is wider than the control, the width is
			// clipped and the text trims character by character. Example: Width 100, origin 2,
			// text 120 wide gives 100 - 4 - 1 = 95.
			if((sMeasure.Width+(m_iBeginX*2)) > this.Width )
				sMeasure.Width = this.Width - (m_iBeginX *2) - 1;
			// The extra pixel keeps the last glyph from being cut off by the rounding in ToSize.
			return new Rectangle(m_iBeginX,0,sMeasure.Width+1,sMeasure.Height);
		}
		#endregion

		#region properties
		/// <summary>
		/// The style of the border. Default is <see cref="ZenlaRen.UIControls.Border"/>.Etched
		/// </summary>
		[DefaultValue(Border.Etched)]
		public Border BorderStyle
		{
			get
			{
				return m_Border;
			}
			set
			{
				if(m_Border == value)
					return;
				else
				{
					m_Border = value;
					Refresh();
				}
			}
		}
		/// <summary>
		/// The style of the box, either lineAtTop or Box.  
		/// Default is <see cref="ZenlaRen.UIControls.GroupBoxStyle"/>.LineAtTop
		/// </summary>
		[DefaultValue(GroupBoxStyle.LineAtTop)]
		public GroupBoxStyle Style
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
		/// The origin of the text. Min value is 2 and max is half of the control's width.
		/// </summary>
		[DefaultValue(2),
		Description("The origin of the text. Min value is 2 and max is half of the control's width.")]
		public int TextOrigin
		{
			get
			{
				return m_iBeginX;
			}
			set
			{
				// Values out of range are ignored silently and throw no error. The upper bound
				// uses the current Width, so the same value may be refused before the control is
				// sized.
				if(m_iBeginX == value)
					return;
				else if(value < 2 || value > (this.Width/2) )
					return;
				else
				{
					m_iBeginX = value;
					Refresh();
				}
			}
		}

		/// <summary>
		/// Represents the Light color of the border.
		/// </summary>
		public Color LightBorder
		{
			get{return m_LightColor;}
			set
			{
				if(m_LightColor == value)
					return;

				m_LightColor = value;
				Refresh();
			}
		}
		/// <summary>
		/// Used by the designer.
		/// </summary>
		/// <returns>TRUE or FALSE</returns>
		private bool ShouldSerializeLightBorder()
		{
			// Returning false keeps the designer from writing the default color into generated
			// code.
			if(m_LightColor == SystemColors.ControlLightLight)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Represents the dark color of the border.
		/// </summary>
		public Color DarkBorder
		{
			get{return m_DarkColor;}
			set
			{
				if(m_DarkColor == value)
					return;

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

		#endregion
	}
}
