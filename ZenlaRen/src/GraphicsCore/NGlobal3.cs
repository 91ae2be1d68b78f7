using System;
using System.Drawing.Design; 
using System.ComponentModel; 
using System.Windows.Forms; 
using System.Windows.Forms.Design; 
 

namespace ZenlaRen.GraphicsCore
{
 #if HIDE_INTERNALS  
 [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
 #endif 
  public class NPointEditor : UITypeEditor 
	{ 

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{ 
			return UITypeEditorEditStyle.DropDown; 
		} 

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj) 
		{ 
			NVectorEditorUC control = new NVectorEditorUC(false); 
			control.label1.Text = "X Position:";
			control.label2.Text = "Y Position:"; 

			System.Drawing.PointF v = (System.Drawing.PointF)inObj; 
			
			try
			{
				control.SpinX.Value = (decimal)(v.X); 
				control.SpinY.Value = (decimal)(v.Y); 
           
				((IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService))).DropDownControl(control);

				v.X = (float)control.SpinX.Value; 
				v.Y = (float)control.SpinY.Value; 
			
			}
			finally
			{
				control.Dispose();
			}

			return v; 
		} 
	}
 
 [System.ComponentModel.ToolboxItem( false )]
	#if HIDE_INTERNALS  
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )] 
	#endif
  public class NRectangleUC : System.Windows.Forms.UserControl
	{
		internal System.Windows.Forms.Label label3;
		internal System.Windows.Forms.Label label2;
		internal System.Windows.Forms.Label label1;
		internal System.Windows.Forms.Label label4;
		internal System.Windows.Forms.NumericUpDown SpinHeight;
		internal System.Windows.Forms.NumericUpDown SpinWidth;
		internal System.Windows.Forms.NumericUpDown SpinY;
		internal System.Windows.Forms.NumericUpDown SpinX;
 
		private System.ComponentModel.Container components = null; 

		public NRectangleUC() : base()
		{
			// This call is required by the Windows.Forms Designer. 
			InitializeComponent(); 
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SpinHeight = new System.Windows.Forms.NumericUpDown();
			this.SpinY = new System.Windows.Forms.NumericUpDown();
			this.SpinX = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.SpinWidth = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.SpinHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SpinY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SpinX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SpinWidth)).BeginInit();
			this.SuspendLayout();
            
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(122, 39);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(41, 15);
			this.label3.TabIndex = 6;
			this.label3.Text = "Height:";
            
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(7, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(27, 15);
			this.label2.TabIndex = 4;
			this.label2.Text = "Y:";
            
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(7, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(27, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "X:";
            
			//
			// SpinHeight
			//
			this.SpinHeight.DecimalPlaces = 2;
			this.SpinHeight.Location = new System.Drawing.Point(167, 36);
			this.SpinHeight.Maximum = new System.Decimal(new int[]
				{
					1000,
					0,
					0,
					0
				});
			this.SpinHeight.Name = "SpinHeight";
			this.SpinHeight.Size = new System.Drawing.Size(72, 20);
			this.SpinHeight.TabIndex = 7;
            
			//
			// SpinY
			//
			this.SpinY.DecimalPlaces = 2;
			this.SpinY.Location = new System.Drawing.Point(34, 36);
			this.SpinY.Maximum = new System.Decimal(new int[]
				{
					1000000,
					0,
					0,
					0
				});
			this.SpinY.Minimum = new System.Decimal(new int[]
				{
					1000000,
					0,
					0,
					-2147483648
				});
			this.SpinY.Name = "SpinY";
			this.SpinY.Size = new System.Drawing.Size(72, 20);
			this.SpinY.TabIndex = 5;
            
			//
			// SpinX
			//
			this.SpinX.DecimalPlaces = 2;
			this.SpinX.Location = new System.Drawing.Point(34, 8);
			this.SpinX.Maximum = new System.Decimal(new int[]
				{
					1000000,
					0,
					0,
					0
				});
			this.SpinX.Minimum = new System.Decimal(new int[]
				{
					1000000,
					0,
					0,
					-2147483648
				});
			this.SpinX.Name = "SpinX";
			this.SpinX.Size = new System.Drawing.Size(72, 20);
			this.SpinX.TabIndex = 1;
            
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(122, 11);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 15);
			this.label4.TabIndex = 2;
			this.label4.Text = "Width:";
            
			//
			// SpinWidth
			//
			this.SpinWidth.DecimalPlaces = 2;
			this.SpinWidth.Location = new System.Drawing.Point(167, 8);
			this.SpinWidth.Maximum = new System.Decimal(new int[]
				{
					1000,
					0,
					0,
					0
				});
			this.SpinWidth.Name = "SpinWidth";
			this.SpinWidth.Size = new System.Drawing.Size(72, 20);
			this.SpinWidth.TabIndex = 3;
            
			//
			// NRectangleUC
			//
			this.Controls.Add(this.label4);
			this.Controls.Add(this.SpinWidth);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.SpinHeight);
			this.Controls.Add(this.SpinY);
			this.Controls.Add(this.SpinX);
			this.Name = "NRectangleUC";
			this.Size = new System.Drawing.Size(247, 61);
			((System.ComponentModel.ISupportInitialize)(this.SpinHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SpinY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SpinX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SpinWidth)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	} 

 #if HIDE_INTERNALS  
 [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
 #endif 
  public class NRectangleEditor : UITypeEditor 
	{ 

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{ 
			return UITypeEditorEditStyle.DropDown; 
		} 

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj) 
		{ 
			NRectangleUC control = new NRectangleUC(); 
			
			System.Drawing.RectangleF r = (System.Drawing.RectangleF)inObj; 
			
			try
			{
				control.SpinX.Value = (decimal)(r.X); 
				control.SpinY.Value = (decimal)(r.Y); 
				decimal w = (decimal)(r.Width);
				decimal h = (decimal)(r.Height);
				control.SpinWidth.Minimum = Math.Min(control.SpinWidth.Minimum, w);
				control.SpinWidth.Maximum = Math.Max(control.SpinWidth.Maximum, w);
				control.SpinHeight.Minimum = Math.Min(control.SpinHeight.Minimum, h);
				control.SpinHeight.Maximum = Math.Max(control.SpinHeight.Maximum, h);
				control.SpinWidth.Value = w; 
				control.SpinHeight.Value = h; 
				((IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService))).DropDownControl(control);

				r.X = (float)control.SpinX.Value; 
				r.Y = (float)control.SpinY.Value; 
				r.Width = (float)control.SpinWidth.Value; 
				r.Height = (float)control.SpinHeight.Value; 
			}
			finally
			{
				control.Dispose();
			}
			return r; 
		} 
	}
	
 #if HIDE_INTERNALS  
 [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
 #endif 
  public class NSizeEditor : UITypeEditor 
	{ 

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{ 
			return UITypeEditorEditStyle.DropDown; 
		} 

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj) 
		{ 
			NVectorEditorUC control = new NVectorEditorUC(false); 
			control.label1.Text = "Width:";
			control.label2.Text = "Height:"; 


			System.Drawing.SizeF v = (System.Drawing.SizeF)inObj; 
			try
			{
				control.SpinX.Value = (decimal)(v.Width); 
				control.SpinY.Value = (decimal)(v.Height); 
				((IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService))).DropDownControl(control);

				v.Width = (float)control.SpinX.Value; 
				v.Height = (float)control.SpinY.Value; 
			}
			finally
			{
				control.Dispose();
			}
			return v; 
		}
	} 

 #if HIDE_INTERNALS  
 [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
 #endif 
    [System.ComponentModel.ToolboxItem( false )]
  public class NVectorEditorUC : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null; 
    
		internal System.Windows.Forms.NumericUpDown SpinX;
		internal System.Windows.Forms.NumericUpDown SpinY;
		internal System.Windows.Forms.NumericUpDown SpinZ;
		internal System.Windows.Forms.Label label1;
		internal System.Windows.Forms.Label label2;
		internal System.Windows.Forms.Label label3;

		public NVectorEditorUC(bool bShowZValue) : base()
		{
			// This call is required by the Windows.Forms Designer. 
			InitializeComponent(); 
			if (!bShowZValue)
			{
				SpinZ.Visible = false;
				label3.Visible = false;
				this.Height = SpinZ.Top;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SpinZ = new System.Windows.Forms.NumericUpDown();
			this.SpinY = new System.Windows.Forms.NumericUpDown();
			this.SpinX = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.SpinZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SpinY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SpinX)).BeginInit();
			this.SuspendLayout();
            
			//
			// SpinZ
			//
			this.SpinZ.DecimalPlaces = 2;
			this.SpinZ.Location = new System.Drawing.Point(104, 64);
			this.SpinZ.Maximum = new System.Decimal(new int[]
				{
					100000,
					0,
					0,
					0
				});
			this.SpinZ.Minimum = new System.Decimal(new int[]
				{
					100000,
					0,
					0,
					-2147483648
				});
			this.SpinZ.Name = "SpinZ";
			this.SpinZ.Size = new System.Drawing.Size(72, 20);
			this.SpinZ.TabIndex = 5;
            
			//
			// SpinY
			//
			this.SpinY.DecimalPlaces = 2;
			this.SpinY.Location = new System.Drawing.Point(104, 37);
			this.SpinY.Maximum = new System.Decimal(new int[]
				{
					100000,
					0,
					0,
					0
				});
			this.SpinY.Minimum = new System.Decimal(new int[]
				{
					100000,
					0,
					0,
					-2147483648
				});
			this.SpinY.Name = "SpinY";
			this.SpinY.Size = new System.Drawing.Size(72, 20);
			this.SpinY.TabIndex = 4;
            
			//
			// SpinX
			//
			this.SpinX.DecimalPlaces = 2;
			this.SpinX.Location = new System.Drawing.Point(104, 10);
			this.SpinX.Maximum = new System.Decimal(new int[]
				{
					100000,
					0,
					0,
					0
				});
			this.SpinX.Minimum = new System.Decimal(new int[]
				{
					100000,
					0,
					0,
					-2147483648
				});
			this.SpinX.Name = "SpinX";
			this.SpinX.Size = new System.Drawing.Size(72, 20);
			this.SpinX.TabIndex = 3;
            
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(11, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 15);
			this.label1.TabIndex = 0;
            
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(11, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 15);
			this.label2.TabIndex = 1;
            
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(11, 67);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(90, 15);
			this.label3.TabIndex = 2;
            
			//
			// NVectorEditorUC
			//
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.SpinZ);
			this.Controls.Add(this.SpinY);
			this.Controls.Add(this.SpinX);
			this.Name = "NVectorEditorUC";
			this.Size = new System.Drawing.Size(183, 94);
			this.Load += new System.EventHandler(this.NVectorEditorUC_Load);
			((System.ComponentModel.ISupportInitialize)(this.SpinZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SpinY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SpinX)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void NVectorEditorUC_Load(object sender, System.EventArgs e)
		{
		}
	} 

 #if HIDE_INTERNALS  
 [System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
 #endif 
 	public class NVectorEditor : UITypeEditor 
	{ 
		

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{ 
			return UITypeEditorEditStyle.DropDown; 
		} 

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj) 
		{ 
			NVectorEditorUC control = new NVectorEditorUC(true); 
			control.label1.Text = "X Coordinate:";
			control.label2.Text = "Y Coordinate:";
			control.label3.Text = "Z Coordinate:"; 

			NVector v = (NVector)inObj; 
			try
			{
				control.SpinX.Value = (decimal)(v.x); 
				control.SpinY.Value = (decimal)(v.y); 
				control.SpinZ.Value = (decimal)(v.z); 
                ((IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService))).DropDownControl(control);

				v.x = (float)control.SpinX.Value; 
				v.y = (float)control.SpinY.Value; 
				v.z = (float)control.SpinZ.Value; 
			}
			finally
			{
				control.Dispose();
			}
			return v; 
		} 
	}

	
 
}
