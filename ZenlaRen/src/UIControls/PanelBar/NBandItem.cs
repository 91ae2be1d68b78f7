/*
 * Holds the state, position and drawing of one cell that an NBandItemSelector lays out and paints.
 * Its ItemState (Normal, Track, Selected, TrackSelected) chooses the background that
 * PaintBackground draws. Changing the state sets the redraw flag that the selector's
 * SmartInvalidate reads, and PanelPaint clears that flag after drawing. ToggleItemState and
 * UpgradedTrackState only compute a state, and the caller assigns it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ZenlaRen.Utility;

namespace ZenlaRen.UIControls.PanelBar
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NBandItem
	{
	#region Members
		protected int			m_nDistanceFromBorder;
		protected ItemState		m_nItemState;
		protected NBandItemSelector m_imageSelector;
		protected Rectangle		m_Position;
		protected bool			m_bNeedsRedraw;
		
		protected string		m_Text;
	#endregion

	#region c'tor
		public NBandItem(NBandItemSelector imageSelector, int nDistanceFromBorder)
		{
			m_nDistanceFromBorder = nDistanceFromBorder;
			m_imageSelector = imageSelector;
			m_Text = string.Empty;
			m_nItemState = ItemState.Normal;
			m_Position = new Rectangle(0, 0, 0, 0);
			m_bNeedsRedraw = true;
		}

	#endregion

	#region methods
		/// <summary>
		/// Returns, without assigning it, the state a Space press gives under multiple selection:
		/// Normal and Track become TrackSelected, while Selected and TrackSelected become Track.
		/// </summary>
		public ItemState ToggleItemState()
		{
			if(this.m_nItemState == ItemState.Normal)
				return ItemState.TrackSelected;
			if(this.m_nItemState == ItemState.Track)
				return ItemState.TrackSelected;
			if(this.m_nItemState == ItemState.Selected)
				return ItemState.Track;
			if(this.m_nItemState == ItemState.TrackSelected)
				return ItemState.Track;
			return m_nItemState;
		}
		/// <summary>
		/// Gives the state an item takes when keyboard tracking moves onto it, so that it keeps its
		/// selection: Normal becomes Track and Selected becomes TrackSelected. Track and
		/// TrackSelected come back unchanged.
		/// </summary>
		public ItemState UpgradedTrackState()
		{
			if(this.m_nItemState == ItemState.Normal)
				return ItemState.Track;
			if(this.m_nItemState == ItemState.Selected)
				return ItemState.TrackSelected;
			return m_nItemState;
		}
		public bool IsPointInPanel(Point pt)
		{
			return m_Position.Contains(pt);
		}
		public virtual void OnPanelPaintContents(Graphics g)
		{
		}
		/// <summary>
		/// Draws in local coordinates (0,0 to Width,Height) because the selector paints into a
		/// bitmap the size of one cell and then copies it to Position. The order is the selector's
		/// BackColor, then the state background, then the subclass contents.
		/// </summary>
		public virtual void PanelPaint(Graphics graphicsTarget)
		{
			Rectangle gPanel = new Rectangle(0, 0, m_Position.Width, m_Position.Height);
			SolidBrush nbackBrush = new SolidBrush(m_imageSelector.BackColor);
			graphicsTarget.FillRectangle(nbackBrush, gPanel);
			nbackBrush.Dispose();
			this.PaintBackground(graphicsTarget);
			this.OnPanelPaintContents(graphicsTarget);
			m_bNeedsRedraw = false;
		}
	#endregion

	#region properties
		public string Text
		{
			get { return m_Text; }
			set 
			{ 
				m_Text = value;	
			}
		}
		public int DistanceFromBorder
		{
			get { return m_nDistanceFromBorder; }
			set 
			{ 
				m_nDistanceFromBorder = value;	
			}
		}
		public bool NeedsRedraw
		{
			get {return m_bNeedsRedraw;}
		}
		public System.Drawing.Rectangle Position
		{
			get { return m_Position; }
			set { m_Position = value; }
		}

		/// <summary>
		/// Get the bounding rectangle inflated by one pixel
		/// </summary>
		public System.Drawing.Rectangle InflatedPosition
		{
			// For example, Position (10,10,20,20) gives (9,9,22,22), so invalidating it also
			// covers the frame edge.
			get { return new Rectangle(m_Position.Left-1, m_Position.Top-1, m_Position.Width+2, m_Position.Height+2); }
		}
		public ItemState ItemState
		{
			get{
				return m_nItemState;
			}
			set
			{
				ItemState	nOldItemState = m_nItemState;
				m_nItemState = value;
				// Only a real change marks the item for redraw, so assigning the same state again
				// causes no extra repaint.
				if(nOldItemState != value)
					Invalidate();
			}
		}
	#endregion

	#region implementation
		protected virtual void Draw3DFrame(Graphics g, System.Drawing.Rectangle rect)
		{
			// DrawRectangle outlines width+1 by height+1 pixels, so shrinking by one keeps the
			// frame inside rect.
			rect.Width -= 1;
			rect.Height -= 1;
			g.DrawRectangle(SystemPens.Highlight, rect);
		}
		public Rectangle GetPaintRectangle()
		{
			// Insets by the border distance on every side, with one more pixel off the width and
			// height. For example, a 32x32 item with distance 2 gives (2,2,27,27).
			Rectangle r = new Rectangle(m_nDistanceFromBorder,
										m_nDistanceFromBorder,
										m_Position.Width - m_nDistanceFromBorder*2 - 1,
										m_Position.Height-m_nDistanceFromBorder*2 - 1);
			return r;
		}
		protected void PaintBackground(Graphics g)
		{
			Rectangle rect = new Rectangle(0, 0, m_Position.Width, m_Position.Height);
            // The 40 blend fills Selected items, and the 80 blend (the brush's starting colour)
            // fills Track and TrackSelected. Normal paints nothing, leaving PanelPaint's BackColor
            // fill.
            Color backColor = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 40);
            Color selectedColor = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 80);
			SolidBrush brush = new SolidBrush(selectedColor);
			switch(m_nItemState)
			{
				case(ItemState.Selected):
				{
					brush.Color = backColor;
					g.FillRectangle(brush, rect);
					this.Draw3DFrame(g, rect);
					break;
				}
				case(ItemState.TrackSelected):
				{
					brush.Color = selectedColor;
					g.FillRectangle(brush, rect);
					this.Draw3DFrame(g, rect);
					break;
				}
				case(ItemState.Track):
				{
					g.FillRectangle(brush, rect);
					this.Draw3DFrame(g, rect);
					break;
				}
				case(ItemState.Normal):
				{
					break;
				}
			}
			brush.Dispose();
		}
		public void Invalidate()
		{
			m_bNeedsRedraw = true;
		}
		public virtual object Clone()
		{
			// MemberwiseClone makes a shallow copy, so the clone shares the same NBandItemSelector
			// reference while Position, state and flags are copied as values.
			return this.MemberwiseClone();
		}

#endregion
	}
}
