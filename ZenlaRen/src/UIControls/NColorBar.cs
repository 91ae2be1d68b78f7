using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace ZenlaRen.UIControls
{
	/// <summary>
	/// Summary description for NColorBar.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ToolboxItem(false)]
	public class NColorBar : System.Windows.Forms.Control
	{
	
		/// <summary>
		/// Orientation
		/// </summary>
		internal Orientation m_Orientation;
		/// <summary>
		/// Value
		/// </summary>
		internal int m_iValue;
		/// <summary>
		/// Thumb position
		/// </summary>
		internal int m_iThumbPos;
		/// <summary>
		/// Distance from mouse down to thumb top-left corner.
		/// </summary>
		internal int m_iThumbOffset;
		/// <summary>
		/// Color
		/// </summary>
		internal Color m_Color;
		/// <summary>
		/// This flag is set to true in OnMouseDown when the mouse button was pushed inside the thumb,
		/// and is set to false in OnMouseUp.
		/// </summary>
		internal bool m_bMouseInThumb;

		/// <summary>
		/// Used to center text on the thumb
		/// </summary>
		internal StringFormat m_Format;

		/// <summary>
		/// Constructor.
		/// </summary>
		public NColorBar()
		{
			//
			// Setup color bar.
			//
			this.SetStyle( ControlStyles.UserPaint, true );
			// Double buffering, with all painting done in WM_PAINT, keeps the bar from flickering
			// while a drag repaints it on every mouse move.
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.DoubleBuffer, true);

			this.ResizeRedraw = true;
			this.m_Color = Color.Red;
			// Position 5 is the start of the track, which maps to the initial value 0.
			this.m_iThumbPos = 5;
			this.m_iValue = 0;
			this.Height = 25;
			this.m_Orientation = Orientation.Horizontal;
			this.m_Format = new StringFormat();
			this.m_Format.Alignment = StringAlignment.Center;
			this.m_Format.LineAlignment = StringAlignment.Center;
		}

		#region Events
		public event EventHandler ValueChanged;
		#endregion
		#region Overrides
		/// <summary>
		/// Checks if mouse is inside the thumb, and if so, remembers the thumb offset.
		/// </summary>
		/// <param name="e">
		/// Mouse event arguments.
		/// </param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Rectangle thumb = this.GetThumbRect();
			Point p = new Point(e.X, e.Y);

			// The thumb is tested first. It lies just outside the color rectangle, below it or to
			// its right, so the two hit areas do not overlap.
			if (thumb.Contains(p))
			{
				switch (this.m_Orientation)
				{
					// Keeping the grab offset lets a drag move the thumb without its tip jumping
					// to the cursor.
					case Orientation.Horizontal: this.m_iThumbOffset = e.X - this.m_iThumbPos; break;
					case Orientation.Vertical: this.m_iThumbOffset = e.Y - this.m_iThumbPos; break;
				}
				
				this.m_bMouseInThumb = true;
			}
			else
			{
				Rectangle colorRect = this.GetColorRect();

				if (colorRect.Contains(p))
				{
					switch (this.m_Orientation)
					{
						// A click on the track jumps the thumb there and also starts a drag. The
						// offset is 0 here because OnMouseUp reset it.
						case Orientation.Horizontal: this.OnThumbMove(p.X); break;
						case Orientation.Vertical: this.OnThumbMove(p.Y); break;
					}
					
					this.m_bMouseInThumb = true;
				}
			}
			
			base.OnMouseDown (e);
		}

		/// <summary>
		/// Forget about that fact that mouse was pushed inside the thumb earlier.
		/// </summary>
		/// <param name="e">
		/// Mouse event arguments.
		/// </param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.m_bMouseInThumb = false;
			this.m_iThumbOffset = 0;

			base.OnMouseUp (e);
		}

		/// <summary>
		/// If left button is pushed and mouse was earlier pushed inside thumb,
		/// updates the thumb position to match the mouse position.
		/// </summary>
		/// <param name="e">
		/// Mouse event argument.
		/// </param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				base.OnMouseMove (e);
				return;
			}
			if (this.m_bMouseInThumb)
			{
				switch (this.m_Orientation)
				{
					case Orientation.Horizontal: this.OnThumbMove(e.X - this.m_iThumbOffset); break;
					case Orientation.Vertical: this.OnThumbMove(e.Y - this.m_iThumbOffset); break;
				}
				
				this.Refresh();
			}

			base.OnMouseMove (e);
		}

		/// <summary>
		/// Repaints the control.
		/// </summary>
		/// <param name="e">
		/// Paint event argument.
		/// </param>
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle colorRect = this.GetColorRect();
			Rectangle thumb = this.GetThumbRect();
			Rectangle valueRect;

			if (this.m_Orientation == Orientation.Horizontal)
				valueRect = new Rectangle(colorRect.Left, colorRect.Top, this.m_iThumbPos - 4, colorRect.Height);
			else valueRect = new Rectangle(colorRect.Left, colorRect.Top, colorRect.Width, this.m_iThumbPos - 4);

			SolidBrush brush = new SolidBrush(SystemColors.Window);
			e.Graphics.FillRectangle(brush, colorRect);
			brush.Color = this.m_Color;
			e.Graphics.FillRectangle(brush, valueRect);
			NDrawHelper.DrawBorder(
				e.Graphics,
				colorRect,
				Border.Flat,
				null,
				SystemPens.ControlText
				);

			this.DrawThumb(e.Graphics, thumb);

			brush.Dispose();
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			switch (this.m_Orientation)
			{
				case Orientation.Horizontal:
				{
					// The minimum sizes keep the track length (size minus 10) at 40 or more, so
					// the division in SetValue never divides by zero.
					if (width < 50) width = 50;
					if (height < 20) height = 20;
					break;
				}
				case Orientation.Vertical:
				{
					if (width < 20) width = 20;
					if (height < 50) height = 50;
					break;
				}
			}
			base.SetBoundsCore (x, y, width, height, specified);
			// The thumb is recomputed from the stored value, not the value from the thumb, so
			// resizing never changes Value.
			this.UpdateThumbPos();
		}
		#endregion
		#region Virtual Methods
		/// <summary>
		/// Sets new thumb position, refreshes the control, and calls OnValueChanged.
		/// </summary>
		/// <param name="newPos">
		/// New thumb position.
		/// </param>
		protected virtual void OnThumbMove(int newPos)
		{
			this.SetThumbPos(newPos);
			this.Refresh();
			// Raised on every thumb move, even when the rounded value did not change.
			this.OnValueChanged();
		}

		/// <summary>
		/// Called when value is changed. Default implementation
		/// fires the ValueChanged event.
		/// </summary>
		protected virtual void OnValueChanged()
		{
			if (this.ValueChanged != null)
				this.ValueChanged(
					this,
					new EventArgs()
					);
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// Updates the value according to new thumb position.
		/// </summary>
		/// <param name="x">
		/// The new thumb position.
		/// </param>
		internal void SetThumbPos(int x)
		{
			// Positions are clamped to the track, from 5 to size minus 5, so SetValue always
			// yields 0 to 255.
			if (x < 5) x = 5;

			switch (this.m_Orientation)
			{
				case Orientation.Horizontal: if (x > this.Width - 5) x = this.Width - 5; break;
				case Orientation.Vertical: if (x > this.Height - 5) x = this.Height - 5; break;
			}
			
			this.m_iThumbPos = x;
			this.SetValue();
		}

		/// <summary>
		/// Translates the color value to an equal thumb position.
		/// </summary>
		internal void UpdateThumbPos()
		{
			float length;

			if (this.m_Orientation == Orientation.Horizontal) length = this.Width - 10;
			else length = this.Height - 10;

			// The track is size minus 10 pixels long, scaled to 0..255. Example: Width 168 gives
			// length 158 and a unit of about 0.6196. Value 100 then gives distance 62 and thumb
			// position 67.
			float unit = (length) / (255);
			int dist = (int) Math.Round(this.m_iValue * unit);
			this.m_iThumbPos = dist + 5;
		}

		/// <summary>
		/// Translates thumb position to an equal color value, and
		/// stores the new value in m_iValue.
		/// </summary>
		internal void SetValue()
		{
			float length;

			if (this.m_Orientation == Orientation.Horizontal) length = this.Width - 10;
			else length = this.Height - 10;

			float unit = (length) / (255);
			// Inverse of UpdateThumbPos. Example: position 67 at Width 168 gives 62 / 0.6196 =
			// 100.06, rounded to 100. The track has fewer pixels than values, so a round trip can
			// shift the value: 101 maps to position 68, which maps back to 102.
			float dist = ((float)this.m_iThumbPos - 5) / unit;
			this.m_iValue = (int)Math.Round(dist);
		}
		#endregion
		#region Internal Methods
		/// <summary>
		/// Returns a rectangle containing the color.
		/// </summary>
		/// <returns>
		/// Rectangle containing the color.
		/// </returns>
		internal Rectangle GetColorRect()
		{
			Rectangle colorRect;

			if (this.m_Orientation == Orientation.Horizontal)
				colorRect = new Rectangle( 5, 0, this.Width - 10, this.Height - 9);
			else colorRect = new Rectangle( 0, 5, this.Width - 9, this.Height -10);

			return colorRect;
		}

		/// <summary>
		/// Returns a rectangle containing the thumb.
		/// </summary>
		/// <returns>
		/// Rectangle containing the thumb.
		/// </returns>
		internal Rectangle GetThumbRect()
		{
			Rectangle colorRect = this.GetColorRect();
			Rectangle thumb;

			if (this.m_Orientation == Orientation.Horizontal)
				thumb = new Rectangle( this.m_iThumbPos - 4, colorRect.Bottom + 1, 8, 6);
			else thumb = new Rectangle( colorRect.Right + 1, this.m_iThumbPos - 4, 6, 8);

			return thumb;
		}

		/// <summary>
		/// Draws the thumb.
		/// </summary>
		/// <param name="g">
		/// Graphics device.
		/// </param>
		internal void DrawThumb(Graphics g, Rectangle thumb)
		{
			Point[] points = new Point[4];

			if (this.m_Orientation == Orientation.Horizontal)
			{
				points[0] = new Point(thumb.Left, thumb.Bottom);
				points[1] = new Point(thumb.Left + 4, thumb.Top);
				points[2] = new Point(thumb.Right, thumb.Bottom);
			}
			else
			{
				points[0] = new Point(thumb.Left, thumb.Top + 4);
				points[1] = new Point(thumb.Right, thumb.Bottom);
				points[2] = new Point(thumb.Right, thumb.Top);
			}

			// Closing the polygon with its first point lets DrawLines outline all three sides.
			points[3] = points[0];

			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.FillPolygon(SystemBrushes.ControlDark, points);
			g.DrawLines(SystemPens.ControlText, points);
			g.SmoothingMode = SmoothingMode.Default;
		}
		#endregion
		#region Properties.
		/// <summary>
		/// Value
		/// </summary>
		[DefaultValue(0)]
		public int Value
		{
			get { return this.m_iValue; }
			set 
			{
				// Out-of-range values are ignored silently. Setting Value does not raise
				// ValueChanged.
				if (value < 0 || value > 255 || value == this.m_iValue) return;
				m_iValue = value;
				this.UpdateThumbPos();
				this.Refresh();
			}
		}

		/// <summary>
		/// The ColorBarMode.
		/// </summary>
		[DefaultValue(ColorBarMode.Red)]
		public ColorBarMode Mode
		{
			get 
			{
				// Green is stored as Color.Lime, the full-intensity green. Any color other than
				// Red or Lime reads back as Blue.
				if ( this.m_Color == Color.Red)
					return ColorBarMode.Red;
				else if ( this.m_Color == Color.Lime)
					return ColorBarMode.Green;
				else return ColorBarMode.Blue;
			}

			set
			{ 
				switch ( value )
					{
						case ColorBarMode.Red :
							this.m_Color = Color.Red;
							break;
						case ColorBarMode.Green :
							this.m_Color = Color.Lime;
							break;
						case ColorBarMode.Blue :
							this.m_Color = Color.Blue;
							break;
					}
				this.Refresh();
			}
		}

		/// <summary>
		/// Orientation
		/// </summary>
		[DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation
		{
			get {return this.m_Orientation; }
			set
			{
				//
				// Turn color bar 90 degrees, and change orientation.
				//

				if ((value == this.m_Orientation)) return;

				// Each size assignment goes through SetBoundsCore with the new orientation already
				// set, so the swapped sizes are raised to that orientation's minimums.
				this.m_Orientation = value;
				int width = this.Width;
				this.Width = this.Height;
				this.Height = width;
				this.UpdateThumbPos();
				this.Refresh();
			}
		}
		#endregion
	}
}
