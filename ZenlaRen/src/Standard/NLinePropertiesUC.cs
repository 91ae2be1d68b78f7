/*
 * Editor page that shows one line style, writes each control change straight into m_LineProperties
 * and then raises UpdatePreview. UpdateFromObject takes the edited object by reference.
 * UpdateControls fills every control while m_bUpdatingControls is set, and each change handler
 * copies the new value into the object and into the other controls that draw the line.
 * UpdateObject copies the edited values onto the target with InitFromLineProperties, so the copy
 * is recorded as one history step when the target has a valid stub.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Editor page for line properties: colour, width, pattern (from the list or bit by bit) and
	/// pattern factor. The owner assigns m_LineProperties before the page loads; every change is
	/// written to that object at once and announced through UpdatePreview.
	/// </summary>
	[ToolboxItem(false)]
	internal class NLinePropertiesUC : NUserControlBase
	{
		public NLineProperties m_LineProperties;

		public event EventHandler UpdatePreview;

		private Label ColorLabel;
		private Label WidthLabel;
		private Label PatternLabel;
		private Label FactorLabel;
		private NColorButton LineColorButton;
		private NLineButton LineWidthButton;
		private NLineButton LinePatternButton;
		private NLinePatternImageSelector PatternBitsSelector;
		private NumericUpDown FactorUpDown;

		/// <summary>
		/// Set while the controls are filled from m_LineProperties, so their change events do not
		/// write back.
		/// </summary>
		private bool m_bUpdatingControls;

		public NLinePropertiesUC()
		{
			// Gives the handlers an object to write to before the owner assigns one.
			m_LineProperties = new NLineProperties();
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.ColorLabel = new Label();
			this.WidthLabel = new Label();
			this.PatternLabel = new Label();
			this.FactorLabel = new Label();
			this.LineColorButton = new NColorButton();
			this.LineWidthButton = new NLineButton();
			this.LinePatternButton = new NLineButton();
			this.PatternBitsSelector = new NLinePatternImageSelector();
			this.FactorUpDown = new NumericUpDown();
			((ISupportInitialize)this.FactorUpDown).BeginInit();
			this.SuspendLayout();
			// 
			// ColorLabel
			// 
			this.ColorLabel.Location = new Point(4, 8);
			this.ColorLabel.Name = "ColorLabel";
			this.ColorLabel.Size = new Size(70, 16);
			this.ColorLabel.Text = "Color:";
			// 
			// LineColorButton
			// 
			this.LineColorButton.ButtonImageType = ButtonImageType.Arrow;
			this.LineColorButton.DrawImageBoundRect = true;
			this.LineColorButton.Location = new Point(80, 4);
			this.LineColorButton.Name = "LineColorButton";
			this.LineColorButton.Size = new Size(200, 24);
			this.LineColorButton.TabIndex = 0;
			this.LineColorButton.ColorChanged += new EventHandler(this.LineColorButton_ColorChanged);
			// 
			// WidthLabel
			// 
			this.WidthLabel.Location = new Point(4, 34);
			this.WidthLabel.Name = "WidthLabel";
			this.WidthLabel.Size = new Size(70, 16);
			this.WidthLabel.Text = "Width:";
			// 
			// LineWidthButton
			// 
			this.LineWidthButton.ButtonImageType = ButtonImageType.Arrow;
			this.LineWidthButton.LineImageType = LineImageType.litWidhts;
			this.LineWidthButton.Location = new Point(80, 30);
			this.LineWidthButton.Name = "LineWidthButton";
			this.LineWidthButton.Size = new Size(200, 24);
			this.LineWidthButton.TabIndex = 1;
			this.LineWidthButton.LineChanged += new EventHandler(this.LineWidthButton_LineChanged);
			// 
			// PatternLabel
			// 
			this.PatternLabel.Location = new Point(4, 60);
			this.PatternLabel.Name = "PatternLabel";
			this.PatternLabel.Size = new Size(70, 16);
			this.PatternLabel.Text = "Pattern:";
			// 
			// LinePatternButton
			// 
			this.LinePatternButton.ButtonImageType = ButtonImageType.Arrow;
			this.LinePatternButton.LineImageType = LineImageType.litPatterns;
			this.LinePatternButton.Location = new Point(80, 56);
			this.LinePatternButton.Name = "LinePatternButton";
			this.LinePatternButton.Size = new Size(200, 24);
			this.LinePatternButton.TabIndex = 2;
			this.LinePatternButton.LineChanged += new EventHandler(this.LinePatternButton_LineChanged);
			// 
			// PatternBitsSelector
			// 
			this.PatternBitsSelector.AllowMultipleSelection = true;
			this.PatternBitsSelector.Location = new Point(80, 83);
			this.PatternBitsSelector.Name = "PatternBitsSelector";
			this.PatternBitsSelector.Size = new Size(200, 14);
			this.PatternBitsSelector.TabIndex = 3;
			this.PatternBitsSelector.SelectedItemChanged += new EventHandler(this.PatternBitsSelector_SelectedItemChanged);
			// 
			// FactorLabel
			// 
			this.FactorLabel.Location = new Point(4, 106);
			this.FactorLabel.Name = "FactorLabel";
			this.FactorLabel.Size = new Size(70, 16);
			this.FactorLabel.Text = "Factor:";
			// 
			// FactorUpDown
			// 
			this.FactorUpDown.Location = new Point(80, 102);
			this.FactorUpDown.Minimum = 1;
			this.FactorUpDown.Maximum = 256;
			this.FactorUpDown.Name = "FactorUpDown";
			this.FactorUpDown.Size = new Size(60, 20);
			this.FactorUpDown.TabIndex = 4;
			this.FactorUpDown.Value = 1;
			this.FactorUpDown.ValueChanged += new EventHandler(this.FactorUpDown_ValueChanged);
			// 
			// NLinePropertiesUC
			// 
			this.Controls.Add(this.ColorLabel);
			this.Controls.Add(this.LineColorButton);
			this.Controls.Add(this.WidthLabel);
			this.Controls.Add(this.LineWidthButton);
			this.Controls.Add(this.PatternLabel);
			this.Controls.Add(this.LinePatternButton);
			this.Controls.Add(this.PatternBitsSelector);
			this.Controls.Add(this.FactorLabel);
			this.Controls.Add(this.FactorUpDown);
			this.Name = "NLinePropertiesUC";
			this.Size = new Size(288, 126);
			this.Load += new EventHandler(this.NLinePropertiesUC_Load);
			((ISupportInitialize)this.FactorUpDown).EndInit();
			this.ResumeLayout(false);
		}

		public override void UpdateFromObject(object obj)
		{
			// The object is kept, not copied, so later edits change the passed object directly.
			m_LineProperties = (NLineProperties)obj;
			UpdateControls();
		}

		public override void UpdateObject(ref object obj)
		{
			((NLineProperties)obj).InitFromLineProperties(m_LineProperties);
		}

		public override string GetCaption()
		{
			return "Line Properties";
		}

		/// <summary>
		/// Fills the controls from m_LineProperties.
		/// </summary>
		protected void UpdateControls()
		{
			m_bUpdatingControls = true;
			LineColorButton.Color = m_LineProperties.Color;
			LineWidthButton.LineProperties = m_LineProperties;
			LinePatternButton.LineProperties = m_LineProperties;
			PatternBitsSelector.LinePattern = (ushort)m_LineProperties.Pattern;
			// NumericUpDown rejects values outside Minimum..Maximum, so the factor is clamped for
			// display only: a factor of 0 shows as 1 and 300 as 256, while the guard keeps the
			// object's own value unchanged.
			FactorUpDown.Value = Math.Max(FactorUpDown.Minimum, Math.Min(FactorUpDown.Maximum, m_LineProperties.Factor));
			m_bUpdatingControls = false;
			// The preview is raised once, after all controls are filled, rather than once per
			// control.
			OnUpdatePreview();
		}

		protected void OnUpdatePreview()
		{
			if (UpdatePreview != null)
				UpdatePreview(this, new EventArgs());
		}

		private void NLinePropertiesUC_Load(object sender, EventArgs e)
		{
			UpdateControls();
		}

		private void LineColorButton_ColorChanged(object sender, EventArgs e)
		{
			if (m_bUpdatingControls)
				return;
			m_LineProperties.Color = LineColorButton.Color;
			// The width and pattern buttons also draw the line, so they get the new colour.
			LineWidthButton.LineColor = m_LineProperties.Color;
			LinePatternButton.LineColor = m_LineProperties.Color;
			OnUpdatePreview();
		}

		private void LineWidthButton_LineChanged(object sender, EventArgs e)
		{
			if (m_bUpdatingControls)
				return;
			m_LineProperties.Width = LineWidthButton.LineWidth;
			LinePatternButton.LineWidth = m_LineProperties.Width;
			OnUpdatePreview();
		}

		private void LinePatternButton_LineChanged(object sender, EventArgs e)
		{
			if (m_bUpdatingControls)
				return;
			m_LineProperties.Pattern = (LinePattern)LinePatternButton.LinePattern;
			// The guard makes the handlers ignore the control updates below, so the pattern is
			// written to the object only once.
			m_bUpdatingControls = true;
			LineWidthButton.LinePattern = LinePatternButton.LinePattern;
			PatternBitsSelector.LinePattern = (ushort)LinePatternButton.LinePattern;
			m_bUpdatingControls = false;
			OnUpdatePreview();
		}

		private void PatternBitsSelector_SelectedItemChanged(object sender, EventArgs e)
		{
			if (m_bUpdatingControls)
				return;
			m_LineProperties.Pattern = (LinePattern)PatternBitsSelector.LinePattern;
			LineWidthButton.LinePattern = PatternBitsSelector.LinePattern;
			LinePatternButton.LinePattern = PatternBitsSelector.LinePattern;
			OnUpdatePreview();
		}

		private void FactorUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (m_bUpdatingControls)
				return;
			// The up-down limits the value to whole numbers from 1 to 256, so the cast keeps it
			// exactly.
			m_LineProperties.Factor = (int)FactorUpDown.Value;
			LineWidthButton.LineFactor = m_LineProperties.Factor;
			LinePatternButton.LineFactor = m_LineProperties.Factor;
			OnUpdatePreview();
		}
	}
}
