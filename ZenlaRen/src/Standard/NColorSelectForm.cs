/*
 * Shows a popup grid of color swatches with a "Choose color..." button below it, and returns the
 * picked color through the Color property. Load sizes the grid and the form to fit, and adds a
 * hidden cancel button so Escape closes the form. It also captures the mouse, so the form's own
 * MouseDown and MouseMove handlers forward clicks and moves to the grid or the button. Choosing a
 * swatch, or confirming the system color dialog, stores the color, sets DialogResult to OK and
 * closes the form. Any other way of closing keeps the starting color.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaRen.Standard
{
	class NColorSelectForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The location is used as given because InitializeComponent sets StartPosition to Manual.
		/// defaultColor is both the first selection and the result when nothing is chosen.
		/// </summary>
		public NColorSelectForm(Point location, Color defaultColor)
		{
			Size = new Size(185, 144);

			Location = location;
			m_DefaultColor = defaultColor;

			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.ChooseColorButton = new System.Windows.Forms.Button();
			this.nColorImageSelector1 = new NColorImageSelector();
			this.SuspendLayout();
			// 
			// ChooseColorButton
			// 
			this.ChooseColorButton.Location = new System.Drawing.Point(4, 117);
			this.ChooseColorButton.Name = "ChooseColorButton";
			this.ChooseColorButton.Size = new System.Drawing.Size(175, 23);
			this.ChooseColorButton.TabIndex = 1;
			this.ChooseColorButton.Text = "Choose color...";
			this.ChooseColorButton.Click += new System.EventHandler(this.ChooseColorButton_Click);
			// 
			// nColorImageSelector1
			// 
			this.nColorImageSelector1.AcceptDeleteButton = false;
			this.nColorImageSelector1.AcceptEnterKey = false;
			this.nColorImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalOverflow;
			this.nColorImageSelector1.Location = new System.Drawing.Point(-2, -3);
			this.nColorImageSelector1.LockInvalidate = false;
			this.nColorImageSelector1.MaxColCount = 8;
			this.nColorImageSelector1.MaxRowCount = 8;
			this.nColorImageSelector1.Name = "nColorImageSelector1";
			this.nColorImageSelector1.PanelDistance = new System.Drawing.Size(2, 2);
			this.nColorImageSelector1.PanelSize = new System.Drawing.Size(21, 21);
			this.nColorImageSelector1.RespondToKeyboardEvents = true;
			this.nColorImageSelector1.RespondToMouseEvents = true;
			this.nColorImageSelector1.SelectedColor = System.Drawing.Color.Black;
			this.nColorImageSelector1.SelectedPanel = null;
			this.nColorImageSelector1.SelectedPanelIndex = -1;
			this.nColorImageSelector1.Size = new System.Drawing.Size(201, 111);
			this.nColorImageSelector1.TabIndex = 0;
			// 
			// NColorSelectForm
			// 
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(179, 139);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ChooseColorButton,
																		  this.nColorImageSelector1});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NColorSelectForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NColorSelectForm_MouseDown);
			this.Load += new System.EventHandler(this.NColorSelectForm_Load);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.NColorSelectForm_MouseMove);
			this.ResumeLayout(false);
		}
		#endregion

		private Button cancelButton = new Button();
		private Button ChooseColorButton;
		private NColorImageSelector nColorImageSelector1;
		private System.ComponentModel.Container components;

		protected System.Drawing.Color	m_DefaultColor;
		protected int	m_nDividerLinePosition;

		private void NColorSelectForm_Load(object sender, System.EventArgs e)
		{
			nColorImageSelector1.SelectedItemChanged += new EventHandler(OnSelectedItemChanged);
			// A 5x5 button placed off-screen at (-10,-10) and set as CancelButton, so Escape
			// closes the form with DialogResult.Cancel without a visible control.
			cancelButton.Size = new Size(5, 5);
			cancelButton.Location = new Point(-10, -10);
			cancelButton.Click += new EventHandler(cancelButton_Click);
			this.Controls.Add(cancelButton);
			cancelButton.TabIndex = 0;
			cancelButton.TabStop = false;
			cancelButton.DialogResult = DialogResult.Cancel;
			this.CancelButton = cancelButton;

			nColorImageSelector1.Location = new Point(0, 0);
			nColorImageSelector1.PanelSize = new Size(21, 21);
			nColorImageSelector1.PanelDistance = new Size(0, 0);
			nColorImageSelector1.LayoutStrategy = LayoutStrategy.lsHorizontalMaxCol;
			nColorImageSelector1.MaxColCount = 8;
			nColorImageSelector1.SelectedColor = m_DefaultColor;
			nColorImageSelector1.AcceptEnterKey = true;
			nColorImageSelector1.RearrangePanels();
			nColorImageSelector1.Invalidate();

			// The form is sized to the grid plus the window borders. For example, if GetSize gives
			// 168x105 and the button is 23 high, the client height is 23+105+5 = 133 and the
			// button top is 109.
			Size s = nColorImageSelector1.GetSize();
			nColorImageSelector1.Width = s.Width;
			nColorImageSelector1.Height = s.Height;

			int nWindowBorderWidth = this.Width - this.ClientRectangle.Width;
			int nWindowBorderHeight = this.Height - this.ClientRectangle.Height;
			this.Width = s.Width + nWindowBorderWidth;
			this.Height = ChooseColorButton.Height + s.Height + 5 + nWindowBorderHeight;
			m_nDividerLinePosition = s.Height + 1;

			ChooseColorButton.Location = new Point(0, 0);
			ChooseColorButton.Width = s.Width;
			ChooseColorButton.Top = s.Height + 4;
			nColorImageSelector1.Focus();
			// With capture held, clicks outside the form still reach NColorSelectForm_MouseDown,
			// and clicks on child controls arrive here instead of at the controls, so they are
			// forwarded by hand.
			this.Capture = true;
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void OnSelectedItemChanged(object sender, EventArgs e)
		{
			// Any change of selection in the grid counts as a final choice and closes the form.
			m_DefaultColor = nColorImageSelector1.SelectedColor;
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void ChooseColorButton_Click(object sender, System.EventArgs e)
		{
			ColorDialog colorDialog = new ColorDialog();
			colorDialog.FullOpen = true;
			colorDialog.Color = m_DefaultColor;
			// If the dialog is cancelled, the color and DialogResult stay unchanged, but the popup
			// still closes.
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				m_DefaultColor = colorDialog.Color;
				this.DialogResult = DialogResult.OK;
			}
			colorDialog.Dispose();
			Close();
		}

		public Color Color{
			get
			{
				return m_DefaultColor;
			}
		}

		private void NColorSelectForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			// Coordinates are client-relative, so a point outside the client rectangle is a click
			// off the popup and cancels it.
			if (!this.ClientRectangle.Contains(p))
			{
				cancelButton_Click(null, null);
				return;
			}
		    
			// Did we click in the Image Selection Area?
			Rectangle r = new Rectangle(nColorImageSelector1.Location, nColorImageSelector1.ClientSize);
			if (r.Contains(p))
			{
				nColorImageSelector1.OnMouseDown(null, e);
				return;
			}
		    
			r = new Rectangle(ChooseColorButton.Location, ChooseColorButton.ClientSize);
			if (r.Contains(p))
			{
				ChooseColorButton_Click(null, null);
				return;
			}
		}

		private void NColorSelectForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Every move is passed on, because captured mouse input never reaches the grid
			// directly.
			nColorImageSelector1.OnMouseMove(null, e);
		}
	}
}
