/*
 * Shows a white popup grid of picture boxes, three per row, one for each line-link style, and
 * applies the clicked style. InitFlowItems pairs 18 styles with the image at the same index in
 * three image lists: normal, hover and selected. The order of its Add calls must match the image
 * order in the lists. The picture boxes exist only while the control has a window handle: they are
 * built and laid out in OnHandleCreated and disposed in OnHandleDestroyed. Hovering swaps in the
 * hover image, and when UseSelectedLinkStyle is set the current SelectedLinkStyle shows its
 * selected image. A click stores the style, runs CmdApplyFlowStyle with it and closes CtxLinks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Melleren.Command;
using Melleren.Framework;
using ZenlaRen.Diagram;

namespace Melleren
{
	public class LinkStylePopup : UserControl
	{
		/// <summary>
		/// Holds one style with its three images; each picture box keeps its item in Tag, which the
		/// hover and click handlers cast back.
		/// </summary>
		private class LinkCommandItem
		{
			internal LineLinkStyle LinkStyle;
			internal Image Image;
			internal Image ImageOver;
			internal Image ImageSelected;
			internal LinkCommandItem(LineLinkStyle linkStyle, Image image, Image imageOver, Image imageSelected)
			{
				this.LinkStyle = linkStyle;
				this.Image = image;
				this.ImageOver = imageOver;
				this.ImageSelected = imageSelected;
			}
		}
		#region Instance Variables

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList ilFlows;
		private System.Windows.Forms.ImageList ilFlowsOver;
		private System.Windows.Forms.ImageList ilFlowsSelected;
		private System.Collections.Generic.List<LinkStylePopup.LinkCommandItem> flowItems;
		private LineLinkStyle selectedLinkStyle;
		/// <summary>
		/// When true, UpdateHoverState highlights the box whose style equals SelectedLinkStyle with
		/// its selected image.
		/// </summary>
		internal bool UseSelectedLinkStyle = false;

		#endregion

		#region Construction/Destruction
		/// <summary>
		/// Erstellt ein neues Objekt
		/// </summary>
		public LinkStylePopup() : base()
		{
			InitializeComponent();
			this.InitFlowItems();			
		}
		#endregion

		#region helper methods
		/// <summary>
		/// Initialisiert die Liste der verfügbaren Linkstyles
		/// </summary>
		private void InitFlowItems()
		{
			// One shared index steps from 0 to 17, so style n always gets image n from all three
			// lists.
			int imgInd = 0;
			this.flowItems = new System.Collections.Generic.List<LinkStylePopup.LinkCommandItem>();
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.Orthogonal,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd])); 
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.OrthogonalDiagonal,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.RectLStyle,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.RectTStyle,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.StoredRoute,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.Diagonal,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.DiagonalHorizontalVertical,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.DiagonalVerticalHorizontal,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.Horizontal,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.HorizontalDiagonal,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.HorizontalVertical,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.Vertical,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.VerticalDiagonal,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.VerticalHorizontal,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.HorizontalStyle,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.VerticalStyle,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.Straight,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
			imgInd++;
			this.flowItems.Add(new LinkCommandItem(LineLinkStyle.Curved,
				this.ilFlows.Images[imgInd], this.ilFlowsOver.Images[imgInd],
				this.ilFlowsSelected.Images[imgInd]));
		}
		#endregion

		#region Overridings
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);
			// Boxes are built only once a handle exists; UpdateHoverState(null) then sets the
			// initial normal or selected images.
			this.AddControls();
			this.UpdateHoverState(null);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Children are disposed before the base handler runs, so a later handle creation
			// builds a fresh set through AddControls.
			this.RemoveControls();
			base.OnHandleDestroyed(e);
		}
		#endregion

		#region Private controls
		private void AddControls()
		{
			PictureBox pb;
			foreach(LinkCommandItem item in this.flowItems)
			{
				pb = new PictureBox();
				pb.Location = new Point(0,0);
				pb.BackColor = System.Drawing.Color.Transparent;
				pb.Image = item.Image;
				pb.Name = item.LinkStyle.ToString();
				pb.Tag = item;
				pb.Size = new Size(64,36);
				pb.SizeMode = PictureBoxSizeMode.CenterImage;
				pb.TabIndex = 0;
				pb.TabStop = false;
				pb.MouseHover += new EventHandler(pict_MouseEnter);
				// pict_MouseEnter fits the MouseEventHandler signature because MouseEventArgs
				// derives from EventArgs, so moving inside a box keeps its hover image.
				pb.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pict_MouseEnter);
				pb.MouseEnter += new EventHandler(pict_MouseEnter);
				pb.MouseLeave += new EventHandler(pict_MouseLeave);
				pb.Click += new EventHandler(pict_Click);
				this.Controls.Add(pb);
			}
			this.ArrangeFlowImages();
		}

		private void RemoveControls()
		{
			// Every child is cast to PictureBox here, so the control must hold nothing but the
			// boxes from AddControls.
			foreach(PictureBox pb in this.Controls)
			{
				pb.Image = null;
				pb.Tag = null;
				// Detaching with new delegate instances works because delegates with the same
				// target and method compare equal.
				pb.MouseHover -= new EventHandler(pict_MouseEnter);
				pb.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.pict_MouseEnter);
				pb.MouseEnter -= new EventHandler(pict_MouseEnter);
				pb.MouseLeave -= new EventHandler(pict_MouseLeave);
				pb.Click -= new EventHandler(pict_Click);
				pb.Dispose();
			}
			this.Controls.Clear();
		}

		private void ArrangeFlowImages()
		{
			int row = 0;
			int column = 0;
			foreach(Control ctrl in this.Controls)
			{
				// Each cell is 64x36, matching the picture box size.
				ctrl.Location = new Point(column*64,row*36);
				column++;
				if ((column % 3) == 0)
				{
					row++;
					column = 0;
				}
			}
			// With 18 boxes, row reaches 6 after the last full row of three, giving 192x216; 192
			// is three columns of 64.
			this.Size = new Size(192,row*36);
		}
		#endregion

		#region Selected linkstyle
		internal LineLinkStyle SelectedLinkStyle
		{
			get { return this.selectedLinkStyle; }
			set { this.selectedLinkStyle = value; }
		}
		#endregion

		#region Event Handling
		private void UpdateHoverState(PictureBox selected)
		{
			Image newImage;
			foreach(PictureBox pb in this.Controls)
			{
				// Depends on every box carrying a LinkCommandItem in Tag, as set in AddControls.
				LinkCommandItem item = (LinkCommandItem)pb.Tag;
				// Priority is hover image first, then selected image, then normal image.
				if (pb==selected)
				{
					newImage = item.ImageOver;
				}
				else if (this.UseSelectedLinkStyle && item.LinkStyle == this.selectedLinkStyle)
				{
					newImage = item.ImageSelected;
				}
				else
				{
					newImage = item.Image;
				}
				// Assigns only on change, so frequent MouseMove calls leave unchanged boxes alone.
				if (pb.Image != newImage) {pb.Image = newImage;}
			}
		}

		private void pict_MouseEnter(object sender, EventArgs e)
		{
			if (sender is PictureBox)
			{
				this.UpdateHoverState((PictureBox)sender);
			}
		}

		private void pict_MouseLeave(object sender, EventArgs e)
		{
			this.UpdateHoverState(null);
		}

		private void pict_Click(object sender, EventArgs e)
		{
			try
			{
				if (sender is PictureBox)
				{
					LinkCommandItem item = (LinkCommandItem)((PictureBox)sender).Tag;
					// The style is stored before the command runs, so SelectedLinkStyle reflects
					// the click even if the command throws.
					this.SelectedLinkStyle = item.LinkStyle;
					// Aktionskommando ausführen
					new CmdApplyFlowStyle().Execute(this.SelectedLinkStyle);
					MellerenApplication.Current.CtxLinks.Close();
				}
			}
			catch(Exception ex)
			{
				// Failures are only traced; the popup is then not closed.
				FWTrace.TraceException(ex, "Fehler beim Setzten der Verbindungsart!");
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing components also disposes the three image lists, which were created with
			// this container.
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkStylePopup));
			this.ilFlows = new System.Windows.Forms.ImageList(this.components);
			this.ilFlowsOver = new System.Windows.Forms.ImageList(this.components);
			this.ilFlowsSelected = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// ilFlows
			// 
			this.ilFlows.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilFlows.ImageStream")));
			this.ilFlows.TransparentColor = System.Drawing.Color.White;
			this.ilFlows.Images.SetKeyName(0, "");
			this.ilFlows.Images.SetKeyName(1, "");
			this.ilFlows.Images.SetKeyName(2, "");
			this.ilFlows.Images.SetKeyName(3, "");
			this.ilFlows.Images.SetKeyName(4, "");
			this.ilFlows.Images.SetKeyName(5, "");
			this.ilFlows.Images.SetKeyName(6, "");
			this.ilFlows.Images.SetKeyName(7, "");
			this.ilFlows.Images.SetKeyName(8, "");
			this.ilFlows.Images.SetKeyName(9, "");
			this.ilFlows.Images.SetKeyName(10, "");
			this.ilFlows.Images.SetKeyName(11, "");
			this.ilFlows.Images.SetKeyName(12, "");
			this.ilFlows.Images.SetKeyName(13, "");
			this.ilFlows.Images.SetKeyName(14, "");
			this.ilFlows.Images.SetKeyName(15, "");
			this.ilFlows.Images.SetKeyName(16, "");
			this.ilFlows.Images.SetKeyName(17, "");
			// 
			// ilFlowsOver
			// 
			this.ilFlowsOver.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilFlowsOver.ImageStream")));
			this.ilFlowsOver.TransparentColor = System.Drawing.Color.White;
			this.ilFlowsOver.Images.SetKeyName(0, "");
			this.ilFlowsOver.Images.SetKeyName(1, "");
			this.ilFlowsOver.Images.SetKeyName(2, "");
			this.ilFlowsOver.Images.SetKeyName(3, "");
			this.ilFlowsOver.Images.SetKeyName(4, "");
			this.ilFlowsOver.Images.SetKeyName(5, "");
			this.ilFlowsOver.Images.SetKeyName(6, "");
			this.ilFlowsOver.Images.SetKeyName(7, "");
			this.ilFlowsOver.Images.SetKeyName(8, "");
			this.ilFlowsOver.Images.SetKeyName(9, "");
			this.ilFlowsOver.Images.SetKeyName(10, "");
			this.ilFlowsOver.Images.SetKeyName(11, "");
			this.ilFlowsOver.Images.SetKeyName(12, "");
			this.ilFlowsOver.Images.SetKeyName(13, "");
			this.ilFlowsOver.Images.SetKeyName(14, "");
			this.ilFlowsOver.Images.SetKeyName(15, "");
			this.ilFlowsOver.Images.SetKeyName(16, "");
			this.ilFlowsOver.Images.SetKeyName(17, "");
			// 
			// ilFlowsSelected
			// 
			this.ilFlowsSelected.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilFlowsSelected.ImageStream")));
			this.ilFlowsSelected.TransparentColor = System.Drawing.Color.White;
			this.ilFlowsSelected.Images.SetKeyName(0, "");
			this.ilFlowsSelected.Images.SetKeyName(1, "");
			this.ilFlowsSelected.Images.SetKeyName(2, "");
			this.ilFlowsSelected.Images.SetKeyName(3, "");
			this.ilFlowsSelected.Images.SetKeyName(4, "");
			this.ilFlowsSelected.Images.SetKeyName(5, "");
			this.ilFlowsSelected.Images.SetKeyName(6, "");
			this.ilFlowsSelected.Images.SetKeyName(7, "");
			this.ilFlowsSelected.Images.SetKeyName(8, "");
			this.ilFlowsSelected.Images.SetKeyName(9, "");
			this.ilFlowsSelected.Images.SetKeyName(10, "");
			this.ilFlowsSelected.Images.SetKeyName(11, "");
			this.ilFlowsSelected.Images.SetKeyName(12, "");
			this.ilFlowsSelected.Images.SetKeyName(13, "");
			this.ilFlowsSelected.Images.SetKeyName(14, "");
			this.ilFlowsSelected.Images.SetKeyName(15, "");
			this.ilFlowsSelected.Images.SetKeyName(16, "");
			this.ilFlowsSelected.Images.SetKeyName(17, "");
			// 
			// LinkStylePopup
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Name = "LinkStylePopup";
			this.Size = new System.Drawing.Size(202, 239);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
