/*
 * A modeless find dialog that asks its owning UserInputPanel for the next parameter column
 * matching a search text, and keeps a list of recently used search texts. Each search passes the
 * previous SearchResult back to the panel, so repeated clicks go on from the last hit; a negative
 * page or column index means nothing was found. The recent list lives in the combo box and is
 * copied into the MruSearchParam setting as newline-separated text, at most MaxMruSearchStrings
 * entries long. Closing by the user is cancelled and passed to the panel's ToggleFindDialog.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;

namespace Melleren.UserInput
{
    partial class FindParamForm : Form
    {
        #region Konstruktor

        public FindParamForm(UserInputPanel parent)
        {
            InitializeComponent();
            // The combo is filled before m_Parent is set, so PupulateSearchCombo must not use
            // m_Parent.
            this.PupulateSearchCombo();
            m_Parent = parent;
        }

        private void PupulateSearchCombo()
        {
            cboSearch.Items.Clear();
            string mruSearchStrings = Melleren.Properties.Settings.Default.MruSearchParam;
            if (!string.IsNullOrEmpty(mruSearchStrings))
            {
                string[] parts = mruSearchStrings.Split('\n');
                int count = Math.Min(parts.Length, MaxMruSearchStrings);
                for (int i = 0; i < count; i++)
                {
                    cboSearch.Items.Add(parts[i]);
                }
            }
        }

        #endregion

        #region Behandlung Form ausblenden

        private void FindParamForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the owner form closes, the close goes ahead; any other close reason is
            // cancelled.
            if (e.CloseReason == CloseReason.FormOwnerClosing) return;
            m_Parent.ToggleFindDialog();
            e.Cancel = true;
        }

        #endregion

        #region Suche

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            try
            {
                FindNext(cboSearch.Text);
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler", ex, this);
            }
        }

        private void FindNext(string searchExpr)
        {
            // On the first search m_SearchResult is still null. An unchecked box asks the panel
            // for a case-insensitive match.
            m_SearchResult = m_Parent.FindNextParamColomn(
                searchExpr, m_SearchResult, !chkCaseSensitive.Checked);
            if (!m_SearchResult.IsValid())
            {
                lblNotFound.Visible = true;
                cboSearch.Focus();
            }
            else
            {
                lblNotFound.Visible = false;
            }
            // The expression is recorded even when nothing was found.
            AddMruExpression(searchExpr);
        }


        /// <summary>
        /// Puts searchExpr first, then the earlier entries in order without duplicates, up to 20;
        /// items [b, a, c] searched with "a" become [a, b, c].
        /// </summary>
        private void AddMruExpression(string searchExpr)
        {
            List<string> newStrings = new List<string>();
            newStrings.Add(searchExpr);
            for (int i = 0; i < cboSearch.Items.Count; i++)
            {
                string mruString = cboSearch.Items[i].Text;
                if (!newStrings.Contains(mruString))
                {
                    newStrings.Add(mruString);
                }
                if (newStrings.Count >= MaxMruSearchStrings)
                {
                    break;
                }
            }
            cboSearch.Items.Clear();
            for (int i = 0; i < newStrings.Count; i++)
            {
                cboSearch.Items.Add(newStrings[i]);
            }
            SaveMruExpressions(newStrings);
        }

        private void SaveMruExpressions(List<string> list)
        {
            int count = Math.Min(list.Count, MaxMruSearchStrings);
            StringBuilder mruString = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                if (i > 0)
                {
                    mruString.Append('\n');
                }
                mruString.Append(list[i]);
            }
            Melleren.Properties.Settings.Default.MruSearchParam = mruString.ToString();
        }

        #endregion

        private const int MaxMruSearchStrings = 20;
        private UserInputPanel m_Parent;
        private SearchResult m_SearchResult;
    }

    /// <summary>
    /// Position of a found parameter column; the parameterless constructor gives (-1, -1), the
    /// not-found value that IsValid rejects.
    /// </summary>
    class SearchResult
    {
        public int PageIndex;
        public int ColIndex;

        public SearchResult(int pageIndex, int colIndex)
        {
            this.PageIndex = pageIndex;
            this.ColIndex = colIndex;
        }

        public SearchResult()
            : this(-1, -1)
        { }

        public bool IsValid()
        {
            return (PageIndex >= 0) && (ColIndex >= 0);
        }
    }
}
