/*
 * Provides a modal property editor for frame values that shows either a standard frame or an image
 * frame in a live preview beside a property grid. EditValue hosts the properties control in an
 * NObjectForm, passes the current value in and returns either the dialog's output or the unchanged
 * input. The control loads a clone of the incoming frame into the preview background and selects
 * that same clone in the grid. The background's frame type decides the caption and which frame
 * UpdateObject hands back as a new clone.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;
using ZenlaRen.Utility;

namespace ZenlaRen.Standard
{
	#region NImageAndStandardFrameTypeEditor
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public class NImageAndStandardFrameTypeEditor : UITypeEditor
	{
        #region Constructor
		public NImageAndStandardFrameTypeEditor()
		{
		}
        #endregion

		#region Overridden methods      
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the property grid show an ellipsis button that opens the dialog through
			// EditValue.
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Shows the frame dialog modally; Cancel returns the original value, otherwise the
		/// dialog's output object.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object inObj)
		{
			NObjectForm objForm = new NObjectForm(true);
			objForm.SetUserControl(new NImageAndStandardFramePropertiesUC());

			objForm.m_ObjectIn = inObj;
			// The dialog blocks here until it closes, so the result below reflects the user's
			// final choice.
			DialogResult dlgResult = objForm.ShowDialog();
			objForm.Dispose();

			if (dlgResult == DialogResult.Cancel)
			{
				return inObj;
			}

			return objForm.m_ObjectOut;
		}
		#endregion
	}
	#endregion

	#region NImageAndStandardFramePropertiesUC
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public partial class NImageAndStandardFramePropertiesUC : ZenlaRen.Utility.NUserControlBase
	{
		#region Constructor and destructor
		public NImageAndStandardFramePropertiesUC()
		{
			InitializeComponent();

			// Init device
			m_Preview.SetDevice(new NPreviewSceneGDI());
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				m_Preview.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Public methods
		public override string GetCaption()
		{		
			// Only standard and image frames have captions; any other type gives an empty string.
			FrameType frameType = m_Preview.m_Background.m_FrameType;
			// The caption follows the frame type set by the last UpdateFromObject call.
			switch (frameType)
			{
				case FrameType.ftStandard:
					return "Standard Frame Editor";
				case FrameType.ftImage:
					return "Image Frame Editor";	
			}
			return "";		
		}

		/// <summary>
		/// Returns a clone of the previewed frame, so later edits in the dialog do not reach the
		/// caller's object; any type other than ftImage yields the standard frame.
		/// </summary>
		public override void UpdateObject(ref Object obj)
		{
			FrameType frameType = m_Preview.m_Background.m_FrameType;
			switch (frameType)
			{
				case FrameType.ftImage:
					obj = m_Preview.m_Background.m_ImageFrame.Clone();
					return;
				default:
					obj = m_Preview.m_Background.m_StandardFrame.Clone();
					return;
			}
		}

		/// <summary>
		/// The frame is cloned before it goes into the preview and grid, so the caller's object is
		/// untouched until UpdateObject.
		/// </summary>
		public override void UpdateFromObject(Object obj)
		{
			// init the frame

			if (obj == null)
			{
				// A null frame clears both frames and the grid selection and sets the type to
				// ftNone, so GetCaption then returns an empty string.
				m_Preview.m_Background.m_FrameType = FrameType.ftNone;
				m_Preview.m_Background.m_StandardFrame = null;
				m_Preview.m_Background.m_ImageFrame = null;
				PropertyGrid.SelectedObject = null;
			}
			else
				if (obj is NStandardFrame)
			{
				NStandardFrame frame = (NStandardFrame)((NStandardFrame)obj).Clone();
				m_Preview.m_Background.m_StandardFrame = frame;
				m_Preview.m_Background.m_FrameType = FrameType.ftStandard;
				// The grid and the preview share this clone, so every grid edit is drawn on the
				// next refresh.
				PropertyGrid.SelectedObject = frame;
			}
			else
				if (obj is NImageFrame)
			{
				NImageFrame frame = (NImageFrame)((NImageFrame)obj).Clone();
				m_Preview.m_Background.m_ImageFrame = frame;
				m_Preview.m_Background.m_FrameType = FrameType.ftImage;
				PropertyGrid.SelectedObject = frame;
			}

			// Input that is neither frame type leaves the previous frame and grid selection in
			// place; the preview is redrawn in every case.
			m_Preview.RefreshPreview();
		}
		#endregion

		#region Windows Forms Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_Preview = new ZenlaRen.GraphicsCore.NPreview();
			this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.groupBox1});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(274, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(199, 376);
			this.panel1.TabIndex = 16;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.m_Preview});
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(184, 186);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Preview";
			// 
			// m_Preview
			// 
			this.m_Preview.Location = new System.Drawing.Point(9, 17);
			this.m_Preview.Name = "m_Preview";
			this.m_Preview.Size = new System.Drawing.Size(165, 153);
			this.m_Preview.TabIndex = 9;
			this.m_Preview.TabStop = false;
			// 
			// PropertyGrid
			// 
			this.PropertyGrid.CommandsVisibleIfAvailable = true;
			this.PropertyGrid.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PropertyGrid.LargeButtons = false;
			this.PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.PropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.PropertyGrid.Name = "PropertyGrid";
			this.PropertyGrid.Size = new System.Drawing.Size(274, 376);
			this.PropertyGrid.TabIndex = 17;
			this.PropertyGrid.Text = "PropertyGrid";
			this.PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
			// 
			// NImageAndStandardFramePropertiesUC
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.PropertyGrid,
																		  this.panel1});
			this.Name = "NImageAndStandardFramePropertiesUC";
			this.Size = new System.Drawing.Size(473, 376);
			this.Load += new System.EventHandler(this.NImageAndStandardFramePropertiesUC_Load);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion		

		#region Event Handlers
		/// <summary>
		/// Every grid edit redraws the preview.
		/// </summary>
		private void PropertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			m_Preview.RefreshPreview();
		}

		private void NImageAndStandardFramePropertiesUC_Load(object sender, System.EventArgs e)
		{
			// The preview device is attached in the constructor and initialised only when the
			// control loads.
			m_Preview.InitDevice();
		}
		#endregion
	}
	#endregion	
}
