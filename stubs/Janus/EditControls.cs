// Stand-in for the Janus WinForms suite: Janus.Windows.EditControls (UIButton, UICheckBox,
// UIComboBox, UIGroupBox, UIProgressBar, UITrackBar, UIColorButton), built on the Windows Forms
// controls of the same kind. Appearance settings are kept, not drawn.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
	public enum BackgroundStyle { Default, Panel, Header }
	public enum ComboStyle { Combo, DropDownList }
	public enum FrameStyle { Frame, Top, None }
	public enum ImageHorizontalAlignment { Empty, Near, Center, Far }
	public enum TextAlignment { Empty, Near, Center, Far }

	internal static class Tips
	{
		private static ToolTip tip;

		public static void Set(Control control, string text)
		{
			if (tip == null) tip = new ToolTip();
			tip.SetToolTip(control, text);
		}
	}

	public class UIButton : Button
	{
		private string toolTipText;
		private TextAlignment textHorizontalAlignment, textVerticalAlignment;
		private ImageHorizontalAlignment imageHorizontalAlignment;

		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; Tips.Set(this, value); }
		}

		public bool ShowFocusRectangle { get; set; } = true;
		public Janus.Windows.UI.VisualStyle VisualStyle { get; set; }

		public ImageHorizontalAlignment ImageHorizontalAlignment
		{
			get { return this.imageHorizontalAlignment; }
			set
			{
				this.imageHorizontalAlignment = value;
				this.ImageAlign = value == ImageHorizontalAlignment.Near ? ContentAlignment.MiddleLeft
					: value == ImageHorizontalAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
			}
		}

		public TextAlignment TextHorizontalAlignment
		{
			get { return this.textHorizontalAlignment; }
			set { this.textHorizontalAlignment = value; this.AlignText(); }
		}

		public TextAlignment TextVerticalAlignment
		{
			get { return this.textVerticalAlignment; }
			set { this.textVerticalAlignment = value; this.AlignText(); }
		}

		private void AlignText()
		{
			int h = this.textHorizontalAlignment == TextAlignment.Near ? 0 : this.textHorizontalAlignment == TextAlignment.Far ? 2 : 1;
			int v = this.textVerticalAlignment == TextAlignment.Near ? 0 : this.textVerticalAlignment == TextAlignment.Far ? 2 : 1;
			this.TextAlign = (ContentAlignment)(1 << (v * 4 + h));
		}
	}

	public class UICheckBox : CheckBox
	{
		private string toolTipText;

		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; Tips.Set(this, value); }
		}
	}

	public class UIProgressBar : ProgressBar
	{
	}

	public class UITrackBar : TrackBar
	{
		// Janus draws the track bar itself, so it takes a transparent background (Mono's TrackBar refuses one).
		public UITrackBar() { this.SetStyle(ControlStyles.SupportsTransparentBackColor, true); }

		public Color ThumbColor { get; set; }
	}

	public class UIGroupBox : GroupBox, ISupportInitialize
	{
		public BackgroundStyle BackgroundStyle { get; set; }
		public FrameStyle FrameStyle { get; set; }
		public bool UseThemes { get; set; }
		public Janus.Windows.UI.Dock.PanelVisualStyle VisualStyle { get; set; }

		public void BeginInit() { }
		public void EndInit() { }

		protected override void OnPaint(PaintEventArgs e)
		{
			// A group box without a frame shows only its contents.
			if (this.FrameStyle != FrameStyle.None) base.OnPaint(e);
		}
	}

	/// <summary>An entry of a UIComboBox: the shown text and the value it stands for.</summary>
	public class UIComboBoxItem
	{
		internal UIComboBox Owner;

		public UIComboBoxItem() { }

		public UIComboBoxItem(string text, object value) { this.Text = text; this.Value = value; }

		public UIComboBoxItem(object value) { this.Value = value; this.Text = Convert.ToString(value); }

		public string Text { get; set; }
		public object Value { get; set; }
		public Image Image { get; set; }

		public int Index { get { return this.Owner == null ? -1 : this.Owner.BaseItems.IndexOf(this); } }

		public override string ToString() { return this.Text; }
	}

	/// <summary>The items of a UIComboBox; they stand in the list of the underlying ComboBox.</summary>
	public class UIComboBoxItemCollection : IList
	{
		private readonly UIComboBox owner;

		internal UIComboBoxItemCollection(UIComboBox owner) { this.owner = owner; }

		private ComboBox.ObjectCollection Base { get { return this.owner.BaseItems; } }

		public int Count { get { return this.Base.Count; } }

		public UIComboBoxItem this[int index] { get { return this.Base[index] as UIComboBoxItem; } }

		/// <summary>The item with this key (its value), else the item with this text.</summary>
		public UIComboBoxItem this[string text]
		{
			get
			{
				int i = this.IndexOf(text);
				if (i >= 0) return this[i];
				foreach (object o in this.Base)
				{
					UIComboBoxItem item = o as UIComboBoxItem;
					if (item != null && item.Text == text) return item;
				}
				return null;
			}
		}

		public UIComboBoxItem Add(UIComboBoxItem item)
		{
			item.Owner = this.owner;
			this.Base.Add(item);
			return item;
		}

		public UIComboBoxItem Add(string text, object value) { return this.Add(new UIComboBoxItem(text, value)); }

		public UIComboBoxItem Add(string text) { return this.Add(new UIComboBoxItem(text, text)); }

		public void AddRange(UIComboBoxItem[] items) { foreach (UIComboBoxItem item in items) this.Add(item); }

		/// <summary>True when an item has this value (or is this item).</summary>
		public bool Contains(object value) { return this.IndexOf(value) >= 0; }

		public int IndexOf(object value)
		{
			for (int i = 0; i < this.Base.Count; i++)
			{
				UIComboBoxItem item = this.Base[i] as UIComboBoxItem;
				if (object.ReferenceEquals(item, value) || (item != null && object.Equals(item.Value, value))) return i;
			}
			return -1;
		}

		public void Remove(object value) { int i = this.IndexOf(value); if (i >= 0) this.Base.RemoveAt(i); }
		public void RemoveAt(int index) { this.Base.RemoveAt(index); }
		public void Clear() { this.Base.Clear(); }
		public IEnumerator GetEnumerator() { return this.Base.GetEnumerator(); }

		object IList.this[int index] { get { return this.Base[index]; } set { this.Base[index] = value; } }
		int IList.Add(object value) { return this.Add(value as UIComboBoxItem ?? new UIComboBoxItem(value)).Index; }
		void IList.Insert(int index, object value) { this.Base.Insert(index, value); }
		bool IList.IsReadOnly { get { return false; } }
		bool IList.IsFixedSize { get { return false; } }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)this.Base).CopyTo(array, index); }
		object ICollection.SyncRoot { get { return this; } }
		bool ICollection.IsSynchronized { get { return false; } }
	}

	/// <summary>ComboBox whose items carry a text and a value (Items.Add(text, value)).</summary>
	public class UIComboBox : ComboBox
	{
		private readonly UIComboBoxItemCollection items;
		private ComboStyle comboStyle;
		private string dataMember;

		public UIComboBox()
		{
			this.items = new UIComboBoxItemCollection(this);
		}

		internal ComboBox.ObjectCollection BaseItems { get { return base.Items; } }

		public new UIComboBoxItemCollection Items { get { return this.items; } }

		public ComboStyle ComboStyle
		{
			get { return this.comboStyle; }
			set
			{
				this.comboStyle = value;
				this.DropDownStyle = value == ComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
			}
		}

		public Janus.Windows.UI.VisualStyle VisualStyle { get; set; }

		/// <summary>The table of a DataSet given as DataSource.</summary>
		public string DataMember
		{
			get { return this.dataMember; }
			set
			{
				this.dataMember = value;
				System.Data.DataSet ds = this.DataSource as System.Data.DataSet;
				if (ds != null && !string.IsNullOrEmpty(value) && ds.Tables.Contains(value))
				{
					this.DataSource = ds.Tables[value];
				}
			}
		}

		/// <summary>A DataSet given after DataMember binds its table of that name.</summary>
		public new object DataSource
		{
			get { return base.DataSource; }
			set
			{
				System.Data.DataSet ds = value as System.Data.DataSet;
				base.DataSource = ds != null && !string.IsNullOrEmpty(this.dataMember) && ds.Tables.Contains(this.dataMember) ? ds.Tables[this.dataMember] : value;
			}
		}

		public new UIComboBoxItem SelectedItem
		{
			get { return base.SelectedItem as UIComboBoxItem; }
			set { base.SelectedItem = value; }
		}

		/// <summary>The value of the selected item (bound: the ValueMember of the selected row).</summary>
		public new object SelectedValue
		{
			get
			{
				if (this.DataSource != null) return base.SelectedValue;
				UIComboBoxItem item = this.SelectedItem;
				return item == null ? null : item.Value;
			}
			set
			{
				if (this.DataSource != null) base.SelectedValue = value;
				else this.SelectedIndex = value == null ? -1 : this.items.IndexOf(value);
			}
		}

		public event EventHandler SelectedItemChanged;
		public event CancelEventHandler DroppingDown;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (this.SelectedItemChanged != null) this.SelectedItemChanged(this, e);
		}

		protected override void OnDropDown(EventArgs e)
		{
			CancelEventArgs ce = new CancelEventArgs();
			if (this.DroppingDown != null) this.DroppingDown(this, ce);
			base.OnDropDown(e);
			if (ce.Cancel && this.IsHandleCreated) this.BeginInvoke((MethodInvoker)delegate { this.DroppedDown = false; });
		}
	}

	/// <summary>The colour palette settings of a UIColorButton.</summary>
	public class UIColorPicker : Control
	{
		public Janus.Windows.UI.BorderStyle BorderStyle { get; set; }
		public bool ShowToolTips { get; set; }
		public bool ShowAutomaticButton { get; set; }
		public string MoreColorsButtonText { get; set; }
		public Janus.Windows.UI.VisualStyle VisualStyle { get; set; }
	}

	/// <summary>Button choosing a colour: the colour dialog opens on click.</summary>
	public class UIColorButton : Button
	{
		private Color selectedColor = Color.Empty;
		private readonly UIColorPicker colorPicker = new UIColorPicker();

		public UIColorPicker ColorPicker { get { return this.colorPicker; } }
		public string EmptyColorText { get; set; }
		public bool UseColorName { get; set; }

		public event EventHandler SelectedColorChanged;
		public event EventHandler MoreColorsButtonClick;

		public Color SelectedColor
		{
			get { return this.selectedColor; }
			set
			{
				if (this.selectedColor == value) return;
				this.selectedColor = value;
				this.Invalidate();
				if (this.SelectedColorChanged != null) this.SelectedColorChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (this.MoreColorsButtonClick != null)
			{
				this.MoreColorsButtonClick(this, e);
				return;
			}
			using (ColorDialog dlg = new ColorDialog())
			{
				dlg.Color = this.selectedColor;
				if (dlg.ShowDialog(this.FindForm()) == DialogResult.OK) this.SelectedColor = dlg.Color;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = new Rectangle(4, 4, Math.Max(0, this.Height - 8), Math.Max(0, this.Height - 8));
			if (this.selectedColor.IsEmpty) return;
			using (SolidBrush b = new SolidBrush(this.selectedColor)) e.Graphics.FillRectangle(b, r);
			e.Graphics.DrawRectangle(Pens.Black, r);
		}
	}
}

namespace Janus.Windows.GridEX.EditControls
{
	public enum EditButtonStyle { NoButton, Ellipsis, EllipsisButton, DropDown }

	/// <summary>TextBox with an optional ellipsis button (ButtonClick).</summary>
	public class EditBox : TextBox
	{
		private EditButtonStyle buttonStyle;
		private Button button;
		private Janus.Windows.GridEX.BorderStyle borderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
		private Janus.Windows.GridEX.TextAlignment textAlignment;

		public event EventHandler ButtonClick;

		public EditButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set
			{
				this.buttonStyle = value;
				if (value != EditButtonStyle.NoButton && this.button == null)
				{
					this.button = new Button();
					this.button.Text = "...";
					this.button.Dock = DockStyle.Right;
					this.button.Width = 20;
					this.button.Cursor = Cursors.Default;
					this.button.Click += delegate { this.OnButtonClick(EventArgs.Empty); };
					this.Controls.Add(this.button);
				}
				if (this.button != null) this.button.Visible = value != EditButtonStyle.NoButton;
			}
		}

		public new Janus.Windows.GridEX.BorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set
			{
				this.borderStyle = value;
				base.BorderStyle = value == Janus.Windows.GridEX.BorderStyle.None ? System.Windows.Forms.BorderStyle.None
					: value == Janus.Windows.GridEX.BorderStyle.Flat ? System.Windows.Forms.BorderStyle.FixedSingle
					: System.Windows.Forms.BorderStyle.Fixed3D;
			}
		}

		public Janus.Windows.GridEX.TextAlignment TextAlignment
		{
			get { return this.textAlignment; }
			set { this.textAlignment = value; this.TextAlign = Janus.Windows.GridEX.GridEX.ToHorizontal(value, HorizontalAlignment.Left); }
		}

		public Color DisabledBackColor { get; set; }
		public Color DisabledForeColor { get; set; }
		public Janus.Windows.GridEX.VisualStyle VisualStyle { get; set; }

		protected virtual void OnButtonClick(EventArgs e)
		{
			if (this.ButtonClick != null) this.ButtonClick(this, e);
		}
	}

	/// <summary>TextBox holding a number; Value is a double (or int) per ValueType.</summary>
	public class NumericEditBox : TextBox
	{
		private object value = DBNull.Value;
		private bool updating;

		public NumericEditBox()
		{
			this.TextAlign = HorizontalAlignment.Right;
		}

		public Janus.Windows.GridEX.NumericEditNullBehavior NullBehavior { get; set; }
		public Janus.Windows.GridEX.NumericEditValueType ValueType { get; set; }
		public string FormatString { get; set; }

		public event EventHandler ValueChanged;

		public object Value
		{
			get { return this.value; }
			set
			{
				object v = this.Convert(value);
				this.SetValue(v);
				this.updating = true;
				this.Text = v is IFormattable ? ((IFormattable)v).ToString(this.FormatString, null) : System.Convert.ToString(v);
				this.updating = false;
			}
		}

		private object Convert(object v)
		{
			if (v == null || v == DBNull.Value) return DBNull.Value;
			switch (this.ValueType)
			{
				case Janus.Windows.GridEX.NumericEditValueType.Int32: return System.Convert.ToInt32(v);
				case Janus.Windows.GridEX.NumericEditValueType.Decimal: return System.Convert.ToDecimal(v);
				default: return System.Convert.ToDouble(v);
			}
		}

		private void SetValue(object v)
		{
			if (object.Equals(this.value, v)) return;
			this.value = v;
			if (this.ValueChanged != null) this.ValueChanged(this, EventArgs.Empty);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (this.updating) return;
			string t = this.Text.Trim();
			double d;
			if (t.Length == 0)
			{
				if (this.NullBehavior == Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull) this.SetValue(DBNull.Value);
			}
			else if (double.TryParse(t, out d))
			{
				this.SetValue(this.Convert(d));
			}
		}
	}

	/// <summary>Up-down box for whole numbers: Value, Minimum and Maximum are int.</summary>
	public class IntegerUpDown : Control
	{
		private readonly NumericUpDown box = new NumericUpDown();
		private Janus.Windows.GridEX.TextAlignment textAlignment;
		private int wanted;
		private bool adjusting, setting;

		public IntegerUpDown()
		{
			this.box.Dock = DockStyle.Fill;
			this.box.Minimum = 0;
			this.box.Maximum = 100;
			this.box.ValueChanged += delegate
			{
				if (this.adjusting) return;
				if (!this.setting) this.wanted = (int)this.box.Value;
				this.OnValueChanged(EventArgs.Empty);
			};
			this.box.KeyDown += delegate(object s, KeyEventArgs e) { this.OnKeyDown(e); };
			this.Controls.Add(this.box);
			this.Size = new Size(120, 20);
		}

		public event EventHandler ValueChanged;

		/// <summary>The value; one set outside Minimum..Maximum is shown clamped and taken up again when the range widens.</summary>
		public int Value
		{
			get { return (int)this.box.Value; }
			set
			{
				this.wanted = value;
				this.setting = true;
				try
				{
					this.box.Value = Math.Max(this.box.Minimum, Math.Min(this.box.Maximum, value));
				}
				finally
				{
					this.setting = false;
				}
			}
		}

		public int Minimum
		{
			get { return (int)this.box.Minimum; }
			set { this.SetRange(value, this.Maximum); }
		}

		public int Maximum
		{
			get { return (int)this.box.Maximum; }
			set { this.SetRange(this.Minimum, value); }
		}

		private void SetRange(int minimum, int maximum)
		{
			this.adjusting = true;
			try
			{
				this.box.Minimum = minimum;
				this.box.Maximum = Math.Max(minimum, maximum);
			}
			finally
			{
				this.adjusting = false;
			}
			this.Value = this.wanted;
		}

		public bool ReadOnly
		{
			get { return this.box.ReadOnly; }
			set { this.box.ReadOnly = value; this.box.Increment = value ? 0 : 1; }
		}

		public override string Text
		{
			get { return this.box.Text; }
			set { this.box.Text = value; }
		}

		public Janus.Windows.GridEX.TextAlignment TextAlignment
		{
			get { return this.textAlignment; }
			set { this.textAlignment = value; this.box.TextAlign = Janus.Windows.GridEX.GridEX.ToHorizontal(value, HorizontalAlignment.Left); }
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (this.ValueChanged != null) this.ValueChanged(this, e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.box.Focus();
		}
	}
}

