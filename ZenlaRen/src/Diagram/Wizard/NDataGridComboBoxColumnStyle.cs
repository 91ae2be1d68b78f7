using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.DataGridStyles
{
	/// <summary>
	/// Data grid column edited with a drop-down list of given values (the wizard's shape style
	/// column). The cell shows the value as text; on edit a combo box covers the cell, and the
	/// picked name is written back, parsed into the column's enum type when the column has one.
	/// </summary>
	internal class NDataGridComboBoxColumnStyle : DataGridTextBoxColumn
	{
		internal ComboBox m_ComboBox;
		internal CurrencyManager m_Source;
		internal int m_nRow;
		internal bool m_bEditing;

		/// <param name="list">The values offered in the list.</param>
		/// <param name="bDropDownList">True: only values of the list can be picked.</param>
		public NDataGridComboBoxColumnStyle(ArrayList list, bool bDropDownList)
		{
			m_ComboBox = new ComboBox();
			m_ComboBox.Visible = false;
			m_ComboBox.DropDownStyle = bDropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
			m_ComboBox.Items.AddRange(list.ToArray());
			m_ComboBox.Leave += new EventHandler(ComboBox_Leave);
			m_ComboBox.SelectionChangeCommitted += new EventHandler(ComboBox_SelectionChangeCommitted);
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
			if (readOnly || !cellIsVisible)
				return;

			m_Source = source;
			m_nRow = rowNum;

			if (m_ComboBox.Parent != this.TextBox.Parent)
				this.TextBox.Parent.Controls.Add(m_ComboBox);

			object value = GetColumnValueAtRow(source, rowNum);
			m_ComboBox.Bounds = bounds;
			m_ComboBox.SelectedItem = value == null || value == DBNull.Value ? null : value.ToString();
			this.TextBox.Visible = false;
			m_ComboBox.Visible = true;
			m_ComboBox.BringToFront();
			m_ComboBox.Focus();
			m_bEditing = true;
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			if (m_bEditing)
			{
				m_bEditing = false;
				m_ComboBox.Visible = false;
				if (m_ComboBox.SelectedItem != null)
				{
					object value = m_ComboBox.SelectedItem;
					Type type = this.PropertyDescriptor != null ? this.PropertyDescriptor.PropertyType : null;
					if (type != null && type.IsEnum)
						value = Enum.Parse(type, value.ToString());
					SetColumnValueAtRow(dataSource, rowNum, value);
				}
			}
			return base.Commit(dataSource, rowNum);
		}

		protected override void ConcedeFocus()
		{
			m_ComboBox.Visible = false;
			base.ConcedeFocus();
		}

		private void ComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ColumnStartedEditing(m_ComboBox);
		}

		private void ComboBox_Leave(object sender, EventArgs e)
		{
			if (m_bEditing && m_Source != null)
				Commit(m_Source, m_nRow);
		}
	}
}
