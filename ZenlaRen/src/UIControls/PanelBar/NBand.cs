/*
 * A collapsible band for NPanelBar. Each band is a user control with a caption button docked at
 * its top and an NContainerPanel that receives whatever controls are put into the band at run
 * time. Clicking a collapsed band's caption calls Expand: the previously expanded band is marked
 * collapsed, the bar re-arranges, and both captions repaint. AnimateExpand can instead slide the
 * heights step by step on a worker thread. GetExpandHeight works out an expanded band's height
 * from the bar height and all caption heights. NBandCaptionButton paints the caption with a fill
 * chosen from the band state and the mouse, plus an optional image from the bar's image list.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Threading;

using System.Design;
using ZenlaRen.UIControls.Designers;

namespace ZenlaRen.UIControls.PanelBar
{
	#region NBand

	[ToolboxItem(false), Designer(typeof(NBandDesigner))]
	public class NBand : UserControl
	{
		/// <summary>
		/// Read when the caption paints, to choose its fill; Expand and Animating switch it between
		/// Expanded and Collapsed.
		/// </summary>
		internal BandState m_State ;
		internal NContainerPanel m_Container;
		internal int m_iAnimateSpeed ;
		internal NBandCaptionButton m_Caption ;
		internal int m_iCaptionHeight ;
		internal string m_Description ;

		//==================================================================
		public NBand()
		{
			// Painting happens only in WM_PAINT, by the control itself, into an off-screen buffer,
			// which reduces flicker as heights change.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint , true);
			this.SetStyle(ControlStyles.UserPaint , true);
			this.SetStyle(ControlStyles.DoubleBuffer , true);
			
			m_iAnimateSpeed = 20 ;
			m_iCaptionHeight = 22 ;
			
			m_Caption = new NBandCaptionButton() ;
			m_Caption.Height = m_iCaptionHeight ;
			m_Caption.Dock = DockStyle.Top ;
			// Setting Parent adds the caption to Controls, which calls OnControlAdded; that
			// override returns at once for the caption.
			m_Caption.Parent = this ;
		}
		//==================================================================
		private void CaptionClicked(object sender, EventArgs e)
		{
			// Only a collapsed band reacts; clicking the caption of the band that is already
			// expanded does nothing.
			if(m_State == BandState.Collapsed)
				this.Expand();
		}
		//==================================================================
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			m_Caption.Click += new EventHandler(CaptionClicked);
			// Moving the caption to the back of the z-order makes it dock first, so it stays at
			// the very top above the container panel.
			m_Caption.SendToBack();
		}
		//==================================================================
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded (e);
			// The caption and the container are the band's own parts and stay direct children; any
			// other control is moved into the container below.
			if(e.Control == m_Caption || e.Control == m_Container)
				return ;

			m_Caption.SendToBack();

			// In design mode the control is left as a direct child of the band and not moved into
			// the container.
			if(this.DesignMode)
				return ;
			
			if(m_Container == null)
			{
				m_Container = new NContainerPanel();
				this.Controls.Add(m_Container);
			}

			// Adding the control to the container takes it out of the band's own Controls, since a
			// control has only one parent.
			m_Container.Controls.Add(e.Control);
		}
		//==================================================================
		internal NBandCaptionButton CaptionButton
		{
			get{return m_Caption;}
		}
		//==================================================================
		internal void Expand()
		{
			// Without an NPanelBar parent there is no other band to collapse and nothing to
			// arrange, so the call does nothing.
			NPanelBar bar = this.Parent as NPanelBar ;			
			if(bar == null)
				return ;

			// Flags are switched first, then ArrangeBands runs, then both captions are refreshed
			// so their state-dependent fills repaint.
			NBand prev = bar.GetExpandedBand();
			if(prev != null)
				prev.m_State = BandState.Collapsed ;
			m_State = BandState.Expanded ;
			bar.ArrangeBands();
			if(prev != null)
				prev.m_Caption.Refresh();
			m_Caption.Refresh();
		}
		//==================================================================
		internal int GetExpandHeight()
		{
			NPanelBar bar = this.Parent as NPanelBar ;			
			if(bar == null)
				return 0 ;

			// Each band in the bar contributes its caption height minus one. Example: bar height
			// 300, m_iBorderOffset 2, three bands with 22-pixel captions gives 3 × 21 = 63 and an
			// offset of 2 × 2 + 2 = 6, so 300 − 63 + 22 − 6 = 253. Math.Max keeps the result at
			// least one caption tall on a short bar.
			int iAllCaptionsHeight = 0 ;
			foreach(NBand band in bar.Controls)
				iAllCaptionsHeight += band.m_iCaptionHeight - 1 ;
			int iBarOffset = bar.m_iBorderOffset * 2 + 2;
            int iHeight = bar.Height - iAllCaptionsHeight + m_iCaptionHeight - iBarOffset;
			return Math.Max(m_iCaptionHeight ,  iHeight );
		}
		//==================================================================
		protected virtual void AnimateExpand()
		{
			// With no band expanded there is nothing to shrink, so this band becomes expanded at
			// once and the bar re-arranges without animating.
			if( ((NPanelBar)this.Parent).GetExpandedBand() == null)
			{
				m_State = BandState.Expanded ;
				((NPanelBar)Parent).ArrangeBands();
				return;
			}
			
			System.Threading.Thread.Sleep(0) ;
			System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(Animating));
			// The thread is started and not joined, so AnimateExpand returns while the animation
			// is still running.
			thread.Start();
		}
		//==================================================================
		internal void Animating()
		{
			// Runs on a worker thread; every change to the controls is made on the UI thread through
			// Invoke, one step at a time, so the bands still repaint between the steps.
			NBand prevBand = ((NPanelBar)this.Parent).GetExpandedBand();
			this.Invoke((MethodInvoker)delegate
			{
				this.ContainerPanel.AutoScroll = false ;
				prevBand.ContainerPanel.AutoScroll = false ;
			});
			
			// The two positions in the bar's Controls decide which bands lie between the two and
			// which way they must slide.
			int iPrevIndex = this.Parent.Controls.IndexOf(prevBand);
			int iCurrIndex = this.Parent.Controls.IndexOf(this);
			
			// The step size depends on the two indexes. Previous 0 and current 4 gives 5 × |0 − 4
			// − 1| = 25 pixels per step; previous 2 and current 1 gives 5 × 0, raised to the
			// minimum of 5.
			int iPlus = Math.Max(5, 5 * Math.Abs(iPrevIndex - iCurrIndex - 1)) ;

			// The loop ends once the previous band is down to its caption height plus one pixel.
			while(prevBand.Height > prevBand.m_iCaptionHeight + 1)
			{
				//check so we do not drop the height below the caption 
				if(prevBand.Height - iPlus <= prevBand.m_iCaptionHeight + 1)
					iPlus = prevBand.Height - prevBand.m_iCaptionHeight - 1;

				this.Invoke((MethodInvoker)delegate
				{
					// When the new band has the higher index, the bands from it down to just after
					// the old one move up by the step. Otherwise the bands after the new one,
					// through the old one, move down. Either way the old band shrinks and the new
					// one grows by the same amount.
					if(iCurrIndex > iPrevIndex)
					{
						prevBand.Height -=iPlus ; 
						this.Height += iPlus ;
						for(int i = iCurrIndex ; i > iPrevIndex ; i--)
						{
							Control c = this.Parent.Controls[i];
							c.Location = new Point(c.Location.X , c.Location.Y - iPlus);
						}
					}
					else
					{
						for(int i = iCurrIndex + 1 ; i <= iPrevIndex ; i++)
						{
							Control c = this.Parent.Controls[i];
							c.Location = new Point(c.Location.X ,c.Location.Y + iPlus);
						}
						prevBand.Height -= iPlus ;
						this.Height += iPlus ;
					}
				});
			} 
			
			// Flags, caption repaints and scrolling are restored in one final UI-thread call,
			// after the heights have settled.
			this.Invoke((MethodInvoker)delegate
			{
				m_State = BandState.Expanded ;
				prevBand.m_State = BandState.Collapsed ;
				m_Caption.Refresh();
				prevBand.m_Caption.Refresh();
				ContainerPanel.AutoScroll = true ;
				prevBand.ContainerPanel.AutoScroll = true ;
			});
			System.Threading.Thread.Sleep(0) ;
		}
		//==================================================================
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public NContainerPanel ContainerPanel
		{
			get
			{
				// Created on first use. OnControlAdded returns early for it because m_Container is
				// assigned before the Add.
				if(m_Container == null)
				{
					m_Container = new NContainerPanel();
					this.Controls.Add(m_Container);
				}
				return m_Container ;
			}
		}
		//==================================================================
		[DefaultValue(null), Category("Nevron NBand")]
		[Description("Gets or sets the description for a NBand object. The description will appear as a tooltip as the user moves the mouse over the caption of the band.")]
		public string Description
		{
			get
			{
				return m_Description ;
			}
			set
			{
				m_Description = value ;
				// The tooltip is attached to the caption button, so the description appears over
				// the caption and not over the band's content.
				m_Caption.m_ToolTip.SetToolTip(m_Caption , m_Description) ;
			}
		}
		//==================================================================
		[Browsable(false)]
		public BandState State
		{
			get{return m_State ;}
			set
			{ 
				// A new value is stored only when it differs, the band is not already expanded,
				// and no band in the parent bar is expanded. So this setter never collapses an
				// expanded band, and it sets Expanded only while every band is collapsed.
				if(m_State == value)
					return ;
				
				if(m_State == BandState.Expanded)
					return ;

				if( ((NPanelBar)Parent).GetExpandedBand() != null)
					return ;
				
				m_State = value;
			}
		}
		//==================================================================
		[DefaultValue(null), Category("Nevron NBand"),]
		[Description("Gets or sets the caption for the band")]
		public string Caption
		{
			get{return m_Caption.Text;}
			set
			{ 
				m_Caption.Text = value ;
				m_Caption.Refresh();
			}
		}
		//==================================================================
		[DefaultValue(22),Category("Nevron NBand")]
		[Description("Gets or sets the height of the band caption.")]
		public int CaptionHeight
		{
			get{return m_iCaptionHeight ;}
			set
			{ 
				m_iCaptionHeight = value;
				// Keeps the caption button at the same height that GetExpandHeight uses for this
				// band.
				m_Caption.Height = value ;
			}
		}
		//==================================================================
		[DefaultValue(DockStyle.Top), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new DockStyle Dock
		{
			get{return base.Dock ;}
			set
			{
				// Any dock style other than Top is ignored, so the band stays docked to the top.
				if(value != DockStyle.Top)
					return ;
				base.Dock = value ;
			}
		}
		public int CaptionImageIndex
		{
			get{return m_Caption.m_iImageIndex ;}
			set
			{
				// −1, or any index outside the bar's image list, shows no image; see GetImage.
				m_Caption.m_iImageIndex = value ;
				m_Caption.Refresh();
			}
		}
	}
	#endregion
	#region NBandCaptionButton
	[ToolboxItem(false)]
	internal class NBandCaptionButton : NButton
	{
		internal ToolTip m_ToolTip ;
		internal string m_ToolTipText ;
		internal int m_iImageIndex ;

		//==================================================================
		public NBandCaptionButton():base()
		{
			// Height 20 is the button's own starting value; NBand sets it to its caption height
			// right after construction.
			this.Height = 20 ;
			this.TabStop = false ;
			this.Dock = DockStyle.Top ;
			m_Style = ButtonStyle.Default ;
			m_ToolTip = new ToolTip();
			m_ToolTip.AutomaticDelay = 500;
			m_ToolTipText = string.Empty;
			m_Format.Alignment = StringAlignment.Near;
			// −1 means no image.
			m_iImageIndex = -1 ;
		}
		//==================================================================
		protected override void DrawButton(Graphics g)
		{
			NBand parentBand = this.Parent as NBand;
			NPanelBar parentBar = parentBand.Parent as NPanelBar ;

			Color foreColor = Color.Empty ;

			Color last ;
			LinearGradientBrush brush = new LinearGradientBrush(this.ClientRectangle , SystemColors.ControlLightLight ,SystemColors.Control , 90);
			if(Enabled)
				foreColor = ForeColor;
			else
				foreColor = SystemColors.GrayText;

			bool bClipText = false ;
			// The expanded state takes priority over the mouse, and equal gradient colours give a
			// solid fill. A collapsed caption uses CalculateColor with 150 and window-coloured
			// text while pressed, and 100 while hovered. Otherwise it keeps the vertical gradient
			// from ControlLightLight to Control.
			if(parentBand.State == BandState.Expanded)
			{
				last = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight,50);
				brush.LinearColors = new Color[]{last , last};
			}
			else if(this.m_bMouseOver)
			{
				if(m_bMouseDown)
				{
					last = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 150);
					foreColor = SystemColors.Window ;
					brush.LinearColors = new Color[]{last , last};
				}
				else
				{
					last = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 100);
					brush.LinearColors = new Color[]{last , last};
				}
			}

			// The border uses the bar's m_DarkColor and is one pixel smaller than the client size,
			// so the right and bottom edges fall inside the control.
			Pen pen = new Pen(parentBar.m_DarkColor);
			g.FillRectangle(brush , this.ClientRectangle);
			Rectangle rect = new Rectangle(0 , 0, this.Width - 1 , this.Height - 1) ;
			g.DrawRectangle(pen , rect);

			// The text rectangle is adjusted by 20 when an image was drawn, leaving room for the
			// 16-pixel image placed at x = 4, and by 5 otherwise.
			if(DrawImage(g))
				NDrawHelper.InflateRect(ref rect , 20 , 0 , -20	, 0);
			else
				NDrawHelper.InflateRect(ref rect , 5 , 0 ,-5 	, 0);
			DrawText(g , rect , foreColor , bClipText);			
			brush.Dispose();
			pen.Dispose();
		}
		//==================================================================
		internal Image GetImage()
		{
			// The caption's parent is the band and the band's parent is the bar, so the image list
			// is read from two levels up.
			NPanelBar parentBar = this.Parent.Parent as NPanelBar ;
			if(parentBar.m_ImageList == null)
				return null;
			// Negative indexes and indexes past the last image return null; with 3 images only
			// indexes 0 to 2 give an image.
			if(m_iImageIndex < 0 || m_iImageIndex > parentBar.m_ImageList.Images.Count - 1)
				return null ;
			return parentBar.m_ImageList.Images[m_iImageIndex];
		}
		//==================================================================
		internal bool DrawImage(Graphics g)
		{
			Image image = GetImage();
			// No image is drawn on a caption narrower than 25 pixels, and the caller then uses the
			// smaller text adjustment.
			if(image == null ||  this.Width < 25)
				return false ;
			
			// Larger images are scaled into a new 16×16 bitmap. The target rectangle is 16×16 in
			// any case and centred vertically, so a 22-pixel caption places it at y = (22 − 16) /
			// 2 = 3.
			if(image.Width > 16 || image.Height > 16)
				image = new Bitmap(image , new Size(16 , 16 ));
			Rectangle imageRect = new Rectangle(4 , (Height - 16) /2 ,16 ,16);
			g.DrawImage(image , imageRect);
			image.Dispose();
			return true ;
		}
	}
	#endregion
}
