using System;
using System.Drawing;
using System.Windows.Forms;

using ZenlaRen.History;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram.Commands
{
	/// <summary>
	/// Drop-down of the undo and redo buttons: lists the recorded actions, the next one first.
	/// Moving the mouse down the list marks the actions up to the pointer; a click undoes (or
	/// redoes) that many actions by executing the owning command once per action.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	internal class NMultiHistoryPopupWindow : NPopupWindow
	{
		internal ListBox m_ListBox;
		internal Label m_Label;

		public NMultiHistoryPopupWindow()
		{
			m_ListBox = new ListBox();
			m_ListBox.BorderStyle = BorderStyle.None;
			m_ListBox.SelectionMode = SelectionMode.MultiSimple;
			m_ListBox.IntegralHeight = false;
			m_ListBox.Location = new Point(2, 2);
			m_ListBox.Size = new Size(160, 120);
			m_ListBox.MouseMove += new MouseEventHandler(ListBox_MouseMove);
			m_ListBox.MouseUp += new MouseEventHandler(ListBox_MouseUp);

			m_Label = new Label();
			m_Label.TextAlign = ContentAlignment.MiddleCenter;
			m_Label.Location = new Point(2, 124);
			m_Label.Size = new Size(160, 18);

			Controls.Add(m_ListBox);
			Controls.Add(m_Label);
		}

		/// <summary>
		/// Fills the list from the undo stack (undo command) or the redo stack (redo command), the
		/// top of the stack first.
		/// </summary>
		public void PopulateListBox(NHistory history)
		{
			m_ListBox.Items.Clear();

			NHistoryOperationStack stack = IsRedo() ? history.m_RedoStack : history.m_UndoStack;
			for (int i = stack.Count - 1; i >= 0; i--)
				m_ListBox.Items.Add(stack.GetOperationDescription(i));

			MarkActions(m_ListBox.Items.Count > 0 ? 0 : -1);
		}

		protected override Size RecalcSize()
		{
			return new Size(m_ListBox.Width + 4, m_Label.Bottom + 2);
		}

		internal bool IsRedo()
		{
			return Command != null && Command.ID == (int)CommandID.ID_REDO;
		}

		/// <summary>Marks the actions 0..index and shows how many a click runs.</summary>
		internal void MarkActions(int index)
		{
			m_ListBox.BeginUpdate();
			for (int i = 0; i < m_ListBox.Items.Count; i++)
				m_ListBox.SetSelected(i, i <= index);
			m_ListBox.EndUpdate();

			m_Label.Text = (IsRedo() ? "Redo " : "Undo ") + (index + 1).ToString() + (index == 0 ? " Action" : " Actions");
		}

		private void ListBox_MouseMove(object sender, MouseEventArgs e)
		{
			int index = m_ListBox.IndexFromPoint(e.X, e.Y);
			if (index != ListBox.NoMatches)
				MarkActions(index);
		}

		private void ListBox_MouseUp(object sender, MouseEventArgs e)
		{
			int count = m_ListBox.SelectedIndices.Count;
			HidePopupWindow();

			for (int i = 0; i < count; i++)
				Command.Execute(null);
		}
	}
}