namespace Janus.Windows.CalendarCombo
{
	public enum BorderStyle { None, Flat }
	public enum DateFormat { Short, Long, Year }
	public enum VisualStyle { Standard, Office2007 }

	public class DropDownCalendar
	{
		public VisualStyle VisualStyle { get; set; }
	}

	/// <summary>Date picker; DateFormat.Year shows and steps whole years (YearIncrement).</summary>
	public class CalendarCombo : DateTimePicker
	{
		private DateFormat dateFormat = DateFormat.Short;
		private readonly DropDownCalendar dropDownCalendar = new DropDownCalendar();

		public BorderStyle BorderStyle { get; set; }
		public VisualStyle VisualStyle { get; set; }
		public string TodayButtonText { get; set; }
		public int YearIncrement { get; set; } = 1;
		public DropDownCalendar DropDownCalendar { get { return this.dropDownCalendar; } }

		public event CancelEventHandler DroppingDown;

		public DateFormat DateFormat
		{
			get { return this.dateFormat; }
			set
			{
				this.dateFormat = value;
				if (value == DateFormat.Year)
				{
					this.Format = DateTimePickerFormat.Custom;
					this.CustomFormat = "yyyy";
					this.ShowUpDown = true;
				}
				else
				{
					this.Format = value == DateFormat.Long ? DateTimePickerFormat.Long : DateTimePickerFormat.Short;
				}
			}
		}

		protected override void OnDropDown(EventArgs eventargs)
		{
			CancelEventArgs e = new CancelEventArgs();
			if (this.DroppingDown != null) this.DroppingDown(this, e);
			base.OnDropDown(eventargs);
		}
	}
}
