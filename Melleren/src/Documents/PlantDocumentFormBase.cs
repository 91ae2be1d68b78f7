/*
 * Dialog base for editing a plant document, with OK, Apply and Cancel buttons plus a status label
 * and progress bar in a bottom frame. Subclasses hook in through the virtual subscribe and binding
 * methods, which the Document setter calls to detach from the old document and attach to the new
 * one, and through ApplyChanges and RejectChanges. OK closes the form only when ApplyChanges
 * returns true. Every close, including OK, runs RejectChanges from FormClosing. HasChanges
 * controls whether OK and Apply are enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Melleren.Documents
{
	internal class PlantDocumentFormBase : Form
	{
		protected MellerenApplication _app = MellerenApplication.Current;

		protected UiPlantDocument _document;
		/// <summary>
		/// Starts as true so that setting HasChanges to false in the constructor passes the change
		/// check and disables OK and Apply.
		/// </summary>
		private bool _hasChanges = true;

		public PlantDocumentFormBase()
		{
			InitializeComponent();
			FormUtil.SetAppIcon(this);

			this.statusLabel.Text = String.Empty;
			this.HasChanges = false;
		}

		protected UiPlantDocument Document
		{
			get { return _document; }
			set
			{
				if (_document != null)
				{
					UnSubscribeEvents(_document);
					RemoveBindings(_document);
				}

				_document = value;

				if (_document != null)
				{
					SubscribeEvents(_document);
					AddBindings(_document);
				}
			}
		}

		/// <summary>
		/// The buttons are touched only when the value changes. ApplyButtonEnabled can still set
		/// Apply independently afterwards.
		/// </summary>
		public bool HasChanges
		{
			get { return _hasChanges; }
			set
			{
				if (value != _hasChanges)
				{
					_hasChanges = value;
					btnApply.Enabled = _hasChanges;
					btnOK.Enabled = _hasChanges;					
				}
			}
		}

		public bool CancelButtonFocused
		{
			get { return btnCancel.Focused; }
		}

		public void FocusCancelButton()
		{
			if (btnCancel.CanFocus)
			{
				btnCancel.Focus();
			}
		}

		public string CancelButtonText
		{
			get { return btnCancel.Text; }
			set { btnCancel.Text = value; }
		}

		public string OKButtonText
		{
			get { return btnOK.Text; }
			set { btnOK.Text = value; }
		}

		public string ApplyButtonText
		{
			get { return btnApply.Text; }
			set { btnApply.Text = value; }
		}

		public bool OKButtonVisible
		{
			get { return btnOK.Visible; }
			set { btnOK.Visible = value; }
		}

		public bool ApplyButtonEnabled
		{
			get { return btnApply.Enabled; }
			set { btnApply.Enabled = value; }
		}

		protected virtual void SubscribeEvents(UiPlantDocument doc)
		{
		}

		protected virtual void UnSubscribeEvents(UiPlantDocument doc)
		{
		}

		protected virtual void AddBindings(UiPlantDocument doc)
		{
		}

		protected virtual void RemoveBindings(UiPlantDocument doc)
		{
		}

		public virtual bool ApplyChanges()
		{
			return true;
		}

		public virtual void RejectChanges()
		{
		}

		protected virtual void OnCancel()
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		protected virtual void OnApply()
		{
			ApplyChanges();
		}

		protected virtual void OnOk()
		{
			if (ApplyChanges())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			OnCancel();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			OnOk();
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			OnApply();
		}

		private void PlantDocumentFormBase_FormClosing(
			object sender,
			FormClosingEventArgs e)
		{
			// reject unapplied changes
			RejectChanges();
		}

		/// <summary>
		/// A null info clears the status text and progress.
		/// </summary>
		protected ProgressInfo ShowStatus(ProgressInfo info)
		{
			if (info != null)
			{
				return ShowStatus(info.Message, info.Progress);
			}
			else
			{
				return ShowStatus(String.Empty, 0);
			}
		}

		/// <summary>
		/// When this form is hidden, the status goes to the application instead. Otherwise it
		/// returns the previous label text and bar value, so the caller can restore them with
		/// ShowStatus(ProgressInfo). progval is a fraction: 0.42 shows 42 and values above 1 are
		/// capped at 100. A bar value of 0 hides the bar and restores the default cursor.
		/// </summary>
		protected ProgressInfo ShowStatus(string msg, double progval)
		{
			// If I am not visible, some one of my parents is. He has to do the progress job.
			if (!Visible)
				return MellerenApplication.Current.ShowStatus(msg, progval);

			// And I'm visible...
			ProgressInfo info = new ProgressInfo(statusLabel.Text, progressBar.Value);

			statusLabel.Text = msg;

			progressBar.Value = (int)Math.Min(progval * 100d, 100);
			progressBar.Visible = (progressBar.Value > 0);

			statusLabel.Text = msg;
			statusLabel.Visible = !String.IsNullOrEmpty(statusLabel.Text);

			if (progressBar.Visible)
			{
				if (Cursor.Current != Cursors.WaitCursor)
				{
					Cursor.Current = Cursors.WaitCursor;
				}
			}
			else
			{
				if (Cursor.Current != Cursors.Default)
				{
					Cursor.Current = Cursors.Default;
				}
			}

			// adjust left border
			SizeStausLabel();

			// Do paint...
			progressBar.Refresh();
			statusLabel.Refresh();
			// DoEvents lets the form repaint during long work on the UI thread, which also
			// processes any queued input.
			Application.DoEvents();

			return info;
		}

		/// <summary>
		/// Fits the label between the rightmost visible left-anchored control and the leftmost
		/// visible right-anchored one, with 2 pixels of padding on each side. With the designer
		/// layout, the bar visible and all buttons shown: the bar's right edge at 94 gives Left 96,
		/// and OK at 376 gives Width 376-96-2 = 278.
		/// </summary>
		private void SizeStausLabel()
		{
			int borderLeft = 0;
			int borderRight = buttonFrame.Width;

			foreach (Control control in buttonFrame.Controls)
			{
				if (control.Visible && control != statusLabel)
				{
					if ((control.Anchor & AnchorStyles.Left) == AnchorStyles.Left)
					{
						borderLeft = Math.Max(borderLeft, control.Right);
					}
					else if ((control.Anchor & AnchorStyles.Right) == AnchorStyles.Right)
					{
						borderRight = Math.Min(borderRight, control.Left);
					}
				}
			}

			statusLabel.Left = borderLeft + 2;
			statusLabel.Width = Math.Max(borderRight - statusLabel.Left - 2, 0);
		}

		/// <summary>
		/// Converts a count into a fraction, so 3 of 12 gives 0.25 and displays as 25. A max of
		/// zero or less shows only the message.
		/// </summary>
		protected ProgressInfo ShowStatus(string msg, int current, int max)
		{
			if (max > 0)
			{
				return ShowStatus(msg, ((double)current / (double)max));
			}
			else
			{
				return ShowStatus(msg, 0);
			}
		}

		protected void ClearStatus()
		{
			ShowStatus(String.Empty, 0);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _components != null)
			{
				_components.Dispose();
			}
			base.Dispose(disposing);
		}

		IContainer _components;
		private Janus.Windows.EditControls.UIProgressBar progressBar;
		private System.Windows.Forms.Label statusLabel;
		private Janus.Windows.EditControls.UIButton btnApply;
		private Janus.Windows.EditControls.UIButton btnCancel;
		private Janus.Windows.EditControls.UIButton btnOK;
		protected internal Janus.Windows.EditControls.UIGroupBox backFrame;
		private Janus.Windows.EditControls.UIGroupBox buttonFrame;

		private void InitializeComponent()
		{
			this.buttonFrame = new Janus.Windows.EditControls.UIGroupBox();
			this.statusLabel = new System.Windows.Forms.Label();
			this.progressBar = new Janus.Windows.EditControls.UIProgressBar();
			this.btnApply = new Janus.Windows.EditControls.UIButton();
			this.btnCancel = new Janus.Windows.EditControls.UIButton();
			this.btnOK = new Janus.Windows.EditControls.UIButton();
			this.backFrame = new Janus.Windows.EditControls.UIGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.buttonFrame)).BeginInit();
			this.buttonFrame.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.backFrame)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonFrame
			// 
			this.buttonFrame.BackColor = System.Drawing.Color.Transparent;
			this.buttonFrame.Controls.Add(this.statusLabel);
			this.buttonFrame.Controls.Add(this.progressBar);
			this.buttonFrame.Controls.Add(this.btnApply);
			this.buttonFrame.Controls.Add(this.btnCancel);
			this.buttonFrame.Controls.Add(this.btnOK);
			this.buttonFrame.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonFrame.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.buttonFrame.Location = new System.Drawing.Point(0, 375);
			this.buttonFrame.Name = "buttonFrame";
			this.buttonFrame.Size = new System.Drawing.Size(620, 36);
			this.buttonFrame.TabIndex = 1;
			this.buttonFrame.UseThemes = false;
			// 
			// statusLabel
			// 
			this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.statusLabel.AutoEllipsis = true;
			this.statusLabel.BackColor = System.Drawing.Color.Transparent;
			this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.statusLabel.ForeColor = System.Drawing.SystemColors.InfoText;
			this.statusLabel.Location = new System.Drawing.Point(100, 8);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(270, 18);
			this.statusLabel.TabIndex = 4;
			this.statusLabel.Text = "Status";
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.statusLabel.UseCompatibleTextRendering = true;
			this.statusLabel.Visible = false;
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.progressBar.Location = new System.Drawing.Point(6, 6);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(88, 22);
			this.progressBar.TabIndex = 3;
			this.progressBar.Visible = false;
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.Location = new System.Drawing.Point(538, 6);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 2;
			this.btnApply.Text = "Ü&bernehmen";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(457, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "&Abbrechen";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(376, 6);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// backFrame
			// 
			this.backFrame.BackColor = System.Drawing.SystemColors.Control;
			this.backFrame.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Header;
			this.backFrame.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backFrame.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.backFrame.Location = new System.Drawing.Point(0, 0);
			this.backFrame.Name = "backFrame";
			this.backFrame.Size = new System.Drawing.Size(620, 375);
			this.backFrame.TabIndex = 0;
			// 
			// PlantDocumentFormBase
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(620, 411);
			this.Controls.Add(this.backFrame);
			this.Controls.Add(this.buttonFrame);
			this.MinimumSize = new System.Drawing.Size(417, 246);
			this.Name = "PlantDocumentFormBase";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "PlantDocumentFormBase";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PlantDocumentFormBase_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.buttonFrame)).EndInit();
			this.buttonFrame.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.backFrame)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
